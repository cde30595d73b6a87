/*
 * Lookup of reasons for ending a punishment.
 */
namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Основание прекращения
    /// </summary>
    public class PunishmentAbolitionReason
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }
}

/*
 * Admonishment status lookup: id and name.
 */
namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Статус предостережения
    /// </summary>
    public class AdmonishmentViolationStatus
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }
}

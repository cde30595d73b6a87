/*
 * Punishment wording lookup. UnitOfWork.BuildModel registers it explicitly.
 */
namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Формулировка наказания
    /// </summary>
    public class PunishmentWordingType
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }
}

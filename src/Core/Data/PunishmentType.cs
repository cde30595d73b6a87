namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Вид наказания
    /// </summary>
    public class PunishmentType
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }
}

namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Подтип бланка
    /// </summary>
    public class Subtype
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }
}

namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Вид бланка строгой отчётности
    /// </summary>
    public class SpecialDocumentType
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }
}

namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Документ, представленный по операции
    /// </summary>
    public class SubmittedDocument
    {
        public long Id { get; set; }
        public long? Operation_Id { get; set; }
        public string Name { get; set; }
    }
}

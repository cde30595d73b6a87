/*
 * A strict-reporting form with a number, which may belong to a block through
 * SpecialDocumentBlock_Id.
 */
namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Бланк строгой отчётности
    /// </summary>
    public class SpecialDocument
    {
        public long Id { get; set; }
        public string Number { get; set; }
        public long? SpecialDocumentBlock_Id { get; set; }
        public SpecialDocumentBlock SpecialDocumentBlock { get; set; }
    }
}

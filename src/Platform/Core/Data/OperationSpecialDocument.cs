/*
 * Links an operation to one form. The link records the form type separately from the form, and the
 * form leads on to its block and subtype.
 */
namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Бланк, использованный в операции
    /// </summary>
    public class OperationSpecialDocument
    {
        public long Id { get; set; }
        public long? Operation_Id { get; set; }
        public long? SpecialDocumentType_Id { get; set; }
        public SpecialDocumentType SpecialDocumentType { get; set; }
        public long? SpecialDocument_Id { get; set; }
        public SpecialDocument SpecialDocument { get; set; }
    }
}

/*
 * A block of forms with a series and an optional subtype.
 */
namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Блок (серия) бланков
    /// </summary>
    public class SpecialDocumentBlock
    {
        public long Id { get; set; }
        public string Serie { get; set; }
        public long? Subtype_Id { get; set; }
        public Subtype Subtype { get; set; }
    }
}

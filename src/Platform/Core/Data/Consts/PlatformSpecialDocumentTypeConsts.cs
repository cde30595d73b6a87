/*
 * Ids of form kinds. These values must equal the Id of the matching SpecialDocumentType row for
 * comparisons with SpecialDocumentType_Id to work.
 */
namespace IS.DaldeNia.Platform.Core.Data.Consts
{
    /// <summary>
    /// Идентификаторы видов бланков (SpecialDocumentTypeSet)
    /// </summary>
    public static class PlatformSpecialDocumentTypeConsts
    {
        public const long ProtocolPhysical = 1;
        public const long ProtocolJuridical = 2;
        public const long Resolution = 3;
        public const long Prescription = 4;
        public const long Presentment = 5;
        public const long AdministrativeAdmonishment = 6;
    }
}

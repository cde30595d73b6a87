/*
 * Client edits to an admonishment's violation objects: the parent key plus the updated and deleted
 * rows.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;

namespace IS.DaldeNia.Core.Data.Infrastructure.ParamQuery.AdministrativeViolation
{
    /// <summary>
    /// Нарушения предостережения с правками клиента
    /// </summary>
    public class AdmonishmentObjectViolation_QueryParam : BaseQueryParam
    {
        public long? AdministrativeAdmonishment_Id { get; set; }
        /// <summary>
        /// Both arrays may be null when nothing changed.
        /// </summary>
        public AdmonishmentObjectViolation[] UpdatedViolations { get; set; }
        public AdmonishmentObjectViolation[] DeletedViolations { get; set; }
    }
}

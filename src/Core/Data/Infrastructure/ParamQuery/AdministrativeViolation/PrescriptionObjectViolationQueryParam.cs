/*
 * Client edits to a prescription's violation objects: the parent key plus the updated and deleted
 * rows.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;

namespace IS.DaldeNia.Core.Data.Infrastructure.ParamQuery.AdministrativeViolation
{
    /// <summary>
    /// Нарушения предписания с правками клиента
    /// </summary>
    public class PrescriptionObjectViolationQueryParam : BaseQueryParam
    {
        public long? AdministrativePrescription_Id { get; set; }
        /// <summary>
        /// Both arrays may be null when nothing changed.
        /// </summary>
        public PrescriptionObjectViolation[] UpdatedViolations { get; set; }
        public PrescriptionObjectViolation[] DeletedViolations { get; set; }
    }
}

/*
 * Admonishment built on Operation and stored table-per-type in dbo.AdministrativeAdmonishmentSet.
 * It adds a serie, number and status, and its violation objects.
 */
using IS.DaldeNia.Platform.Core.Data;
using System.Collections.Generic;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Предостережение
    /// </summary>
    public class AdministrativeAdmonishment : Operation
    {
        public string AdmonishmentSerie { get; set; }
        public string AdmonishmentNumber { get; set; }
        public long? AdmonishmentViolationStatus_Id { get; set; }
        public AdmonishmentViolationStatus AdmonishmentViolationStatus { get; set; }
        /// <summary>
        /// Starts as an empty list so that adding objects never meets null.
        /// </summary>
        public ICollection<AdmonishmentObjectViolation> AdmonishmentObjectViolation { get; set; } = new List<AdmonishmentObjectViolation>();
    }
}

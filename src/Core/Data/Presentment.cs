/*
 * Presentment built on Operation and stored in dbo.PresentmentSet. It has a serie, number, type,
 * official person and done flag, and it holds its violation objects and the protocols that refer
 * to it.
 */
using IS.DaldeNia.Platform.Core.Data;
using System.Collections.Generic;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Представление об устранении причин нарушений
    /// </summary>
    public class Presentment : Operation
    {
        public string PresentmentSerie { get; set; }
        public string PresentmentNumber { get; set; }
        public long? PresentmentType_Id { get; set; }
        public PresentmentType PresentmentType { get; set; }
        /// <summary>
        /// The key matches the OfficialPerson navigation by name, not the Person type name.
        /// </summary>
        public long? OfficialPerson_Id { get; set; }
        public Person OfficialPerson { get; set; }
        public string OfficialPersonPosition { get; set; }
        public bool IsDone { get; set; }
        public ICollection<PresentmentObjectViolation> PresentmentObjectViolation { get; set; } = new List<PresentmentObjectViolation>();
        /// <summary>
        /// Protocols point back here through Presentment_Id.
        /// </summary>
        public ICollection<AdministrativeViolation> AdministrativeViolation { get; set; } = new List<AdministrativeViolation>();
    }
}

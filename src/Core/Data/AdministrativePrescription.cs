/*
 * Prescription built on Operation and stored in dbo.AdministrativePrescriptionSet. It has a serie,
 * number, article, person type and official person, and it holds its violation objects and the
 * protocols that refer to it.
 */
using IS.DaldeNia.Platform.Core.Data;
using System.Collections.Generic;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Предписание об устранении нарушений
    /// </summary>
    public class AdministrativePrescription : Operation
    {
        public string PrescriptionSerie { get; set; }
        public string PrescriptionNumber { get; set; }
        public long? ArticleViolations_Id { get; set; }
        public ArticleViolations ArticleViolations { get; set; }
        public long? TypePerson_Id { get; set; }
        public TypePerson TypePerson { get; set; }
        /// <summary>
        /// The key matches because the convention uses the navigation name: "OfficialPerson" plus
        /// "_Id", not the type name Person.
        /// </summary>
        public long? OfficialPerson_Id { get; set; }
        public Person OfficialPerson { get; set; }
        public string OfficialPersonPosition { get; set; }
        public bool IsDone { get; set; }
        /// <summary>
        /// Neither this key nor the next has a navigation, so both stay plain columns.
        /// </summary>
        public long? WorkOnLine_Id { get; set; }
        public long? RevisionViolation_Id { get; set; }
        public ICollection<PrescriptionObjectViolation> PrescriptionObjectViolation { get; set; } = new List<PrescriptionObjectViolation>();
        /// <summary>
        /// Protocols point back here through AdministrativePrescription_Id. That name is matched by
        /// the principal type name because the protocol side has no navigation.
        /// </summary>
        public ICollection<AdministrativeViolation> AdministrativeViolation { get; set; } = new List<AdministrativeViolation>();
    }
}

/*
 * Protocol built on Operation and stored table-per-type in dbo.AdministrativeViolationSet. It
 * holds the protocol serie and number, the article, solution and person type, an optional
 * decision, and links to a prescription and a presentment. The certificate fields and the owner
 * name describe the certificate concerned.
 */
using IS.DaldeNia.Platform.Core.Data;
using System;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Протокол об административном правонарушении
    /// </summary>
    public class AdministrativeViolation : Operation
    {
        public string ProtocolSerie { get; set; }
        public string ProtocolNumber { get; set; }
        public string Number { get; set; }
        public int? NumberInYear { get; set; }
        public DateTime? ProtocolCreatingDateTime { get; set; }
        /// <summary>
        /// This is the optional side of the one-to-one link. The key column
        /// AdministrativeViolation_Id lives in the decision's table.
        /// </summary>
        public AdministrationViolationDecision AdministrationViolationDecision { get; set; }
        public long? ArticleViolations_Id { get; set; }
        public ArticleViolations ArticleViolations { get; set; }
        public long? ProtocolSolution_Id { get; set; }
        public ProtocolSolution ProtocolSolution { get; set; }
        public long? TypePerson_Id { get; set; }
        public TypePerson TypePerson { get; set; }
        /// <summary>
        /// Neither this key nor the next has a navigation, so both are plain columns.
        /// </summary>
        public long? WorkOnLine_Id { get; set; }
        public long? RevisionViolation_Id { get; set; }
        /// <summary>
        /// This key and Presentment_Id match the collections on AdministrativePrescription and
        /// Presentment under the principal-type-name rule.
        /// </summary>
        public long? AdministrativePrescription_Id { get; set; }
        public long? Presentment_Id { get; set; }
        public bool? CertificateIsConfiscation { get; set; }
        public string CertificateSerie { get; set; }
        public long? CertificateNumber { get; set; }
        public string OwnerName { get; set; }
        public bool IsMovedToFSSP { get; set; }
    }
}

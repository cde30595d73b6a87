/*
 * Decision on a protocol. The article, punishment type, abolition reason and inspector are each
 * held as a nullable key plus a navigation. The record also carries the resolution serie and
 * number, the fine and the performance, abolition and return dates.
 */
using IS.DaldeNia.Platform.Core.Data;
using System;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Постановление по делу об административном правонарушении
    /// </summary>
    public class AdministrationViolationDecision
    {
        public long Id { get; set; }
        /// <summary>
        /// This is the required side of a one-to-optional link. UnitOfWork maps it through the
        /// AdministrativeViolation_Id column with cascade delete, so deleting the protocol deletes
        /// this decision.
        /// </summary>
        public AdministrativeViolation AdministrativeViolation { get; set; }
        /// <summary>
        /// ForeignKeyIdConvention pairs this key with the ArticleViolations navigation because it
        /// is named navigation plus "_Id". The same holds for the three keys below.
        /// </summary>
        public long? ArticleViolations_Id { get; set; }
        public ArticleViolations ArticleViolations { get; set; }
        public long? PunishmentType_Id { get; set; }
        public PunishmentType PunishmentType { get; set; }
        public long? PunishmentAbolitionReason_Id { get; set; }
        public PunishmentAbolitionReason PunishmentAbolitionReason { get; set; }
        public long? Inspector_Id { get; set; }
        public Inspector Inspector { get; set; }
        public string Number { get; set; }
        public string ResolutionSerie { get; set; }
        public string ResolutionNumber { get; set; }
        public DateTime? ResolutionCreatingDateTime { get; set; }
        public decimal? FineSum { get; set; }
        public DateTime? MaxPerfomanceDate { get; set; }
        public DateTime? PerfomanceDate { get; set; }
        public DateTime? AbolitionDate { get; set; }
        public DateTime? ReturnDate { get; set; }
        public bool IsHalfFineSum { get; set; }
    }
}

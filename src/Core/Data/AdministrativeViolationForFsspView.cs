/*
 * Row shape for decisions listed as passed on. It carries both the protocol id and the decision
 * id, the joined resolution serie and number, the fine and the amount paid.
 */
using System;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Строка представления vwAdministrativeViolationForFssp: постановления, переданные в ФССП
    /// </summary>
    public class AdministrativeViolationForFsspView
    {
        /// <summary>
        /// Protocol id. The decision has its own id in the next property.
        /// </summary>
        public long Id { get; set; }
        public long AdministrationViolationDecision_Id { get; set; }
        public long? Inspectorate_Id { get; set; }
        public DateTime? OperationDate { get; set; }
        public string PersonName { get; set; }
        public string ResolutionSerieNumber { get; set; }
        public decimal? FineSum { get; set; }
        public decimal? Paid { get; set; }
    }
}

/*
 * Row shape of the protocol register that Program reads by person number. It combines protocol and
 * decision data such as the joined serie-number strings, the article number, the punishment type,
 * the fine and paid amounts, and the performance and abolition dates. It also includes the flags
 * for transfer and for an existing GIS GMP charge.
 */
using System;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Строка представления vwAdministrativeViolation
    /// </summary>
    public class AdministrativeViolationView
    {
        public long Id { get; set; }
        public long? Inspectorate_Id { get; set; }
        public DateTime? OperationDate { get; set; }
        /// <summary>
        /// This is the field Program's register query matches on.
        /// </summary>
        public long? PersonNumber { get; set; }
        public string PersonName { get; set; }
        public string OwnerName { get; set; }
        public string ProtocolSerieNumber { get; set; }
        public string ResolutionSerieNumber { get; set; }
        public DateTime? ProtocolCreatingDateTime { get; set; }
        public DateTime? ResolutionCreatingDateTime { get; set; }
        public string ArticleViolationsNumberProtocol { get; set; }
        public string PunishmentType { get; set; }
        public decimal? FineSum { get; set; }
        public decimal? FineSum1 { get; set; }
        public decimal? Paid { get; set; }
        public DateTime? MaxPerfomanceDate { get; set; }
        public DateTime? PerfomanceDate { get; set; }
        public DateTime? AbolitionDate { get; set; }
        public bool IsMovedToFSSP { get; set; }
        public bool IsExistGISGMPCharge { get; set; }
        public bool IsChecked { get; set; }
    }
}

/*
 * Row shape for the unpaid fines report: protocol serie and number, person, fine, amount paid and
 * due date.
 */
using System;

namespace IS.DaldeNia.Core.Data.Domain.AdministrativeViolation.Views
{
    /// <summary>
    /// Строка отчёта о неоплаченных штрафах
    /// </summary>
    public class AdministrativeViolationNotPayReportView
    {
        public long Id { get; set; }
        public string ProtocolSerieNumber { get; set; }
        public string PersonName { get; set; }
        public decimal? FineSum { get; set; }
        public decimal? Paid { get; set; }
        public DateTime? MaxPerfomanceDate { get; set; }
    }
}

/*
 * Row shape for the fines report: person, resolution, fine, amount paid and performance date.
 */
using System;

namespace IS.DaldeNia.Core.Data.Domain.AdministrativeViolation.Views
{
    /// <summary>
    /// Строка отчёта о штрафах
    /// </summary>
    public class PenaltyReportView
    {
        public long Id { get; set; }
        public string PersonName { get; set; }
        public string ResolutionSerieNumber { get; set; }
        public decimal? FineSum { get; set; }
        public decimal? Paid { get; set; }
        public DateTime? PerfomanceDate { get; set; }
    }
}

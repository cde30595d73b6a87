/*
 * Row shape with the operation date, resolution serie and number, person, FineSum1, amount paid
 * and performance date.
 */
using System;

namespace IS.DaldeNia.Core.Data.Domain.AdministrativeViolation.Views
{
    /// <summary>
    /// Строка представления vwAdministrativeViolationForGeps
    /// </summary>
    public class AdministrativeViolationViewForGeps
    {
        public long Id { get; set; }
        public DateTime? OperationDate { get; set; }
        public string ResolutionSerieNumber { get; set; }
        public string PersonName { get; set; }
        public decimal? FineSum1 { get; set; }
        public decimal? Paid { get; set; }
        public DateTime? PerfomanceDate { get; set; }
    }
}

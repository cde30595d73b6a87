/*
 * Row shape for the deprivation report: person, certificate serie and number, resolution and
 * return date.
 */
using System;

namespace IS.DaldeNia.Core.Data.Domain.AdministrativeViolation.Views
{
    /// <summary>
    /// Строка отчёта о лишениях
    /// </summary>
    public class DeprivationReportView
    {
        public long Id { get; set; }
        public string PersonName { get; set; }
        public string CertificateSerie { get; set; }
        public long? CertificateNumber { get; set; }
        public string ResolutionSerieNumber { get; set; }
        public DateTime? ReturnDate { get; set; }
    }
}

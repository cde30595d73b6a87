/*
 * Row shape for prescription lists, with a joined serie-and-number string and the count of
 * violations.
 */
using System;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Строка представления vwAdministrativePrescription
    /// </summary>
    public class AdministrativePrescriptionView
    {
        public long Id { get; set; }
        public long? Inspectorate_Id { get; set; }
        public DateTime? OperationDate { get; set; }
        public long? PersonNumber { get; set; }
        public string PersonName { get; set; }
        public string PrescriptionSerieNumber { get; set; }
        public long ViolationsCount { get; set; }
        public bool IsChecked { get; set; }
    }
}

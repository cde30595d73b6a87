/*
 * Row shape for admonishment lists: inspectorate key, operation and violation dates, person number
 * and name, and serie and number joined in one string.
 */
using System;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Строка представления vwAdministrativeAdmonishment
    /// </summary>
    public class AdministrativeAdmonishmentView
    {
        public long Id { get; set; }
        public long? Inspectorate_Id { get; set; }
        public DateTime? OperationDate { get; set; }
        public DateTime? ViolationDate { get; set; }
        public long? PersonNumber { get; set; }
        public string PersonName { get; set; }
        public string AdmonishmentSerieNumber { get; set; }
        public bool IsChecked { get; set; }
    }
}

using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    /// <summary>
    /// Page total that also carries the total of fines and the amount paid.
    /// </summary>
    public class AdministrativeViolationTotalCounter : TotalCounterBase
    {
        /// <summary>
        /// Общая сумма штрафов
        /// </summary>
        public decimal? FineSum { get; set; }

        /// <summary>
        /// Оплаченная сумма
        /// </summary>
        public decimal? Paid { get; set; }
    }
}

/*
 * A charge on an operation, holding the amount due and its payments. The Payment list starts empty
 * rather than null.
 */
using System.Collections.Generic;

namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Начисление по операции
    /// </summary>
    public class PaidAction
    {
        public long Id { get; set; }
        public long? Operation_Id { get; set; }
        public decimal Price { get; set; }
        public ICollection<Payment> Payment { get; set; } = new List<Payment>();
    }
}

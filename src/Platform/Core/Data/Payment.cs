/*
 * A payment against a charge, linked by PaidAction_Id.
 */
namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Оплата начисления
    /// </summary>
    public class Payment
    {
        public long Id { get; set; }
        public long? PaidAction_Id { get; set; }
        public decimal Price { get; set; }
    }
}

namespace IS.DaldeNia.Core.Data.Domain.AdministrativeViolation.Views
{
    /// <summary>
    /// Число протоколов, начислено и оплачено за месяц (год)
    /// </summary>
    public class AdministrativeViolationMonthView
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public long ViolationsCount { get; set; }
        public decimal? PriceSum { get; set; }
        public decimal? PaidSum { get; set; }
    }
}

namespace IS.DaldeNia.Core.Data.Domain.AdministrativeViolation.Views
{
    /// <summary>
    /// Строка отчёта о контроле нарушений по инспекциям
    /// </summary>
    public class ReportControlViolationsView
    {
        public string InspectorateName { get; set; }
        public long ViolationsCount { get; set; }
        public long DecisionsCount { get; set; }
        public decimal? FineSum { get; set; }
        public decimal? Paid { get; set; }
    }
}

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Шаблон описания нарушения по статье
    /// </summary>
    public class ViolationTemplate
    {
        public long Id { get; set; }
        public string Text { get; set; }
        public ArticleViolations ArticleViolations { get; set; }
    }
}

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Шаблон установленных обстоятельств по статье
    /// </summary>
    public class EstablishedTemplate
    {
        public long Id { get; set; }
        public string Text { get; set; }
        public ArticleViolations ArticleViolations { get; set; }
    }
}

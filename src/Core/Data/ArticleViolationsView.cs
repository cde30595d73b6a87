/*
 * Row shape for article lists, with the person type name flattened.
 */
namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Строка представления vwArticleViolations
    /// </summary>
    public class ArticleViolationsView
    {
        public long Id { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }
        public string TypePersonName { get; set; }
        public bool IsActive { get; set; }
    }
}

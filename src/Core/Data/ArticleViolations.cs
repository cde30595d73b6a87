/*
 * Article lookup with number, name, person type, flags and ordering.
 */
namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Статья КоАП
    /// </summary>
    public class ArticleViolations
    {
        public long Id { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Matched to TypePerson by the navigation-name rule.
        /// </summary>
        public long? TypePerson_Id { get; set; }
        public TypePerson TypePerson { get; set; }
        public bool IsActive { get; set; }
        public bool IsTaxi { get; set; }
        public bool IsAttraction { get; set; }
        public int? OrderNumber { get; set; }
    }
}

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Вид нарушения
    /// </summary>
    public class ViolationType
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }
}

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Вид представления
    /// </summary>
    public class PresentmentType
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }
}

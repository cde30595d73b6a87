namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Вид техники
    /// </summary>
    public class TypeMachinery
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }
}

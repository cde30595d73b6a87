namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Решение по протоколу
    /// </summary>
    public class ProtocolSolution
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }
}

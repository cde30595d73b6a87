namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Инспекция; код 0 означает все инспекции
    /// </summary>
    public class Inspectorate
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public int Code { get; set; }
    }
}

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Тип лица
    /// </summary>
    public class TypePerson
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }
}

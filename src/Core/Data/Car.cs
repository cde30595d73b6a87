/*
 * Vehicle record with several numbers, name and mark, and an archive flag.
 */
namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Транспортное средство
    /// </summary>
    public class Car
    {
        public long Id { get; set; }
        /// <summary>
        /// Neither this key nor the next has a navigation, so both are plain columns.
        /// </summary>
        public long? Person_Id { get; set; }
        public long? Inspectorate_Id { get; set; }
        public string Number { get; set; }
        public string EngineNumber { get; set; }
        public string WorkNumber { get; set; }
        public string IssuedGrz { get; set; }
        public string Name { get; set; }
        public string Mark { get; set; }
        public bool IsArchive { get; set; }
    }
}

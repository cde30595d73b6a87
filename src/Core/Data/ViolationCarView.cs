/*
 * A flat row for the violation form that describes one vehicle. It has its own Id beside Car_Id,
 * and it holds the violations as one text field.
 */
namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Транспортное средство лица для формы нарушения
    /// </summary>
    public class ViolationCarView
    {
        public long Id { get; set; }
        public long Car_Id { get; set; }
        public long? Inspectorate_Id { get; set; }
        public string Number { get; set; }
        public string EngineNumber { get; set; }
        public string WorkNumber { get; set; }
        public string IssuedGrz { get; set; }
        public string CarName { get; set; }
        public string Mark { get; set; }
        public string Violations { get; set; }
    }
}

/*
 * Violation object within an admonishment. The machinery type and violation type are held as key
 * plus navigation, along with the car or equipment concerned.
 */
namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Объект нарушения в предостережении
    /// </summary>
    public class AdmonishmentObjectViolation
    {
        public long Id { get; set; }
        /// <summary>
        /// There is no navigation here. The convention matches this key by the principal type name,
        /// "AdministrativeAdmonishment" plus "_Id".
        /// </summary>
        public long? AdministrativeAdmonishment_Id { get; set; }
        public long? TypeMachinery_Id { get; set; }
        public TypeMachinery TypeMachinery { get; set; }
        public long? ViolationType_Id { get; set; }
        public ViolationType ViolationType { get; set; }
        public long? Car_Id { get; set; }
        public Car Car { get; set; }
        public long? Equipment_Id { get; set; }
        public Equipment Equipment { get; set; }
        /// <summary>
        /// There is no navigation, so this is a plain column.
        /// </summary>
        public long? Attraction_Id { get; set; }
    }
}

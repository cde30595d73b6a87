/*
 * Violation object within a prescription: machinery and violation type, with bare keys for the
 * car, attraction or equipment.
 */
namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Объект нарушения в предписании
    /// </summary>
    public class PrescriptionObjectViolation
    {
        public long Id { get; set; }
        /// <summary>
        /// Matched by the principal type name "AdministrativePrescription" because there is no
        /// navigation.
        /// </summary>
        public long? AdministrativePrescription_Id { get; set; }
        public long? TypeMachinery_Id { get; set; }
        public TypeMachinery TypeMachinery { get; set; }
        public long? ViolationType_Id { get; set; }
        public ViolationType ViolationType { get; set; }
        /// <summary>
        /// These three keys have no navigations, so they stay plain columns.
        /// </summary>
        public long? Car_Id { get; set; }
        public long? Attraction_Id { get; set; }
        public long? Equipment_Id { get; set; }
    }
}

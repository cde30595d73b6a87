/*
 * A flat row for the violation form that describes one piece of equipment. It carries the factory
 * number, installation position and passport data, with the violations held as one text field.
 */
using System;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Оборудование лица для формы нарушения
    /// </summary>
    public class ViolationEquipmentView
    {
        public long Equipment_Id { get; set; }
        public string FactoryNumber { get; set; }
        public long? Inspectorate_Id { get; set; }
        public string EquipmentName { get; set; }
        public string InstallationPosition { get; set; }
        public string PassportSerie { get; set; }
        public string PassportNumber { get; set; }
        public DateTime? IssuePassportDate { get; set; }
        public string Mark { get; set; }
        public string Violations { get; set; }
    }
}

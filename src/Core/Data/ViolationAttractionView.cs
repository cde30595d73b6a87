/*
 * A flat row for the violation form that describes one attraction. It carries registration, work
 * and passport data, where it is installed and its potential biomechanical risk, with the
 * violations held as one text field.
 */
using System;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Аттракцион лица для формы нарушения
    /// </summary>
    public class ViolationAttractionView
    {
        public long Attraction_Id { get; set; }
        public long? Inspectorate_Id { get; set; }
        public string AttractionMark { get; set; }
        public string RegistrationNumber { get; set; }
        public string WorkNumber { get; set; }
        public string InstallationPosition { get; set; }
        public string PassportSerie { get; set; }
        public string PassportNumber { get; set; }
        public DateTime? PassportIssueDate { get; set; }
        public string PotentialBiomechanicalRisk { get; set; }
        public string Violations { get; set; }
    }
}

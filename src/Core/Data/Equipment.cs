/*
 * Equipment record with factory number, position, passport data, mark and archive date.
 */
using System;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Оборудование
    /// </summary>
    public class Equipment
    {
        public long Id { get; set; }
        /// <summary>
        /// Neither this key nor the next has a navigation, so both are plain columns.
        /// </summary>
        public long? Person_Id { get; set; }
        public long? Inspectorate_Id { get; set; }
        public string FactoryNumber { get; set; }
        public string Name { get; set; }
        public string InstallationPosition { get; set; }
        public string PassportSerie { get; set; }
        public string PassportNumber { get; set; }
        public DateTime? IssueDate { get; set; }
        public string MarkName { get; set; }
        /// <summary>
        /// A nullable date, unlike the boolean archive flag on Car.
        /// </summary>
        public DateTime? ArchiveDate { get; set; }
    }
}

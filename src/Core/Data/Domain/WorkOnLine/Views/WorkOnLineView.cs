/*
 * Row shape for work-on-line lists: id, inspectorate key, date and name.
 */
using System;

namespace IS.DaldeNia.Core.Data.Domain.WorkOnLine.Views
{
    /// <summary>
    /// Строка представления vwWorkOnLine
    /// </summary>
    public class WorkOnLineView
    {
        public long Id { get; set; }
        public long? Inspectorate_Id { get; set; }
        public DateTime? OperationDate { get; set; }
        public string Name { get; set; }
    }
}

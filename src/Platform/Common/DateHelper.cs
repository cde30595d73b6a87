using System;

namespace IS.DaldeNia.Platform.Common
{
    /// <summary>
    /// Границы суток для отборов по периоду.
    /// </summary>
    public static class DateHelper
    {
        public static DateTime StartOfDay(this DateTime date)
        {
            return date.Date;
        }

        /// <summary>
        /// Последний момент суток, который хранит datetime SQL Server: 23:59:59.997.
        /// </summary>
        public static DateTime EndOfDay(this DateTime date)
        {
            return date.Date.AddDays(1).AddMilliseconds(-3);
        }

        public static DateTime? StartOfDay(this DateTime? date)
        {
            return date.HasValue ? StartOfDay(date.Value) : (DateTime?)null;
        }

        public static DateTime? EndOfDay(this DateTime? date)
        {
            return date.HasValue ? EndOfDay(date.Value) : (DateTime?)null;
        }
    }
}

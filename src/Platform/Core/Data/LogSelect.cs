using System;

namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Запись журнала выборок из реестров
    /// </summary>
    public class LogSelect
    {
        public long Id { get; set; }
        public string RegisterName { get; set; }
        public string Description { get; set; }
        public DateTime LogDate { get; set; }
    }
}

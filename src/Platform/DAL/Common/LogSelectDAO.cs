using System;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Platform.DAL.Common
{
    /// <summary>
    /// Журнал выборок из реестров.
    /// </summary>
    public static class LogSelectDAO
    {
        /// <summary>
        /// Записывает выборку из реестра в отдельной единице работы.
        /// </summary>
        public static void WriteLog(string registerName, string description)
        {
            using (var unitOfWork = new UnitOfWork(false))
            {
                unitOfWork.DbSet<LogSelect>().Add(new LogSelect { RegisterName = registerName, Description = description, LogDate = DateTime.Now });
                unitOfWork.SaveChanges();
            }
        }
    }
}

using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    /// <summary>
    /// Реализация класса доступа к данным для Представлений
    /// </summary>
    public class PresentmentWebDAO : PresentmentDAO
    {
        /// <summary>
        /// Adds nothing to PresentmentDAO; the constructor only passes the unit of work on.
        /// </summary>
        public PresentmentWebDAO(UnitOfWorkBase context)
            : base(context)
        {

        }

    }
}

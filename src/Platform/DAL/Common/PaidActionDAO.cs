using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Platform.DAL.Common
{
    public class PaidActionDAO : AbstractDAO<PaidAction>
    {
        public PaidActionDAO(UnitOfWorkBase context) : base(context) { }

        /// <summary>
        /// Загружает в единицу работы начисления операции с оплатами; загруженные записи появляются в коллекции операции.
        /// </summary>
        public List<PaidAction> Load(long operation_Id)
        {
            return DbSet.Include(x => x.Payment).Where(x => x.Operation_Id == operation_Id).ToList();
        }
    }
}

using System;
using System.Data.Entity;
using System.Linq;
using IS.DaldeNia.Platform.Common;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Operation;

namespace IS.DaldeNia.Platform.DAL.Common
{
    /// <summary>
    /// Базовый DAO операций: протоколов, предписаний, представлений и предостережений.
    /// </summary>
    public abstract class AbstractOperationDAO<T> : AbstractDAO<T>, IAbstractOperationDAO<T> where T : IS.DaldeNia.Platform.Core.Data.Operation
    {
        protected AbstractOperationDAO(UnitOfWorkBase unitOfWork) : base(unitOfWork) { }

        /// <summary>
        /// Сохраняет операцию от имени инспектора без начислений. Новая запись добавляется, при
        /// редактировании сохраняются изменения; ошибка возвращается в errorMessage.
        /// </summary>
        public virtual void SaveWithoutPayment(T operation, long inspector_Id, bool isEdit, out string errorMessage, long personNumber)
        {
            errorMessage = null;
            try
            {
                operation.Inspector_Id = inspector_Id;
                if (!isEdit)
                    DbSet.Add(operation);
                else if (_unitOfWork.Entry(operation).State == EntityState.Detached)
                    _unitOfWork.Entry(operation).State = EntityState.Modified;
                _unitOfWork.SaveChanges();
            }
            catch (Exception ex)
            {
                errorMessage = ex.GetFullMessage();
            }
        }

        /// <summary>
        /// Помечает на удаление ссылки на начисления ГИС ГМП операции.
        /// </summary>
        protected void DeleteGISGMPChargeReference(long operation_Id)
        {
            var set = _unitOfWork.DbSet<GISGMPChargeReference>();
            set.RemoveRange(set.Where(x => x.Operation_Id == operation_Id).ToList());
        }
    }
}

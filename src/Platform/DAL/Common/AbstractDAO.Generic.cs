using System.Collections.Generic;
using System.Linq;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;

namespace IS.DaldeNia.Platform.DAL.Common
{
    /// <summary>
    /// Базовый DAO над набором сущностей T.
    /// </summary>
    public abstract class AbstractDAO<T> : AbstractDAO where T : class
    {
        protected AbstractDAO(UnitOfWorkBase unitOfWork) : base(unitOfWork) { }

        protected System.Data.Entity.DbSet<T> DbSet
        {
            get { return _unitOfWork.DbSet<T>(); }
        }

        /// <summary>
        /// Набор для чтения списков; наследники добавляют Include и сортировку.
        /// </summary>
        protected virtual IQueryable<T> DbSetView
        {
            get { return DbSet; }
        }

        public virtual T GetById(long id)
        {
            return DbSet.Find(id);
        }

        public List<T> GetAll(BaseQueryParam param)
        {
            return GetAllQueryMain(param).ToList();
        }

        protected virtual IQueryable<T> GetAllQueryMain(BaseQueryParam param)
        {
            return DbSetView;
        }

        /// <summary>
        /// Помечает запись на удаление; сохраняет DeleteAndCommit.
        /// </summary>
        public virtual void Delete(long id)
        {
            DbSet.Remove(DbSet.Find(id));
        }

        public virtual void DeleteAndCommit(long id)
        {
            Delete(id);
            _unitOfWork.SaveChanges();
        }
    }
}

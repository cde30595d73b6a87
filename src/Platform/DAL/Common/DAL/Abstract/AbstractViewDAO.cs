/*
 * Lets a subclass supply raw SQL for GetAll. GetAllQueryMain runs that SQL and returns the mapped
 * rows in place of the entity set.
 */
using System.Linq;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;

namespace IS.DaldeNia.Platform.DAL.Common.DAL.Abstract
{
    /// <summary>
    /// DAO над запросом к представлению: GetAll выполняет GetMainQueryString.
    /// </summary>
    public abstract class AbstractViewDAO<T> : AbstractDAO<T> where T : class
    {
        protected AbstractViewDAO(UnitOfWorkBase unitOfWork) : base(unitOfWork) { }

        protected abstract string GetMainQueryString(BaseQueryParam param);

        protected override IQueryable<T> GetAllQueryMain(BaseQueryParam param)
        {
            // The query runs here. AsQueryable only wraps the loaded list, so any later LINQ runs
            // in memory.
            return _unitOfWork.ExecuteQuery<T>(GetMainQueryString(param)).AsQueryable();
        }
    }
}

/*
 * Data access for Consider records, each loaded together with its Inspectorate. The base class's
 * list queries start from GetAllQueryMain, which narrows results to one inspectorate only when the
 * query parameters carry an inspectorate id.
 */
using System.Data.Entity;
using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class ConsiderDAO : AbstractDAO<Consider>
    {
        /// <summary>
        /// Eager loading keeps Inspectorate filled on returned records.
        /// </summary>
        protected override IQueryable<Consider> DbSetView
        {
            get { return DbSet.Include(x => x.Inspectorate); }
        }

        public ConsiderDAO(UnitOfWorkBase context)
            : base(context)
        {
        }

        protected override IQueryable<Consider> GetAllQueryMain(IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery.BaseQueryParam param)
        {
            var allQuery = DbSetView; 
            if (param.inspectorate_Id.HasValue)
            {
                allQuery = allQuery.Where(x => x.Inspectorate.Id == param.inspectorate_Id);
            }
            return allQuery;
        }
    }
}

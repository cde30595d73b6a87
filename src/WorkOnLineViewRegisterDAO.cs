/*
 * Register reads of WorkOnLineView rows, supplying vwWorkOnLine as the view name that the
 * AbstractViewRegisterDAO base uses.
 */
using IS.DaldeNia.Core.Data.Domain.WorkOnLine.Views;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.DAL.Common.DAL.Abstract;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class WorkOnLineViewRegisterDAO : AbstractViewRegisterDAO<WorkOnLineView>
    {
        public WorkOnLineViewRegisterDAO(UnitOfWorkBase unitOfWork)
            : base(unitOfWork)
        {

        }

        protected override string viewName => "vwWorkOnLine";
    }
}

/*
 * Register over the same presentment view as PresentmentViewDAO, built on AbstractViewRegisterDAO.
 * ViolationDate is given as the column for date filtering.
 */
using System.Data.SqlClient;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.DAL.Common.DAL.Abstract;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class PresentmentViewNewDAO : AbstractViewRegisterDAO<PresentmentView>
    {
        public PresentmentViewNewDAO(UnitOfWorkBase unitOfWork) : base(unitOfWork)
        {
        }


        protected override string viewName
        {
            get { return "vwAdministrativePresentment"; }
        }

        protected override string dateFilterName
        {
            get { return "ViolationDate"; }
        }
    }
}

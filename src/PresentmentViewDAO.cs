/*
 * Register access to presentments through the database view named below. Entries are tied to the
 * administrative practice log and sorted by ViolationDate. GetByPersonNumber lists one person's
 * presentments with raw SQL built from the same view name and sort column. Deletion goes through
 * PresentmentDAO, so a presentment that already has protocols cannot be removed from the register.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.DAL.NSI;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class PresentmentViewDAO : AbstractRegisterDAO<PresentmentView>
    {
        public PresentmentViewDAO(UnitOfWorkBase context) : base(context) { }

        /// <summary>
        /// Имя журнала
        /// </summary>
        protected override string registerName { get { return Platform.Core.Data.Consts.LogReportConsts.RegisterAdmPractice; } }

        /// <summary>
        /// Имя представления
        /// </summary>       
        protected override string viewName
        {
            get
            {
                return "vwAdministrativePresentment";
            }
        }

        /// <summary>
        /// Представления сортируются по дате составления протокола
        /// </summary>
        protected override string orderBy
        {
            get
            {
                return "ViolationDate";
            }
        }

        /// <summary>
        /// Only personNumber is passed as a query parameter, as {0}. The view and sort column are
        /// concatenated in from the overridden properties.
        /// </summary>
        public List<PresentmentView> GetByPersonNumber(long personNumber)
        {

            return _unitOfWork.ExecuteQuery<PresentmentView>(
                    "SELECT * " +
                    "FROM " + viewName + " " +
                    "WHERE PersonNumber = {0} " +
                    "ORDER BY " + orderBy,
                    new object[] { personNumber })
                .ToList();
        }

        /// <summary>
        /// Delegates to PresentmentDAO so that the protocol check and deactivation there apply here
        /// too.
        /// </summary>
        public override void DeleteAndCommit(long id)
        {
            new PresentmentDAO(_unitOfWork).DeleteAndCommit(id);
        }
    }
}

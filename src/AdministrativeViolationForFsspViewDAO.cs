/*
 * Reads AdministrativeViolationForFsspView rows from the view vwAdministrativeViolationForFssp,
 * ordered by OperationDate, under the LogReportConsts register name. Deleting a row goes through
 * AdministrativeViolationDAO on the same unit of work. A single row can also be fetched by its
 * decision id.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Consts;
using IS.DaldeNia.Platform.DAL.Common;
using System.Linq;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class AdministrativeViolationForFsspViewDAO : AbstractRegisterDAO<AdministrativeViolationForFsspView>
    {
        public AdministrativeViolationForFsspViewDAO(UnitOfWorkBase context) :
            base(context)
        {
        }
        protected override string registerName
        {
            get { return LogReportConsts.RegisterAdministrativeViolationForFSSP; }
        }
        protected override string viewName
        {
            get
            {
                return "vwAdministrativeViolationForFssp";
            }
        }
        protected override string orderBy
        {
            get
            {
                return "OperationDate";
            }
        }

        /// <summary>
        /// The register's row id is the protocol's id, so the protocol behind the row is deleted
        /// through AdministrativeViolationDAO, together with its payment charge reference.
        /// </summary>
        public override void DeleteAndCommit(long id)
        {
            new AdministrativeViolationDAO(this._unitOfWork).DeleteAndCommit(id);
        }

        public AdministrativeViolationForFsspView GetByDecisionId(long id)
        {
            // Single() throws unless exactly one row matches the decision id. The id fills the {0}
            // placeholder, while viewName and orderBy are fixed strings joined into the query.
            return _unitOfWork.ExecuteQuery<AdministrativeViolationForFsspView>("SELECT * FROM " + viewName + " WHERE AdministrationViolationDecision_Id = {0} ORDER BY " + orderBy, id).Single();
        }
    }
}

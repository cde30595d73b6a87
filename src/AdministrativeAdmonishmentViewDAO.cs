/*
 * Reads admonishment rows from the vwAdministrativeAdmonishment view as a register, giving
 * AbstractRegisterDAO its register name, view name and ViolationDate as both sort and date column.
 * GetByPersonNumber builds SQL from those same properties, and deletes are passed to
 * AdminstrativeAdmonishmentDAO.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using System.Collections.Generic;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.Core.Data.Consts;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class AdministrativeAdmonishmentViewDAO : AbstractRegisterDAO<AdministrativeAdmonishmentView>
    {
        public AdministrativeAdmonishmentViewDAO(UnitOfWorkBase context)
            : base(context)
        { }

        protected override String registerName
        {
            get { return LogReportConsts.RegisterAdmPractice; }
        }

        protected override String viewName
        {
            get { return "vwAdministrativeAdmonishment"; }
        }

        protected override String orderBy
        {
            get { return "ViolationDate"; }
        }

        protected override String dateType
        {
            get { return "ViolationDate"; }
        }

        public List<AdministrativeAdmonishmentView> GetByPersonNumber(long personNumber)
        {
            // personNumber is passed separately to fill the {0} placeholder, while viewName and
            // orderBy are concatenated into the text, so one person's rows come back sorted by
            // ViolationDate.
            return this._unitOfWork.ExecuteQuery<AdministrativeAdmonishmentView>("SELECT * FROM " + viewName + " WHERE PersonNumber = {0} ORDER BY " + orderBy, personNumber).ToList();
        }

        public override void DeleteAndCommit(long id)
        {
            // A new AdminstrativeAdmonishmentDAO on the same unit of work performs the delete and
            // commit in place of the base implementation.
            new AdminstrativeAdmonishmentDAO(_unitOfWork).DeleteAndCommit(id);
        }
    }
}

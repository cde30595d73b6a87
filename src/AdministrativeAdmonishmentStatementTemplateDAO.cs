/*
 * Data access object for AdministrativeAdmonishmentStatementTemplate. It adds no members, so every
 * operation comes from AbstractDAO with the unit of work passed in.
 */
using System.Linq.Expressions;
using System.Transactions;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class AdministrativeAdmonishmentStatementTemplateDAO : AbstractDAO<AdministrativeAdmonishmentStatementTemplate>
    {
        public AdministrativeAdmonishmentStatementTemplateDAO(UnitOfWorkBase context)
            : base(context)
        { }
    }
}

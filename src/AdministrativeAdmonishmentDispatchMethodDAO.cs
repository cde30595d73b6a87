/*
 * Data access object for AdministrativeAdmonishmentDispatchMethod. It adds no members, so every
 * operation comes from AbstractDAO with the unit of work passed in.
 */
using System.Linq.Expressions;
using System.Transactions;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class AdministrativeAdmonishmentDispatchMethodDAO : AbstractDAO<AdministrativeAdmonishmentDispatchMethod>
    {
        public AdministrativeAdmonishmentDispatchMethodDAO(UnitOfWorkBase context)
            : base(context)
        { }
    }
}

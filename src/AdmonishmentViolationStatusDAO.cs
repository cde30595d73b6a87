/*
 * Gives AdmonishmentViolationStatus records the generic AbstractDAO data access on the supplied
 * unit of work, with no members of its own.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using System.Data.Entity.SqlServer;
using IS.DaldeNia.Platform.Common;



namespace IS.DaldeNia.DAL.AdministrativeViolation
{
	public class AdmonishmentViolationStatusDAO : AbstractDAO<AdmonishmentViolationStatus>
	{
        public AdmonishmentViolationStatusDAO(UnitOfWorkBase context)
            : base(context)
        {

        }

	}
}

/*
 * Gives AdmonishmentObjectViolation records the generic AbstractDAO data access on the supplied
 * unit of work, adding nothing.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using System.Data.Entity.SqlServer;
using IS.DaldeNia.Platform.Common;



namespace IS.DaldeNia.DAL.AdministrativeViolation
{
	public class AdmonishmentObjectViolationDAO : AbstractDAO<AdmonishmentObjectViolation>
	{
		public AdmonishmentObjectViolationDAO(UnitOfWorkBase context) : base(context)
		{}

	}
}

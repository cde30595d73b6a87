/*
 * Data access for PunishmentWordingType entities. Unlike the other classes here, its constructor
 * requires a UnitOfWork, not a UnitOfWorkBase.
 */
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class PunishmentWordingTypeDAO : AbstractDAO<PunishmentWordingType>
    {
        public PunishmentWordingTypeDAO(UnitOfWork context)
            : base(context) { }
    }
}

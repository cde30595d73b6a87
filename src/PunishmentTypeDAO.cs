/*
 * Data access for PunishmentType entities; the constructor just passes the unit of work to
 * AbstractDAO.
 */
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Core.Data;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    /// <summary>
    /// Вид наказания
    /// </summary>
    public class PunishmentTypeDAO : AbstractDAO<PunishmentType>
    {
        public PunishmentTypeDAO(UnitOfWorkBase context)
            : base(context) { }
    }
}

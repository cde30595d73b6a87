/*
 * Data access for PunishmentAbolitionReason entities. It has no members of its own, and the
 * constructor forwards the unit of work to AbstractDAO.
 */
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Core.Data;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    /// <summary>
    /// Основание прекращения в наказании
    /// </summary>
    public class PunishmentAbolitionReasonDAO : AbstractDAO<PunishmentAbolitionReason>
    {
        public PunishmentAbolitionReasonDAO(UnitOfWorkBase context)
            : base(context) { }
    }
}

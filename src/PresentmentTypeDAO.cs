/*
 * Data access for presentment types, with only the behaviour inherited from AbstractDAO.
 */
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Core.Data;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class PresentmentTypeDAO : AbstractDAO<PresentmentType>
    {
        public PresentmentTypeDAO(UnitOfWorkBase context) : base(context) { }
    }
}

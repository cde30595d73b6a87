/*
 * Data access for violation types, with only the behaviour inherited from AbstractDAO.
 */
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Core.Data;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class ViolationTypeDAO : AbstractDAO<ViolationType>
    {
        public ViolationTypeDAO(UnitOfWorkBase context) : base(context) { }
    }
}

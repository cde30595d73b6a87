/*
 * Data access for PrescriptionObjectViolation records; all of the behaviour comes from
 * AbstractDAO, and only the unit of work is passed through.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class PrescriptionObjectViolationDAO : AbstractDAO<PrescriptionObjectViolation>
    {
        public PrescriptionObjectViolationDAO(UnitOfWorkBase context)
            : base(context)
        {   
        }
    }
}

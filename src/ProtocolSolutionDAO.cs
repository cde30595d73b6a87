/*
 * Data access for ProtocolSolution entities; it only hands the unit of work to AbstractDAO.
 */
using System.Data.Entity;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Core.Data;
using System.Data.SqlClient;
    
namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class ProtocolSolutionDAO : AbstractDAO<ProtocolSolution>
    {
        public ProtocolSolutionDAO(UnitOfWorkBase context)
            : base(context) { }
    }
}

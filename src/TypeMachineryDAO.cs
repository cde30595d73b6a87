/*
 * Data access for machinery types, with only the behaviour inherited from AbstractDAO.
 */
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class TypeMachineryDAO : AbstractDAO<TypeMachinery>
    {
        public TypeMachineryDAO(UnitOfWorkBase context) : base(context) { }
    }
}

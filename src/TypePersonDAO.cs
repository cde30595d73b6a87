/*
 * Data access for TypePerson entities that adds a lookup of a single record by its exact Name.
 */
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Core.Data;
using System.Linq;
using IS.DaldeNia.DAL.Common;
    
namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class TypePersonDAO : AbstractDAO<TypePerson>
    {
        public TypePersonDAO(UnitOfWorkBase context)
            : base(context) { }


        /// <summary>
        /// First throws InvalidOperationException when no Name matches. With duplicate names, the
        /// row returned is whichever comes first, as no order is applied.
        /// </summary>
        public TypePerson GetTypePersonByName(string title)
        {
            return DbSet.First(x => x.Name == title);
            
        }       

    }
}

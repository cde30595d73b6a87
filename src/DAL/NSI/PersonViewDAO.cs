/*
 * Gives Person records only the base DAO's find-by-id, listing and delete.
 */
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.NSI
{
    /// <summary>
    /// Справочник лиц.
    /// </summary>
    public class PersonViewDAO : AbstractDAO<Person>
    {
        public PersonViewDAO(UnitOfWorkBase context) : base(context) { }
    }
}

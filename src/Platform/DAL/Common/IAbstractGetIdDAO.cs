/*
 * Lookup of one record by its long Id, which AbstractRegisterDAO implements.
 */
namespace IS.DaldeNia.Platform.DAL.Common
{
    public interface IAbstractGetIdDAO<T>
    {
        T GetById(long id);
    }
}

using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.Platform.DAL.Operation
{
    /// <summary>
    /// Общий контракт DAO операций (документов, составляемых инспектором).
    /// </summary>
    public interface IAbstractOperationDAO<T> : IAbstractGetIdDAO<T>
    {
        void SaveWithoutPayment(T operation, long inspector_Id, bool isEdit, out string errorMessage, long personNumber);
    }
}

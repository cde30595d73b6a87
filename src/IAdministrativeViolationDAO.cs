using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.DAL.Operation;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    /// <summary>
    /// The DAO for administrative violation records, built on the shared operation DAO contract.
    /// </summary>
    public interface IAdministrativeViolationDAO: IAbstractOperationDAO<Core.Data.AdministrativeViolation>
    {
        /// <summary>
        /// Получение объекта по идентификатору предписания
        /// </summary>
        /// <param name="prescriptionId">Идентификатор предписания</param>
        /// <param name="personId">Идентификатор персоны</param>
        /// <param name="typePersonId">Идентфикатор типа персоны</param>
        /// <returns>Запись об административной проверке</returns>
        Core.Data.AdministrativeViolation GetByPrescription(long prescriptionId, long? personId, long? typePersonId);
    }
}

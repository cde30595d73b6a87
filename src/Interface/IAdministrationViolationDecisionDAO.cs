using System.Collections.Generic;

using IS.DaldeNia.Core.Data;

namespace IS.DaldeNia.DAL.AdministrativeViolation.Interface
{
    /// <summary>
    /// Интерфейс DAO-класса для класса AdministrationViolationDecision
    /// </summary>
    public interface IAdministrationViolationDecisionDAO
    {
        /// <summary>
        /// Вернуть решения по делам об административных нарушениях по операции
        /// </summary>
        /// <param name="operation_Id">Идентификатор операции</param>
        /// <returns>Список решений по делам об административных нарушениях</returns>
        List<AdministrationViolationDecision> GetByOperation(long operation_Id);
    }
}

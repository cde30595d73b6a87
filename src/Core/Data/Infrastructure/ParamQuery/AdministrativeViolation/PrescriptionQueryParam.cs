/*
 * Query parameters: a person number for prescription lists.
 */
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;

namespace IS.DaldeNia.Core.Data.Infrastructure.ParamQuery.AdministrativeViolation
{
    /// <summary>
    /// Предписания личного дела
    /// </summary>
    public class PrescriptionQueryParam : BaseQueryParam
    {
        public long? PersonNumber { get; set; }
    }
}

/*
 * Query parameters: a person number for admonishment lists.
 */
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;

namespace IS.DaldeNia.Core.Data.Infrastructure.ParamQuery.AdministrativeViolation
{
    /// <summary>
    /// Предостережения личного дела
    /// </summary>
    public class AdmonishmentQueryParam : BaseQueryParam
    {
        public long? PersonNumber { get; set; }
    }
}

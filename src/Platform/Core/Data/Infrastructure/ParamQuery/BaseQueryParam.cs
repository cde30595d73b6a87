/*
 * Selection parameters, holding only an optional inspectorate filter.
 */
namespace IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery
{
    /// <summary>
    /// Параметры выборки
    /// </summary>
    public class BaseQueryParam
    {
        public long? inspectorate_Id { get; set; }
    }
}

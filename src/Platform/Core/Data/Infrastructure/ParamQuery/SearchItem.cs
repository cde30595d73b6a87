namespace IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery
{
    /// <summary>
    /// Условие фильтра по свойству
    /// </summary>
    public class SearchItem
    {
        public string Value { get; set; }
    }
}

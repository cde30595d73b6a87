namespace IS.DaldeNia.Platform.DAL.Common
{
    /// <summary>
    /// Итог выборки для постраничного вывода.
    /// </summary>
    public interface ITotalCounter
    {
        int Count { get; set; }
    }
}

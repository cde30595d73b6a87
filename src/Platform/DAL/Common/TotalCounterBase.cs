namespace IS.DaldeNia.Platform.DAL.Common
{
    public class TotalCounterBase : ITotalCounter
    {
        /// <summary>
        /// Общее количество записей
        /// </summary>
        public int Count { get; set; }
    }
}

namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Контекст текущего сеанса.
    /// </summary>
    public static class Current
    {
        /// <summary>
        /// Код региона
        /// </summary>
        public static int RegionCode { get; set; }
    }
}

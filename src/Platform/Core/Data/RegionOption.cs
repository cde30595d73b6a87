/*
 * A regional setting keyed by Code. Value is kept as text, and callers parse it.
 */
namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Настройка региона
    /// </summary>
    public class RegionOption
    {
        public long Id { get; set; }
        public int Code { get; set; }
        public string Value { get; set; }
    }
}

/*
 * Case-consideration lookup tied to an inspectorate.
 */
using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Рассмотрение дела
    /// </summary>
    public class Consider
    {
        public long Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// There is no scalar key, so this is an independent association.
        /// </summary>
        public Inspectorate Inspectorate { get; set; }
    }
}

/*
 * An inspector with an optional link to the inspectorate, given both as an id and as a navigation
 * property.
 */
namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Инспектор
    /// </summary>
    public class Inspector
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public long? Inspectorate_Id { get; set; }
        public Inspectorate Inspectorate { get; set; }
    }
}

/*
 * Lookup entry for an operation type: an identifier and its name.
 */
namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Вид операции
    /// </summary>
    public class OperationType
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }
}

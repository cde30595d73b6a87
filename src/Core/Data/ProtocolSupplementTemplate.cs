namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Шаблон приложения к протоколу
    /// </summary>
    public class ProtocolSupplementTemplate
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }
}

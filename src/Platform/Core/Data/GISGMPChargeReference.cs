namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Ссылка на начисление в ГИС ГМП
    /// </summary>
    public class GISGMPChargeReference
    {
        public long Id { get; set; }
        public long Operation_Id { get; set; }
    }
}

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Способ направления предостережения
    /// </summary>
    public class AdministrativeAdmonishmentDispatchMethod
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }
}

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Шаблон текста предостережения
    /// </summary>
    public class AdministrativeAdmonishmentStatementTemplate
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }
}

namespace IS.DaldeNia.Core.Data.Consts
{
    /// <summary>
    /// Идентификаторы оснований прекращения (PunishmentAbolitionReasonSet)
    /// </summary>
    public static class PunishmentAbolitionReasonConsts
    {
        public const long HigherAuthority = 1;
        public const long OnCourt = 2;
    }
}

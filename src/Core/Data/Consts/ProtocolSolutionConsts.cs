namespace IS.DaldeNia.Core.Data.Consts
{
    /// <summary>
    /// Идентификаторы решений по протоколу (ProtocolSolutionSet)
    /// </summary>
    public static class ProtocolSolutionConsts
    {
        public const long ConsideredInIGTN = 1;
        public const long SubmittedToCourt = 2;
    }
}

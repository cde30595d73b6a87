// Stand-in for the outside licence library SMEVServiceLicense, which is not available here.
// It answers whether a region is licensed for an additional function, and always refuses:
// no setting, date or call turns a function on.
namespace SMEVServiceLicense
{
    public static class AdditionalFunctionsForRegion
    {
        /// <summary>
        /// Whether the region may number protocols itself; the stand-in always answers false.
        /// </summary>
        public static bool GetIsUseAdmViolationNumber(int regionCode)
        {
            return false;
        }
    }
}

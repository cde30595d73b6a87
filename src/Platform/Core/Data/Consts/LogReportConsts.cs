/*
 * Journal names for register selections. When a register DAO returns one of these as its
 * registerName, each of its selections is logged under that name.
 */
namespace IS.DaldeNia.Platform.Core.Data.Consts
{
    /// <summary>
    /// Имена журналов выборок из реестров
    /// </summary>
    public static class LogReportConsts
    {
        public const string RegisterAdmPractice = "Реестр административной практики";
        public const string RegisterAdministrativeViolationForFSSP = "Реестр постановлений для ФССП";
        public const string RegisterPrescription = "Реестр предписаний";
    }
}

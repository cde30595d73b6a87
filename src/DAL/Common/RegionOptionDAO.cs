using System.Linq;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.Common
{
    /// <summary>
    /// Настройки региона.
    /// </summary>
    public class RegionOptionDAO : AbstractDAO<RegionOption>
    {
        public RegionOptionDAO(UnitOfWorkBase context) : base(context) { }

        /// <summary>
        /// Целое значение настройки с кодом code; First бросает исключение, если её нет.
        /// </summary>
        public int GetIntOption(int code)
        {
            return int.Parse(DbSet.First(x => x.Code == code).Value);
        }
    }
}

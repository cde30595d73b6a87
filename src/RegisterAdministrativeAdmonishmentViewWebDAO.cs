using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.DAL.Common.DAL.Abstract;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    /// <summary>
    /// Доступ к данным Представлений административных предупреждений для Реестра адм. предупреждений
    /// </summary>
    public class RegisterAdministrativeAdmonishmentViewWebDAO : AbstractViewRegisterDAO<AdministrativeAdmonishmentView>
    {
        /// <summary>
        /// Наименование View
        /// </summary>
        protected override string viewName
        {
            // Name of the database view that the base register DAO queries. It must match the view
            // name in the database exactly.
            get { return "vwAdministrativeAdmonishment"; }
        }

        public RegisterAdministrativeAdmonishmentViewWebDAO(UnitOfWorkBase unitOfWork)
            : base(unitOfWork)
        {

        }
    }
}

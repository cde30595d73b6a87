/*
 * Binds AdministrativePrescriptionView records to the database view vwAdministrativePrescription;
 * the constructor hands the unit of work to the base class, and the view name is the only
 * override.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.DAL.Common.DAL.Abstract;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    /// <summary>
    /// Представление для формирования предписаний об устранении нарушений(они же административные предписания)
    /// </summary>
    public class AdministrativePrescriptionViewNewDAO : AbstractViewRegisterDAO<AdministrativePrescriptionView>
	{
        public AdministrativePrescriptionViewNewDAO(UnitOfWorkBase unitOfWork) :
			base(unitOfWork)
		{
        }
		
		protected override string viewName
        {
            get
            {
                return "vwAdministrativePrescription";
            }
        }
    }
}

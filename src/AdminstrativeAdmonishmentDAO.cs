/*
 * Loads and saves AdministrativeAdmonishment operations on top of AbstractOperationDAO. Reads
 * eager-load the object violations with their car, violation type and equipment, and GetById also
 * loads the status and machinery type. Before the base save, the admonishment's series and number
 * are copied from its attached special document of the admonishment type, or cleared when there is
 * none.
 */
using System;
using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Operation;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.Core.Data;
using System.Data.Entity;
using IS.DaldeNia.Platform.Core.Data.Consts;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
	public class AdminstrativeAdmonishmentDAO:  AbstractOperationDAO<AdministrativeAdmonishment>
	{
		public AdminstrativeAdmonishmentDAO(UnitOfWorkBase context) : base(context)
		{  
		}

		protected override IQueryable<AdministrativeAdmonishment> DbSetView
		{
			get
			{  
				return
					DbSet
					.Include(x => x.OperationSpecialDocument.Select(y => y.SpecialDocument.SpecialDocumentBlock.Subtype))
					.Include(x => x.AdmonishmentObjectViolation.Select(z => z.Car))
					.Include(x => x.AdmonishmentObjectViolation.Select(z => z.ViolationType))
					.Include(x => x.AdmonishmentObjectViolation.Select(z => z.Equipment));
			}
		}

        public override AdministrativeAdmonishment GetById(long id)
        {

            // Single() throws unless exactly one operation has this Id. The special documents are
            // then loaded separately through OperationSpecialDocumentDAO on the same unit of work,
            // not through Include.
            AdministrativeAdmonishment administrativeAdmonishment = DbSet
                    .Include(x => x.AdmonishmentViolationStatus)
                    .Where(x => x.Id == id)
                    .Include(x => x.AdmonishmentObjectViolation.Select(z => z.Car))
                    .Include(x => x.AdmonishmentObjectViolation.Select(z => z.ViolationType))
                    .Include(x => x.AdmonishmentObjectViolation.Select(z => z.Equipment))
                    .Include(x => x.AdmonishmentObjectViolation.Select(z => z.TypeMachinery))
                    .Single();
            new OperationSpecialDocumentDAO(_unitOfWork).Load(id);
                    return administrativeAdmonishment;
                

        }

		public override void SaveWithoutPayment(AdministrativeAdmonishment operation, long inspector_Id, bool isEdit, out string errorMessage, long personNumber)
		{
            // The type id is read from SpecialDocumentType_Id when set and otherwise from the
            // SpecialDocumentType navigation, so a document with only the navigation set still
            // matches; the first match wins.
            OperationSpecialDocument admonishmentDocument = operation.OperationSpecialDocument
                .Where(x => (x.SpecialDocumentType_Id.HasValue ? x.SpecialDocumentType_Id : x.SpecialDocumentType.Id) == PlatformSpecialDocumentTypeConsts.AdministrativeAdmonishment)
                .FirstOrDefault();

            if (admonishmentDocument != null)
            {
                operation.AdmonishmentSerie = admonishmentDocument.SpecialDocument.SpecialDocumentBlock.Serie;
                operation.AdmonishmentNumber = admonishmentDocument.SpecialDocument.Number;

            }
            else
            {
                operation.AdmonishmentSerie = null;
                operation.AdmonishmentNumber = null;
            }
            // Runs after the series and number are set, so the base save writes them together with
            // the rest of the operation.
            base.SaveWithoutPayment(operation, inspector_Id, isEdit, out errorMessage, personNumber);

		}
	}

    
}

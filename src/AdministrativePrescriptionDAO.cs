/*
 * Reads and saves administrative prescription records through Entity Framework, building on a
 * generic operation DAO and sharing its unit of work with the other DAOs it creates. List and
 * lookup queries start from DbSetView, which eager-loads a fixed set of related entities, while
 * GetById and GetByIdForUpdateRevisionViolation load a wider graph that adds linked violations,
 * decisions, machinery types and the official person. Saving copies the series and number of the
 * attached prescription document onto the record before the base save runs. The link methods
 * attach or detach a violation and an official person and report failures as message strings.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.NSI;
using IS.DaldeNia.DAL.Operation;
using IS.DaldeNia.Platform.Common;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Consts;
using IS.DaldeNia.Platform.DAL.Common;
using System;
using System.Data.Entity;
using IS.DaldeNia.Core.Data.Consts;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class AdministrativePrescriptionDAO : AbstractOperationDAO<AdministrativePrescription>
    {
        public AdministrativePrescriptionDAO(UnitOfWorkBase context) : base(context)
        {
        }

        /// <summary>
        /// Shared eager-load set for the list and lookup queries; GetById and
        /// GetByIdForUpdateRevisionViolation build their own Include chains, so a change here does
        /// not reach them.
        /// </summary>
        protected override IQueryable<AdministrativePrescription> DbSetView => DbSet.Include(x => x.ArticleViolations)
            .Include(x => x.ArticleViolations.TypePerson)
            .Include(x => x.Inspector)
            .Include(x => x.OperationSpecialDocument)
            .Include(x => x.OperationType)
            .Include(x => x.PrescriptionObjectViolation.Select(y => y.ViolationType))
            .Include(x => x.TypePerson);

        public IList AdministrativePrescriptionByPersonId(long person_Id)
        {
            // Returns a non-generic IList, so callers must cast the items back to
            // AdministrativePrescription.
            return DbSetView.Where(x => x.Person_Id == person_Id).ToList();
        }

        public override AdministrativePrescription GetById(long id)
        {
            // Single throws when no row matches the id, unlike GetByIdProperties, which returns
            // null.
            AdministrativePrescription prescription = DbSet
                .Include(x => x.ArticleViolations)
                .Include(x => x.ArticleViolations.TypePerson)
                .Include(x => x.Inspector)
                .Include(x => x.OperationSpecialDocument)
                .Include(x => x.OperationType)
                .Include(x => x.PrescriptionObjectViolation.Select(p => p.ViolationType))
                .Include(x => x.PrescriptionObjectViolation.Select(p => p.TypeMachinery))
                .Include(x => x.AdministrativeViolation.Select(p => p.ArticleViolations))
                .Include(x => x.AdministrativeViolation.Select(p => p.AdministrationViolationDecision.PunishmentType))
                .Include(x => x.AdministrativeViolation.Select(p => p.TypePerson))
                .Include(x => x.OfficialPerson)
                .Include(x => x.TypePerson)
                .Single(x => x.Id == id);

            // Calls Load on three other DAOs with the prescription id, all on this DAO's unit of
            // work; their return values are not used here.
            new OperationSpecialDocumentDAO(_unitOfWork).Load(id);
            new PaidActionDAO(_unitOfWork).Load(id);
            new SubmittedDocumentDAO(_unitOfWork).Load(id);
            return prescription;
        }

        public AdministrativePrescription GetByIdProperties(long id)
        {
            // FirstOrDefault yields null for an unknown id, yet the three Load calls below still
            // run with that id.
            AdministrativePrescription prescription = DbSetView
                .FirstOrDefault(x => x.Id == id);

            new OperationSpecialDocumentDAO(_unitOfWork).Load(id);
            new PaidActionDAO(_unitOfWork).Load(id);
            new SubmittedDocumentDAO(_unitOfWork).Load(id);
            return prescription;
        }

        public override void SaveWithoutPayment(AdministrativePrescription operation, 
            long inspector_Id, bool isEdit, out string errorMessage, long personNumber)
        {

            // Uses the foreign key when it is set and otherwise falls back to the navigation's Id.
            // Only the first prescription-type document is used if several are attached.
            var prescriptionDocument = operation.OperationSpecialDocument.Where(
                x => (x.SpecialDocumentType_Id ?? x.SpecialDocumentType.Id) == 
                     PlatformSpecialDocumentTypeConsts.Prescription)
                    .FirstOrDefault();

            if (prescriptionDocument != null)
            {
                operation.PrescriptionSerie = prescriptionDocument.SpecialDocument.SpecialDocumentBlock.Serie;
                operation.PrescriptionNumber = prescriptionDocument.SpecialDocument.Number;
            }
            else
            {
                // Clearing both fields means a record edited to drop its prescription document no
                // longer keeps the old series and number.
                operation.PrescriptionSerie = null;
                operation.PrescriptionNumber = null;
            }

            // Runs after the fields are set, so the base save persists the copied series and
            // number.
            base.SaveWithoutPayment(operation, inspector_Id, isEdit, out errorMessage, personNumber);
        }

        public List<AdministrativePrescription> GetByWorkOnline(long workOnlineId) => DbSetView.Where(x => x.WorkOnLine_Id == workOnlineId).ToList();

        /// <summary>
        /// SingleOrDefault returns null when nothing matches and throws when two prescriptions
        /// share the same revision violation.
        /// </summary>
        public AdministrativePrescription GetByRevisionViolation(long revisionViolationId) => DbSetView.Where(x => x.RevisionViolation_Id == revisionViolationId).SingleOrDefault();

        public AdministrativePrescription GetByIdForUpdateRevisionViolation(long id)
        {
            // Loads the same graph as GetById but skips the extra DAO Load calls.
            return DbSet
                .Include(x => x.ArticleViolations)
                .Include(x => x.ArticleViolations.TypePerson)
                .Include(x => x.Inspector)
                .Include(x => x.OperationSpecialDocument)
                .Include(x => x.OperationType)
                .Include(x => x.PrescriptionObjectViolation.Select(p => p.ViolationType))
                .Include(x => x.PrescriptionObjectViolation.Select(p => p.TypeMachinery))
                .Include(x => x.AdministrativeViolation.Select(p => p.ArticleViolations))
                .Include(x => x.AdministrativeViolation.Select(p => p.AdministrationViolationDecision.PunishmentType))
                .Include(x => x.AdministrativeViolation.Select(p => p.TypePerson))
                .Include(x => x.TypePerson)
                .Include(x => x.OfficialPerson)
                .Single(x => x.Id == id);
        }

        /// <summary>
        /// Returns null on success and otherwise the full exception message, so callers must check
        /// the string instead of catching.
        /// </summary>
        public string AddLinkToProtocol(long prescriptionId, long violationId, long? officialId = null)
        {
            try
            {
                AdministrativePrescription prescription =
                    DbSetView.Single(x => x.Id == prescriptionId);

                IS.DaldeNia.Core.Data.AdministrativeViolation violation =
                    new AdministrativeViolationDAO(_unitOfWork)
                    .GetById(violationId);

                // The prescription is reopened, and the violation is linked by setting its foreign
                // key to this prescription.
                prescription.IsDone = false;
                violation.AdministrativePrescription_Id = prescriptionId;
                if (officialId != null)
                {
                    // A supplied official replaces the current one, and the stored position text
                    // is cleared.
                    prescription.OfficialPerson_Id = officialId;
                    prescription.OfficialPersonPosition = null;
                }

                // One SaveChanges commits both the prescription and the violation, because the
                // violation DAO shares this unit of work.
                _unitOfWork.SaveChanges();
                return null;
            }
            catch (Exception e)
            {
                return ExceptionHelper.GetFullMessage(e);
            }
        }

        /// <summary>
        /// Clears the official person fields without saving here, then returns the result string of
        /// the violation DAO's unlink. A missing prescription makes Single throw, and that
        /// exception is not caught in this method.
        /// </summary>
        public string DeleteLinkToProtocolOfficial(long prescriptionId, IS.DaldeNia.Core.Data.AdministrativeViolation violation)
        {
            AdministrativePrescription prescription =
                    DbSetView.Single(x => x.Id == prescriptionId);

            prescription.OfficialPerson = null;
            prescription.OfficialPerson_Id = null;
            prescription.OfficialPersonPosition = null;

            return new AdministrativeViolationDAO(_unitOfWork).DeleteLinkToPrescription(violation);
        }
    }
}

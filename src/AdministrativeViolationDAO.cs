/*
 * Data access for administrative violation records, built on a generic operation DAO whose shared
 * unit of work every method reads and writes through. Lookups eager-load related decisions,
 * articles, protocols, inspectors and documents, either through the DbSetView property or through
 * their own Include chains. Saving fills protocol and resolution series and numbers from attached
 * special documents. Where the region setting enables it, saving also gives the record a yearly
 * sequence number, reading the current maximum in the same Serializable transaction as the save.
 * Deletion stages removal of linked photocopies before the base delete, and a separate unit of
 * work edits decision due dates and halves fines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.DAL.Operation;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Consts;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.DAL.Operation;
using SMEVServiceLicense;


namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class AdministrativeViolationDAO : AbstractOperationDAO<Core.Data.AdministrativeViolation>, IAdministrativeViolationDAO
    {
        public AdministrativeViolationDAO(UnitOfWorkBase context)
            : base(context)
        {
        }

        /// <summary>
        /// Base query for the list and lookup methods in this class (work-online, revision,
        /// prescription, presentment, count and id-list lookups). It eager-loads the decision with
        /// its articles, the inspector with the inspectorate, and the documents and operation type,
        /// so callers can read these without further queries.
        /// </summary>
        protected override IQueryable<Core.Data.AdministrativeViolation> DbSetView
        {
            get 
            {
                return DbSet.Include(x => x.AdministrationViolationDecision).
                             Include(x => x.AdministrationViolationDecision.ArticleViolations).
                             Include(x => x.ArticleViolations).
                             Include(x => x.ArticleViolations.TypePerson).
                             Include(x => x.ProtocolSolution).
                             Include(x => x.Inspector.Inspectorate).
                             Include(x => x.OperationSpecialDocument).
                             Include(x => x.OperationType);
            }
        }

        /// <summary>
        /// Uses its own Include chain rather than DbSetView: it loads the inspector without the
        /// inspectorate, and the decision without its articles. It returns an empty list when the
        /// person has no records.
        /// </summary>
        public  List<Core.Data.AdministrativeViolation> AdministrativeViolationViolationByPersonId(long person_Id)
        { 
            return DbSet.Include(x => x.AdministrationViolationDecision).
                        Include(x => x.ArticleViolations).
                        Include(x => x.ArticleViolations.TypePerson).
                        Include(x => x.ProtocolSolution).
                        Include(x => x.Inspector).
                        Include(x => x.OperationSpecialDocument).
                        Include(x => x.OperationType).
                        Where(x => x.Person_Id == person_Id).ToList();
        }

        /// <summary>
        /// Returns null when no record has the id, because it uses FirstOrDefault; the three Load
        /// calls still run in that case.
        /// </summary>
        public override Core.Data.AdministrativeViolation GetById(long id)
        {
            var entity = DbSet.Include(x => x.AdministrationViolationDecision).
                                Include(x => x.AdministrationViolationDecision.ArticleViolations).
                                Include(x => x.ArticleViolations).
                                Include(x => x.ArticleViolations.TypePerson).
                                Include(x => x.ProtocolSolution).
                                Include(x => x.Inspector.Inspectorate).
                                Include(x => x.OperationSpecialDocument).
                                Include(x => x.OperationType).
                                Include(x => x.TypePerson).
                                Include(x => x.Person).
                                Include(x => x.AdministrationViolationDecision.PunishmentType).
                                Include(x => x.AdministrationViolationDecision.PunishmentAbolitionReason).
                                Include(x => x.AdministrationViolationDecision.Inspector).
                                FirstOrDefault(x => x.Id == id);

            // These three calls run on the shared unit of work with the violation id, after the
            // main query has finished. Nothing they return is used, so any effect they have comes
            // through that shared context.
            new OperationSpecialDocumentDAO(_unitOfWork).Load(id);
            new PaidActionDAO(_unitOfWork).Load(id);
            new SubmittedDocumentDAO(_unitOfWork).Load(id);

            return entity;
        }

        /// <summary>
        /// Same loading as GetById, except it uses First, which throws InvalidOperationException
        /// when no record has the id. It loads the inspector without the inspectorate.
        /// </summary>
        public Core.Data.AdministrativeViolation GetByIdWithAllProperties(long id)
        {
            var entity = DbSet.Include(x => x.AdministrationViolationDecision).
                                Include(x => x.AdministrationViolationDecision.ArticleViolations).
                                Include(x => x.ArticleViolations).
                                Include(x => x.ArticleViolations.TypePerson).
                                Include(x => x.ProtocolSolution).
                                Include(x => x.Inspector).
                                Include(x => x.OperationSpecialDocument).
                                Include(x => x.OperationType).
                                Include(x => x.TypePerson).
                                Include(x => x.TypePerson).
                                Include(x => x.Person).
                                Include(x => x.AdministrationViolationDecision.PunishmentType).
                                Include(x => x.AdministrationViolationDecision.PunishmentAbolitionReason).
                                Include(x => x.AdministrationViolationDecision.Inspector).
                                First(x => x.Id == id);

            new OperationSpecialDocumentDAO(_unitOfWork).Load(id);
            new PaidActionDAO(_unitOfWork).Load(id);
            new SubmittedDocumentDAO(_unitOfWork).Load(id);

            return entity;
        }

        public bool IsDoubleDecision(long id)
        {
            // Every matching decision is loaded before counting. Zero or one decision gives false,
            // and two or more give true.
            if (_unitOfWork.DbSet<Core.Data.AdministrationViolationDecision>().Where(x => x.AdministrativeViolation.Id == id).ToList().Count() > 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Lists overdue, unpaid fines for a person. A record qualifies when its decision's
        /// MaxPerfomanceDate is before now and at least one paid action has no payments or has
        /// payments summing below its price. For example, a price of 1000 with payments of 300 and
        /// 400 sums to 700, so the record qualifies. Returns null when no record qualifies.
        /// </summary>
        public string CheckPersonViolations(long person_Id)
        {
            var result = DbSet
                .Include(x=>x.ArticleViolations)
                .Include(x=>x.AdministrationViolationDecision)
                .Where(x => x.Person_Id == person_Id && x.AdministrationViolationDecision != null && x.AdministrationViolationDecision.MaxPerfomanceDate < DateTime.Now &&
                    x.PaidAction.Any(y => !y.Payment.Any() || (y.Payment.Sum(z => z.Price) < y.Price)))
                .Select(x => new
                {
                    x.Id,
                    x.ProtocolSerie,
                    x.ProtocolNumber,
                    ArticleViolationsNumberProtocol = x.ArticleViolations.Number,
                    x.AdministrationViolationDecision.MaxPerfomanceDate,
                    x.AdministrationViolationDecision.FineSum
                })
                .AsEnumerable()
                .Select(x => new AdministrativeViolationView
                {
                    Id = x.Id,
                    ProtocolSerieNumber = string.Format("{0} {1}", x.ProtocolSerie, x.ProtocolNumber),
                    ArticleViolationsNumberProtocol = x.ArticleViolationsNumberProtocol,
                    MaxPerfomanceDate = x.MaxPerfomanceDate,
                    FineSum = x.FineSum
                })
                .ToList();

            // The message is a heading followed by one line per record, each with the protocol
            // series and number, the article number, the due date as dd.MM.yyyy, and the fine sum.
            if (result.Count > 0)
            {
                var message = "По лицу имеются неоплаченные штрафы:";
                foreach (var item in result)
                {
                    message += Environment.NewLine + string.Format(
                        "Протокол №{0}, статья {1}, срок оплаты {2:dd.MM.yyyy}, сумма штрафа {3} руб.", 
                        item.ProtocolSerieNumber,
                        item.ArticleViolationsNumberProtocol,
                        item.MaxPerfomanceDate,
                        item.FineSum
                        );
                }
                return message;
            }
            return null;         
        }

        public override void DeleteAndCommit(long id)
        {
            // Runs before the base delete, so it acts while the violation record still exists.
            DeleteGISGMPChargeReference(id);
            base.DeleteAndCommit(id);
        }

        public override void Delete(long id)
        {
            // Removals here and below are only staged on the shared unit of work; they persist
            // when that context is saved.
            foreach (var photo in _unitOfWork.DbSet<Photocopy>().Where(x => x.Object_Id == id && x.ObjectType == "Protocol").ToList())
            {
                _unitOfWork.DbSet<Photocopy>().Remove(photo);
            }
            // The decision is looked up through a separate unit of work, and only its Id is used
            // afterwards. Photocopies of four document types tied to the decision id are then
            // removed from the shared context.
            using (var UoW = new UnitOfWork(false))
            {
                var decision = UoW.DbSet<Core.Data.AdministrationViolationDecision>().Where(x => x.AdministrativeViolation.Id == id).FirstOrDefault();
                if (decision != null)
                {
                    foreach (var photo in _unitOfWork.DbSet<Photocopy>().Where(x => x.Object_Id == decision.Id && x.ObjectType == "Decision").ToList())
                    {
                        _unitOfWork.DbSet<Photocopy>().Remove(photo);
                    }
                    foreach (var photo in _unitOfWork.DbSet<Photocopy>().Where(x => x.Object_Id == decision.Id && x.ObjectType == "JudgesDecisionBanRegistration").ToList())
                    {
                        _unitOfWork.DbSet<Photocopy>().Remove(photo);
                    }
                    foreach (var photo in _unitOfWork.DbSet<Photocopy>().Where(x => x.Object_Id == decision.Id && x.ObjectType == "DecisionOfArestThings").ToList())
                    {
                        _unitOfWork.DbSet<Photocopy>().Remove(photo);
                    }
                    foreach (var photo in _unitOfWork.DbSet<Photocopy>().Where(x => x.Object_Id == decision.Id && x.ObjectType == "DecisionOfAbolitionBanRegistration").ToList())
                    {
                        _unitOfWork.DbSet<Photocopy>().Remove(photo);
                    }
                }
            }
            // The result is discarded. Single throws when no record has the id, which stops the
            // delete before base.Delete runs.
            DbSet.Include(x => x.AdministrationViolationDecision).Single(x => x.Id == id);
            
            base.Delete(id);
        }

        public List<Core.Data.AdministrativeViolation> GetByWorkOnline(long workOnlineId)
        {
            // Returns an empty list when nothing matches.
            return DbSetView.Where(x => x.WorkOnLine_Id == workOnlineId).ToList();
        }

        public Core.Data.AdministrativeViolation GetByRevisionViolation(long revisionViolationId)
        {
            // SingleOrDefault returns null when nothing matches and throws when more than one
            // record shares the revision violation id.
            return DbSetView.SingleOrDefault(x => x.RevisionViolation_Id == revisionViolationId);
        }

        public override void SaveWithoutPayment(Core.Data.AdministrativeViolation operation, long inspector_Id, bool isEdit, out string errorMessage, long personNumber = 0)
        {
            // When the foreign key is not yet set, the type id is taken from the navigation
            // property, as for a document attached but not yet saved. Either a physical or a
            // juridical protocol document supplies the series and number, and the first match
            // wins.
            var specialDoc = operation.OperationSpecialDocument.Where(x => (x.SpecialDocumentType_Id ?? x.SpecialDocumentType.Id) == PlatformSpecialDocumentTypeConsts.ProtocolPhysical
                || (x.SpecialDocumentType_Id ?? x.SpecialDocumentType.Id) == PlatformSpecialDocumentTypeConsts.ProtocolJuridical).FirstOrDefault();
            if (specialDoc != null)
            {
                operation.ProtocolSerie = specialDoc.SpecialDocument.SpecialDocumentBlock.Serie;
                operation.ProtocolNumber = specialDoc.SpecialDocument.Number;
            }
            else
            {
                // Without a protocol document, both fields are cleared rather than kept, so a
                // removed document also removes the number shown on the record.
                operation.ProtocolSerie = null;
                operation.ProtocolNumber = null;
            }

            if (operation.AdministrationViolationDecision != null)
            {
                // The resolution series and number follow the same rule as the protocol series and
                // number, and apply only when a decision exists.
                var specialDocDecision = operation.OperationSpecialDocument.Where(x => (x.SpecialDocumentType_Id ?? x.SpecialDocumentType.Id) == PlatformSpecialDocumentTypeConsts.Resolution).FirstOrDefault();
                if (specialDocDecision != null)
                {
                    operation.AdministrationViolationDecision.ResolutionSerie = specialDocDecision.SpecialDocument.SpecialDocumentBlock.Serie;
                    operation.AdministrationViolationDecision.ResolutionNumber = specialDocDecision.SpecialDocument.Number;
                }
                else
                {
                    operation.AdministrationViolationDecision.ResolutionSerie = null;
                    operation.AdministrationViolationDecision.ResolutionNumber = null;
                }
            }

            // OperationDate must be set; reading Value on a null date throws
            // InvalidOperationException before the transaction starts.
            var year = operation.OperationDate.Value.Year;
            // The read of the current maximum and the save run in one Serializable scope so the
            // number and the saved record commit together, and two saves in the same year cannot
            // both read the same maximum and commit it.
            using (var scope = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required, new System.Transactions.TransactionOptions { IsolationLevel = System.Transactions.IsolationLevel.Serializable }))
            {
                if (AdditionalFunctionsForRegion.GetIsUseAdmViolationNumber(Current.RegionCode))
                {
                    if (!isEdit)
                    {
                        // A new record must arrive without a number; one that already has a number
                        // throws instead of being renumbered.
                        if (operation.Number != null) throw new ApplicationException("Попытка заменить существующий номер протокола: " + operation.Number + "!");

                        operation.NumberInYear = getNextNumber(year);
                        // The sequence is padded to four digits and the year is reduced to two.
                        // For example, NumberInYear 7 in 2024 gives the sequence part "0007/24".
                        operation.Number = string.Format("ПР-{0:0000}/{1}", operation.NumberInYear, year % 100);
                    }

                    // The decision takes the protocol's sequence number with its own prefix, and
                    // only if its number is blank. An edited record that never received
                    // NumberInYear leaves the decision number blank.
                    if (operation.AdministrationViolationDecision != null && string.IsNullOrWhiteSpace(operation.AdministrationViolationDecision.Number))
                    {
                        if (operation.NumberInYear != null)
                        {
                            operation.AdministrationViolationDecision.Number = string.Format("ПО-{0:0000}/{1}", operation.NumberInYear, year % 100);
                        }
                    }
                }

                base.SaveWithoutPayment(operation, inspector_Id, isEdit, out errorMessage, personNumber);

                // If the base save throws, Complete is skipped and disposing the scope rolls back
                // the number together with the record.
                scope.Complete();
            }
        }
        /// <summary>
        /// A null inspectorate counts every record; otherwise only records whose inspector belongs
        /// to that inspectorate are counted.
        /// </summary>
        public long GetTotalCount(long? inspectorateId)
        {
            if (inspectorateId != null)
                return DbSetView.Include(x => x.Inspector).Where(x => x.Inspector.Inspectorate_Id == inspectorateId).Count();
            
            return DbSetView.Count();
        }

        #region PrescriptionProperties

        /// <summary>
        /// Нахождение административного правонарушения по предписанию и лицу для которого этот документ создан
        /// </summary>
        /// <param name="prescriptionId">ид предписания</param>
        /// <param name="personId">ид лица</param>
        /// <returns>адм. правонарушение</returns>
        public Core.Data.AdministrativeViolation GetByPrescription(long prescriptionId, long? personId, long? typePersonId)
        {
            // SingleOrDefault throws if more than one record matches all three keys.
            return DbSetView.SingleOrDefault(x => x.AdministrativePrescription_Id == prescriptionId && x.Person_Id == personId && x.TypePerson.Id == typePersonId);
        }

        /// <summary>
        /// Clears the prescription link and saves all pending changes in the shared unit of work,
        /// not only this one. Returns null on success, or the full exception message on failure; in
        /// that case the link stays cleared in memory.
        /// </summary>
        public string DeleteLinkToPrescription(IS.DaldeNia.Core.Data.AdministrativeViolation violation)
        {
            string result = null;
            try
            {
                violation.AdministrativePrescription_Id = null;
                this._unitOfWork.SaveChanges();
            }
            catch (Exception exception)
            {
                result = IS.DaldeNia.Platform.Common.ExceptionHelper.GetFullMessage(exception);
            }
            return result;
        }

        #endregion

        #region PresentmentProperties

        /// <summary>
        /// Нахождение адм. правонарушения по представлению и лицу для которого этот документ создан
        /// </summary>
        /// <param name="presentmentId">ид представления</param>
        /// <param name="personId">ид лица</param>
        /// <returns>административное правонарушение</returns>
        public Core.Data.AdministrativeViolation GetByPresentment(long presentmentId, long? personId, long typePersonId)
        {
            // The value 1 must match the type exactly. Any other value is ignored and replaced by
            // the set {4, 2, 3}, so for example 5 still matches records of types 2, 3 and 4.
            if (typePersonId == 1) //физ. лицо
            {
                return DbSetView.SingleOrDefault(x => x.Presentment_Id == presentmentId && x.Person_Id == personId && x.TypePerson.Id == typePersonId);
            }
            var typePersonsId = new List<long>() { 4, 2, 3 }; //юр., ИП, руководитель
            return DbSetView.SingleOrDefault(x => x.Presentment_Id == presentmentId && x.Person_Id == personId && typePersonsId.Any(y => y == x.TypePerson.Id));
            
        }

        /// <summary>
        /// Works like DeleteLinkToPrescription, but for the presentment link.
        /// </summary>
        public string DeleteLinkToPresentment(IS.DaldeNia.Core.Data.AdministrativeViolation violation)
        {
            string result = null;
            try
            {
                violation.Presentment_Id = null;
                this._unitOfWork.SaveChanges();
            }
            catch (Exception exception)
            {
                result = IS.DaldeNia.Platform.Common.ExceptionHelper.GetFullMessage(exception);
            }
            return result;
        }

        #endregion


        /// <summary>
        /// Runs in its own unit of work, separate from the shared one, and saves it before
        /// returning. Single throws unless exactly one decision refers to the violation.
        /// </summary>
        public void UpdatePerfomanceDate(long id, DateTime PerfomanceDate, bool isHalfFineSum)
        {
            var avail_payment_period = 2;
            using (var UoW = new UnitOfWork(false))
            {
                var adminViolationItem = UoW.DbSet<Core.Data.AdministrationViolationDecision>()
                    .Where(x => x.AdministrativeViolation.Id == id)
                    .Include(x => x.ArticleViolations)
                    .Include(x => x.AdministrativeViolation)
                    .Include(x => x.AdministrativeViolation.PaidAction)
                    .Include(x => x.PunishmentType)
                    .Single();
                adminViolationItem.PerfomanceDate = PerfomanceDate;
                // Halving happens at most once, guarded by IsHalfFineSum. The price changes only
                // when there is exactly one paid action; for example, 3000 becomes 1500. With zero
                // or several paid actions, the flag is still set but no price changes.
                if (isHalfFineSum && !adminViolationItem.IsHalfFineSum)
                {
                    if (adminViolationItem.AdministrativeViolation.PaidAction != null &&
                        adminViolationItem.AdministrativeViolation.PaidAction.Count == 1)
                    {
                        adminViolationItem.AdministrativeViolation.PaidAction.First().Price = adminViolationItem.AdministrativeViolation.PaidAction.First().Price / avail_payment_period;
                    }
                    adminViolationItem.IsHalfFineSum = true;
                }
                UoW.SaveChanges(); 
            }
        }

        /// <summary>
        /// Called inside the Serializable scope of SaveWithoutPayment. For example, if the year's
        /// maximum is 41, it returns 42.
        /// </summary>
        private int getNextNumber(int year)
        {
            try
            {
                // Every record dated in the year counts, up to the end of 31 December. In a year
                // with no records Max of the nullable column gives null, and numbering starts at 1.
                var max = DbSet
                    .Where(x => x.OperationDate >= new DateTime(year, 1, 1) && x.OperationDate <= new DateTime(year, 12, 31, 23, 59, 59, 997))
                    .Select(x => x.NumberInYear)
                    .Max();

                return (max ?? 0) + 1;
            }
            catch (Exception ex)
            {
                // Any query failure is rethrown as ApplicationException, with the original kept as
                // the inner exception.
                throw new ApplicationException("Ошибка при получении номера протокола!", ex);
            }
        }
        /// <summary>
        /// Returns null, not an empty list, when ids is null or empty. The Contains call becomes an
        /// IN list over the given ids.
        /// </summary>
        public List<Core.Data.AdministrativeViolation> GetByIds(List<long> ids)
        {
            List<Core.Data.AdministrativeViolation> entities = null;
            if (ids != null && ids.Count > 0)
            {
                entities = DbSetView.Where(x => ids.Contains(x.Id)).ToList();
            }
            return entities;
        }
    }
}

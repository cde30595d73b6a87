/*
 * Reads and writes Presentment records through the shared unit of work. DbSetView eager-loads
 * documents, violations, objects and type for lookups in the linking methods. GetById loads a
 * wider graph for one record and then calls OperationSpecialDocumentDAO on the same unit of work.
 * SaveWithoutPayment copies series and number from the attached presentment document before the
 * base save. DeleteAndCommit deactivates a presentment only if no protocol has been created from
 * it, for either its official person or its payer.
 */
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common;
using System;
using System.Linq;
using System.Data;
using System.Data.Entity;
using IS.DaldeNia.DAL.NSI;
using IS.DaldeNia.DAL.Operation;
using IS.DaldeNia.Platform.Common;
using Subtype = IS.DaldeNia.Platform.Core.Data.Subtype;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class PresentmentDAO : AbstractOperationDAO<Presentment>
    {
        public PresentmentDAO(UnitOfWorkBase context) : base(context) { }

        /// <summary>
        /// Base query for this DAO, with related documents and their subtypes, violations with
        /// person type, objects with car, equipment and violation type, and the presentment type.
        /// AddLinkToProtocol and DeleteLinkToProtocolOfficial look records up through it.
        /// </summary>
        protected override IQueryable<Presentment> DbSetView
        {
            get
            {
                return DbSet
                    .Include(x => x.OperationSpecialDocument.Select(y => y.SpecialDocument.SpecialDocumentBlock.Subtype))
                    .Include(x => x.AdministrativeViolation.Select(y => y.TypePerson))
                    .Include(x => x.PresentmentObjectViolation.Select(z => z.Car))
                    .Include(x => x.PresentmentObjectViolation.Select(z => z.Equipment))
                    .Include(x => x.PresentmentType)
                    .Include(x => x.PresentmentObjectViolation.Select(z => z.ViolationType));
            }
        }

        public object SpecialDocumentTypeConsts { get; private set; }


        /// <summary>
        /// Single throws when no presentment has this id, so callers get an exception rather than
        /// null. The include list differs from DbSetView: it adds person, official person,
        /// machinery type, decisions with punishment type and articles, and leaves out the special
        /// documents.
        /// </summary>
        public override Presentment GetById(long id)
        {
            var presentment = DbSet.Where(x => x.Id == id)
                .Include(x => x.Person)
                .Include(x => x.AdministrativeViolation.Select(z => z.TypePerson))
                .Include(x => x.AdministrativeViolation.Select(z => z.AdministrationViolationDecision.PunishmentType))
                .Include(x => x.AdministrativeViolation.Select(z => z.ArticleViolations))
                .Include(x => x.PresentmentObjectViolation.Select(z => z.Car))
                .Include(x => x.PresentmentObjectViolation.Select(z => z.Equipment))
                .Include(x => x.PresentmentObjectViolation.Select(z => z.TypeMachinery))
                .Include(x => x.PresentmentType)
                .Include(x => x.PresentmentObjectViolation.Select(z => z.ViolationType))
                .Include(x => x.OfficialPerson).Single();
            // Runs on the same unit of work after the presentment query; its return value is not
            // used.
            new OperationSpecialDocumentDAO(_unitOfWork).Load(id);
            return presentment;
        }

        /// <summary>
        /// Сохранение в БД представления без оплаты
        /// </summary>       
        public override void SaveWithoutPayment(Presentment operation, long inspector_Id, bool isEdit, out string errorMessage, long personNumber)
        {
            // A document's type comes from the nullable foreign key, or from the loaded navigation
            // when the key is unset. Only the first document of the presentment type is used.
            var serieAndNumber = operation.OperationSpecialDocument
                .Where(x => (x.SpecialDocumentType_Id ?? x.SpecialDocumentType.Id) ==
                                     Platform.Core.Data.Consts.PlatformSpecialDocumentTypeConsts.Presentment)
                .FirstOrDefault();
            if (serieAndNumber != null)
            {
                operation.PresentmentSerie = serieAndNumber.SpecialDocument.SpecialDocumentBlock.Serie;
                operation.PresentmentNumber = serieAndNumber.SpecialDocument.Number;
            }
            else
            {
                // Both fields are cleared when no such document is attached, so an edited
                // presentment does not keep an earlier series and number.
                operation.PresentmentSerie = null;
                operation.PresentmentNumber = null;
            }

            base.SaveWithoutPayment(operation, inspector_Id, isEdit, out errorMessage, personNumber);
        }

        #region Задание на доработку #51

        /// <summary>
        /// Присоединение нового протокола к текущему представлению
        /// </summary>
        /// <param name="presentmentId">Идентификатор представления</param>
        /// <param name="violationId">Идентификатор протокола</param>
        public string AddLinkToProtocol(long presentmentId, long violationId, long? officialId = null)
        {
            // Errors are reported through the return value: null on success, or the full exception
            // message on failure, with nothing rethrown.
            try
            {
                Presentment presentment = DbSetView.Single(x => x.Id == presentmentId);
                Core.Data.AdministrativeViolation violation = new AdministrativeViolationDAO(_unitOfWork).GetById(violationId);

                // Linking a protocol sets the presentment back to not done.
                presentment.IsDone = false;
                violation.Presentment_Id = presentmentId;

                // The official person is replaced only when an id is passed. The stored position
                // is then cleared along with it.
                if (officialId != null)
                {
                    presentment.OfficialPerson_Id = officialId;
                    presentment.OfficialPersonPosition = null;
                }

                // A single SaveChanges commits the presentment changes and the protocol's new
                // Presentment_Id together.
                _unitOfWork.SaveChanges();
                return null;
            }
            catch (Exception ex)
            {
                return ex.GetFullMessage();
            }

        }

        /// <summary>
        /// Удаляет должностное лицо (ненадлежащее лицо) из представления
        /// </summary>
        /// <param name="presentmentId">Идентификатор представления</param>
        /// <param name="violation">Протокол выбранный, как ненадлежащий</param>
        public string DeleteLinkToProtocolOfficial(long presentmentId, Core.Data.AdministrativeViolation violation)
        {
            // Clears both the navigation and the key, plus the position, but does not save here.
            // Whether these changes are written depends on DeleteLinkToPresentment or on a later
            // save of the same unit of work.
            Presentment presentment = DbSetView.Single(x => x.Id == presentmentId);

            presentment.OfficialPerson = null;
            presentment.OfficialPerson_Id = null;
            presentment.OfficialPersonPosition = null;

            return new AdministrativeViolationDAO(_unitOfWork).DeleteLinkToPresentment(violation);
        }

        #endregion

        /// <summary>
        /// Деактивация записи
        /// </summary>
        /// <param name="id">Идентификатор представления</param>
        public override void DeleteAndCommit(long id)
        {
            // The official person is checked first, with person type 1. Only when no protocol is
            // found is the payer checked. Example: a payer in person group 2 is searched with type
            // 2; any other group, say 5, uses type 3. Person_Id and PersonGroup_Id are read with
            // .Value, so a null in either throws before the search.
            var operation = new PresentmentDAO(_unitOfWork).GetById(id);
            // Проверяем, что представление можно удалить
            // (в нем не должно быть протоколов, по которым созданы протоколы об АП)
            var administrativeViolationDAO = new AdministrativeViolationDAO(_unitOfWork);
            Core.Data.AdministrativeViolation administrativeViolation = null;
            // Поиск по должностному лицу
            administrativeViolation = administrativeViolationDAO.GetByPresentment(id, operation.OfficialPerson_Id, 1L);
            // Поиск по плательщику
            if (administrativeViolation == null)
            {
                var personViewDAO = new PersonViewDAO(_unitOfWork);
                var payerTypePersonId = personViewDAO.GetById(operation.Person_Id.Value).PersonGroup_Id.Value == 2L ? 2L : 3L;
                administrativeViolation = administrativeViolationDAO.GetByPresentment(id, operation.Person_Id, payerTypePersonId);
            }
            // Если для данного плательщика протоколы не созданы по представлению, то представление удаляется
            if (administrativeViolation == null)
            {
                base.DeleteAndCommit(id);

                
            }
            else
            {
                // Deletion is refused with a plain Exception when a protocol exists, so nothing is
                // deactivated.
                throw new Exception("Невозможно удалить представление, по которому созданы протоколы об административном правонарушении");
            }
        }
    }
}

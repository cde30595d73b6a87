/*
 * Reads administrative violations for the web register and for single-record screens.
 * GetRegisterDataWithPaging builds raw SQL over the vwAdministrativeViolation view, while the
 * other methods query the Entity Framework DbSet with chosen related entities eager-loaded. The
 * register query is built in layers. First come base conditions, with each optional condition
 * appended only for a filter that was supplied, then the raw search fragment, then an outer
 * wrapper that adds an IsChecked column and appends customSearch. One positional argument list
 * feeds both a COUNT query and a paged query, so placeholders {0} to {13} must stay aligned with
 * both calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IS.DaldeNia.Core.Data;
using System.Data.Entity;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.Common;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Core.Data.Enums;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    using AdministrativeViolation = IS.DaldeNia.Core.Data.AdministrativeViolation;

    /// <summary>
    /// Adds web-specific reads on top of AdministrativeViolationDAO; the _unitOfWork and DbSet used
    /// below come from that base, which receives the unit of work in the constructor.
    /// </summary>
    public class AdministrativeViolationWebDAO : AdministrativeViolationDAO
    {
        public AdministrativeViolationWebDAO(UnitOfWorkBase context)
            : base(context)
        {

        }

        /// <summary>
        /// Получение списка зарегистрированных протоколов
        /// </summary>
        /// <param name="inspectorate">Инспекция</param>
        /// <param name="startDate">С какой даты</param>
        /// <param name="endDate">По какую дату</param>
        /// <param name="isOnlyExpired">Только просроченные</param>
        /// <param name="selectSentToFSSP">Только переданные в ФССП</param>
        /// <param name="protocolNumber">Номер протокола</param>
        /// <param name="protocolStartDate">Дата протокола с</param>
        /// <param name="protocolEndDate">Дата протокола по</param>
        /// <param name="decreeNumber">Номер постановления</param>
        /// <param name="decreeStartDate">Дата постановления с</param>
        /// <param name="decreeEndDate">Дата постановления по</param>
        /// <param name="article">Статья</param>
        /// <param name="punishmentType">Вид наказания</param>
        /// <param name="violator">ФИО нарушителя</param>
        /// <param name="owner">Владелец</param>
        /// <param name="limit">Кол-во записей</param>
        /// <param name="count">Кол-во всего записей</param>
        /// <param name="page">Номер страницы</param>
        /// <param name="sort">Параметры сортировки</param>
        /// <param name="search">Параметры фильтрации</param>
        /// <param name="onlyWithDecision">Только с решением</param>
        /// <param name="selectedItemsId">Набор id отмеченных записей</param>
        /// <param name="customSearch">Дополнительные параметры фильтрации</param>
        /// <returns>Список нарушений</returns>
        public List<AdministrativeViolationView> GetRegisterDataWithPaging(IS.DaldeNia.Platform.Core.Data.Inspectorate inspectorate, DateTime? startDate, DateTime? endDate,
            bool isOnlyExpired, bool selectSentToFSSP, string protocolNumber, DateTime? protocolStartDate, DateTime? protocolEndDate, string decreeNumber,
            DateTime? decreeStartDate, DateTime? decreeEndDate, string article, string punishmentType, string violator, string owner, bool onlyWithDecision,
            int page, int limit, string sort, out int count, List<long> selectedItemsId, string search = "", string customSearch= "")
        {
            // The bounds are normalized before the SQL is built, because the HasValue checks
            // further down decide from these normalized values which date conditions get appended.
            startDate = DateHelper.StartOfDay(startDate);
            endDate = DateHelper.EndOfDay(endDate);
            protocolStartDate = DateHelper.StartOfDay(protocolStartDate);
            decreeStartDate = DateHelper.StartOfDay(decreeStartDate);
            //До 23:59 выбранного дня
            protocolEndDate = DateHelper.EndOfDay(protocolEndDate);
            decreeEndDate = DateHelper.EndOfDay(decreeEndDate);
            // Holds the optional expiry and FSSP fragment; it stays empty when both flags are
            // false, so FSSP status is then not filtered at all.
            string whereOnlyExpiredStatement = string.Empty;

            // Expired means MaxPerfomanceDate is at or before {3} (the current time), there is no
            // abolition and no performance, and FineSum still exceeds Paid. selectSentToFSSP then
            // chooses IsMovedToFSSP = 1 or 0, so the two flag states give disjoint sets.
            if (isOnlyExpired)
            {
                if (!selectSentToFSSP)
                {
                    whereOnlyExpiredStatement = "AND MaxPerfomanceDate<= {3} AND (AbolitionDate IS NULL AND PerfomanceDate IS NULL AND FineSum>Paid) AND IsMovedToFSSP = 0 ";
                }
                else
                {
                    whereOnlyExpiredStatement = "AND MaxPerfomanceDate<= {3} AND (AbolitionDate IS NULL AND PerfomanceDate IS NULL AND FineSum>Paid) AND IsMovedToFSSP = 1 ";
                }
            }
            else
            {
                // Without the expiry filter, selectSentToFSSP alone restricts rows to those moved
                // to FSSP, with no check on dates or payment.
                if(selectSentToFSSP)
                {
                    whereOnlyExpiredStatement = "AND IsMovedToFSSP = 1 ";
                }
            }
            
            //Full query
            string pattern = "SELECT" +
               " *" +
               " FROM vwAdministrativeViolation" +
                    " WHERE Inspectorate_Id = ISNULL({0}, Inspectorate_Id)"
                    + " AND OperationDate BETWEEN ISNULL({1}, OperationDate) AND ISNULL({2}, OperationDate) "
                    + whereOnlyExpiredStatement +
                    (!string.IsNullOrWhiteSpace(protocolNumber)
                        ? "AND ProtocolSerieNumber LIKE LTRIM(RTRIM('%' + {9} + '%'))"
                        : string.Empty)
                    + (!string.IsNullOrWhiteSpace(decreeNumber)
                        ? "AND ResolutionSerieNumber LIKE LTRIM(RTRIM('%' + {10} + '%'))"
                        : string.Empty)
                    + (protocolStartDate.HasValue
                        ? "AND ProtocolCreatingDateTime >= {4} "
                        : string.Empty)
                    + (protocolEndDate.HasValue
                        ? "AND ProtocolCreatingDateTime <= {5} "
                        : string.Empty)
                    + (decreeStartDate.HasValue
                        ? "AND ResolutionCreatingDateTime >= {6} "
                        : string.Empty)
                    + (decreeEndDate.HasValue
                        ? "AND ResolutionCreatingDateTime <= {7} "
                        : string.Empty)
                    + (!string.IsNullOrWhiteSpace(article)
                        ? "AND ArticleViolationsNumberProtocol LIKE LTRIM(RTRIM('%' + {11} + '%')) "
                        : string.Empty)
                    + (!string.IsNullOrWhiteSpace(punishmentType)
                        ? "AND PunishmentType = ISNULL({8}, PunishmentType) "
                        : string.Empty)
                    + (!string.IsNullOrWhiteSpace(violator)
                        ? "AND PersonName LIKE RTRIM(LTRIM('%' + {12} + '%')) "
                        : string.Empty)
                    + (!string.IsNullOrWhiteSpace(owner)
                        ? "AND OwnerName LIKE RTRIM(LTRIM('%' + {13} + '%')) "
                        : string.Empty)
                    + (onlyWithDecision
                        ? "AND ResolutionCreatingDateTime IS NOT NULL "
                        : string.Empty);

            // search continues the inner WHERE clause verbatim, so it needs its own leading
            // connective such as AND.
            if (!string.IsNullOrEmpty(search))
            {     
                    pattern = pattern + " " + search;
            }

            string selectedIdsStr;
            // IsChecked flags rows whose Id is in selectedItemsId; for ids 5 and 9 the SQL reads
            // Id IN (5,9), so those rows get 1 and all others 0. A null or empty list takes the
            // else branch, where every row gets 0 and no empty IN () is produced.
            if(selectedItemsId != null && selectedItemsId.Count > 0)
            {
                selectedIdsStr = string.Join(",", selectedItemsId);

                // customSearch is appended after WHERE 1 = 1 on the outer query, so it can filter
                // on IsChecked as well as any view column, and it also needs a leading AND.
                pattern = "SELECT * FROM" +
                           "(SELECT CAST(CASE WHEN Id IN (" + selectedIdsStr + ")" +
                               "THEN 1 ELSE 0 END AS BIT ) AS IsChecked , * " +
                               "FROM" +
                               "(" + pattern + ") t" +
                           ") t WHERE 1 = 1 " +
                          customSearch;
            }
            else
            {

                pattern = "SELECT * FROM" +
                            "(SELECT CAST(0 AS BIT) AS IsChecked , * " +
                                "FROM" +
                                "(" + pattern + ") t" +
                            ") t WHERE 1 = 1 " + 
                            customSearch;
            }
            
            

            // The count wraps the whole filtered query, including search and customSearch, but not
            // paging. Argument positions define the placeholders: {0} inspectorate id, {1} and {2}
            // operation dates, {3} now, {4} to {7} protocol and decree dates, {8} punishment type,
            // and {9} to {13} the text filters. A null inspectorate or one with Code 0 sends null,
            // so ISNULL({0}, Inspectorate_Id) matches every inspectorate.
            count = _unitOfWork.ExecuteQuery<int>("SELECT COUNT(*) FROM (" + pattern + ") t",
                        inspectorate != null && inspectorate.Code != 0 ? inspectorate.Id : (long?)null,
                        startDate,
                        endDate, 
                        DateTime.Now,
                        protocolStartDate,
                        protocolEndDate,
                        decreeStartDate,
                        decreeEndDate,
                        punishmentType,
                        protocolNumber,
                        decreeNumber,
                        article,
                        violator,
                        owner).First();

            // GetPaging wraps the same pattern with sorting and the page window, so the identical
            // argument list is passed again; a placeholder added to the SQL must be added to both
            // calls. DateTime.Now is read separately here, so the two queries can use slightly
            // different cut-off times.
            return _unitOfWork.ExecuteQuery<AdministrativeViolationView>(
                AdministrativeViolationViewDAO.GetPaging(pattern, page, limit, sort),
                inspectorate != null && inspectorate.Code != 0 ? inspectorate.Id : (long?)null,
                startDate,
                endDate,
                DateTime.Now,
                protocolStartDate,
                protocolEndDate,
                decreeStartDate,
                decreeEndDate,
                punishmentType,
                protocolNumber,
                decreeNumber,
                article,
                violator,
                owner).ToList();
        }

        /// <summary>
        ///     Получить административное нарушение по Id
        /// </summary>
        /// <param name="id">Id сущности <see cref="AdministrativeViolation"/></param>
        public override AdministrativeViolation GetById(long id)
        {
            // PaidActionDAO works on this same unit of work and runs before the base lookup; its
            // return value is discarded.
            new PaidActionDAO(_unitOfWork).Load(id); //загрузка представления об учтенных начислениях
            return base.GetById(id);
        }

        /// <summary>
        /// Получить нарушение по Id
        /// </summary>
        /// <param name="id">Id нарушения</param>
        /// <returns>нарушение</returns>
        public  AdministrativeViolation GetByIdForUpdateRevisionViolation(long id)
        {
            // Eager-loads the decision's articles, the violation's articles with their person
            // type, the inspector's inspectorate, protocol solution, special document, operation
            // type and person type. Returns null when no violation has this id.
            return DbSet
                .Include(x => x.AdministrationViolationDecision.ArticleViolations)
                .Include(x => x.ArticleViolations)
                .Include(x => x.ArticleViolations.TypePerson)
                .Include(x => x.ProtocolSolution)
                .Include(x => x.Inspector.Inspectorate)
                .Include(x => x.OperationSpecialDocument)
                .Include(x => x.OperationType)
                .Include(x => x.TypePerson)
                .FirstOrDefault(x => x.Id == id);
        }
        /// <summary>
        /// Получить нарушение по Id проведенной ревизии
        /// </summary>
        /// <param name="id">Id ревизии</param>
        /// <returns>Нарушения</returns>  
        public AdministrativeViolation GetByRevisionViolationId(long id)
        {
            // Matches on RevisionViolation_Id, not the primary key. If several violations share
            // that revision, FirstOrDefault returns one of them with no ordering applied, and it
            // returns null when there are none.
            return DbSet
                .Include(x => x.ArticleViolations)
                .Include(x => x.ArticleViolations.TypePerson)
                .Include(x => x.Inspector.Inspectorate)
                .FirstOrDefault(x => x.RevisionViolation_Id == id);
        }

        /// <summary>
        /// Метод для получения объекта Person по Id административного нарушения
        /// </summary>
        /// <param name="id">Id административного нарушения</param>
        /// <returns>Объект Person</returns>   
        public IS.DaldeNia.Platform.Core.Data.Person GetPersonById(long id)
        {
            // For an unknown id FirstOrDefault yields null, so reading .Person throws
            // NullReferenceException; the id must exist.
            return DbSet.Include(y => y.Person).FirstOrDefault(x => x.Id == id).Person;
        }


        public List<AdministrativeViolation> GetByWorkOnlineShortIncludes(long workOnlineId)
        {
            // Returns every violation of the given work-online record, or an empty list when there
            // are none. The TypePerson include path also loads ArticleViolations itself, alongside
            // the inspector and the special document.
            return DbSet
                .Where(x => x.WorkOnLine_Id == workOnlineId)
                .Include(x => x.ArticleViolations.TypePerson)
                .Include(x => x.Inspector)
                .Include(x => x.OperationSpecialDocument)
                .ToList();
        }
    }
}

/*
 * Builds raw SQL over vwAdministrativeViolation for a register screen and runs it through
 * _unitOfWork.ExecuteQuery. The first two public methods build the same WHERE clause from optional
 * inspectorate, date, number, text and status criteria, and the third filters by PersonNumber.
 * Each query is then wrapped in an outer select that adds an IsChecked bit column marking Ids from
 * a caller-supplied list, and customSearch is appended after WHERE 1 = 1 so it can filter on that
 * column. Values go in as positional placeholders matched by index to an object array, while
 * search, customSearch and the Id list are spliced into the SQL text itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.Common;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    /// <summary>
    /// Adds queries to AdministrativeViolationViewDAO and hands the constructor's context straight
    /// to the base class.
    /// </summary>
    public class AdministrativeViolationViewWebDAO : AdministrativeViolationViewDAO
    {
        public AdministrativeViolationViewWebDAO(UnitOfWorkBase context)
            : base(context)
        {
        }

        /// <summary>
        /// Returns the Ids of every matching row, not one page, so a caller can select all matches
        /// at once. It builds the same WHERE clause as GetRegisterDataWithPaging, plus the
        /// typeSelect option that the paging method does not take.
        /// </summary>
        public List<long> GetSelectItemsId(Inspectorate inspectorate, DateTime? startDate, DateTime? endDate, bool isOnlyExpired, bool selectSentToFSSP,
                                   string protocolNumber, DateTime? protocolStartDate, DateTime? protocolEndDate, string decreeNumber,
                                   DateTime? decreeStartDate, DateTime? decreeEndDate,
                                   string article, string punishmentType,
                                   string violator, string owner, bool onlyWithDecision, List<long> selectedItemsId, string search, string customSearch, string typeSelect)

        {
            // The bounds are normalized before the HasValue checks below, so those checks and the
            // bound parameters see the same values.
            startDate = startDate.StartOfDay();
            endDate = endDate.EndOfDay();
            protocolStartDate = protocolStartDate.StartOfDay();
            decreeStartDate = decreeStartDate.StartOfDay();
            protocolEndDate = protocolEndDate.EndOfDay();
            decreeEndDate = decreeEndDate.EndOfDay();
            // With isOnlyExpired, rows must be past MaxPerfomanceDate as of {3}, with
            // AbolitionDate and PerfomanceDate both NULL and FineSum > Paid, and selectSentToFSSP
            // picks IsMovedToFSSP 1 instead of 0. Without isOnlyExpired, selectSentToFSSP alone
            // adds IsMovedToFSSP = 1, and with both flags false the clause stays empty.
            string onlyExpired = string.Empty;
            if (isOnlyExpired)
            {
                if (!selectSentToFSSP)
                {
                    onlyExpired = $@"AND MaxPerfomanceDate<= {{3}} AND (AbolitionDate IS NULL AND PerfomanceDate IS NULL AND FineSum>Paid) AND IsMovedToFSSP = 0 ";
                }
                else
                {
                    onlyExpired = $@"AND MaxPerfomanceDate<= {{3}} AND (AbolitionDate IS NULL AND PerfomanceDate IS NULL AND FineSum>Paid) AND IsMovedToFSSP = 1 ";
                }

            }
            else if (selectSentToFSSP)
            {
                onlyExpired = $@"AND IsMovedToFSSP = 1 ";
            }

            // {{0}} in the interpolated string yields the literal {0} that ExecuteQuery binds,
            // while the plain strings in the holes already carry {9} to {13}. Each optional clause
            // is added only when its input is nonblank or has a value, and the text filters match
            // substrings through % wildcards. A NULL {0} reduces the first test to Inspectorate_Id
            // = Inspectorate_Id, which keeps every row whose column is not NULL; null date bounds
            // act the same way on OperationDate.
            var sql = $@"SELECT * FROM vwAdministrativeViolation WHERE Inspectorate_Id = ISNULL({{0}}, Inspectorate_Id) AND OperationDate BETWEEN ISNULL({{1}}, OperationDate) AND ISNULL({{2}}, OperationDate) {onlyExpired}{ (!string.IsNullOrWhiteSpace(protocolNumber) ? "AND ProtocolSerieNumber LIKE LTRIM(RTRIM('%' + {9} + '%'))" : string.Empty)}{ (!string.IsNullOrWhiteSpace(decreeNumber) ? "AND ResolutionSerieNumber LIKE LTRIM(RTRIM('%' + {10} + '%'))" : string.Empty) }{ (protocolStartDate.HasValue ? "AND ProtocolCreatingDateTime >= {4} " : string.Empty) }{ (protocolEndDate.HasValue ? "AND ProtocolCreatingDateTime <= {5} " : string.Empty) }{ (decreeStartDate.HasValue ? "AND ResolutionCreatingDateTime >= {6} " : string.Empty) }{ (decreeEndDate.HasValue ? "AND ResolutionCreatingDateTime <= {7} " : string.Empty) }{ (!string.IsNullOrWhiteSpace(article) ? "AND ArticleViolationsNumberProtocol LIKE LTRIM(RTRIM('%' + {11} + '%')) " : string.Empty) }{ (!string.IsNullOrWhiteSpace(punishmentType) ? "AND PunishmentType = ISNULL({8}, PunishmentType) " : string.Empty) }{(!string.IsNullOrWhiteSpace(violator) ? "AND PersonName LIKE RTRIM(LTRIM('%' + {12} + '%')) " : string.Empty)}{(!string.IsNullOrWhiteSpace(owner) ? "AND OwnerName LIKE RTRIM(LTRIM('%' + {13} + '%')) " : string.Empty)}{(onlyWithDecision ? "AND ResolutionCreatingDateTime IS NOT NULL " : string.Empty)}"
            + (typeSelect == "selectOnlyNotPayed" ? $" AND NOT(PerfomanceDate IS NOT NULL OR ISNULL(FineSum, 0) <= ISNULL(Paid, 0))" : string.Empty);
            // search is raw SQL added after the last condition, so it has to begin with its own
            // connector, such as AND.
            if (!string.IsNullOrEmpty(search))
            {
                sql = string.Concat(sql, " ", search);
            }

            // For [5, 9] this becomes Id IN (5,9). A null or empty list uses a constant 0 instead,
            // which also avoids emitting an empty IN ().
            if (selectedItemsId != null && selectedItemsId.Count > 0)
            {
                var selectString = String.Join(",", selectedItemsId);
                // The middle select adds IsChecked so customSearch can filter on it, and the
                // outermost select narrows the result to the single Id column that
                // ExecuteQuery<long> reads.
                sql = $"SELECT Id FROM(SELECT * FROM(SELECT CAST(CASE WHEN Id IN ({selectString})THEN 1 ELSE 0 END AS BIT ) AS IsChecked , * FROM({sql}) t) t WHERE 1 = 1 {customSearch}) t";
            }
            else
            {
                sql = $"SELECT Id FROM(SELECT * FROM(SELECT CAST(0 AS BIT) AS IsChecked , * FROM({sql}) t) t WHERE 1 = 1 {customSearch}) t";
            }

            // The array order is the placeholder numbering: index 3 is DateTime.Now for the expiry
            // test and indexes 8 to 13 are the text filters, so reordering the array rebinds every
            // clause. An inspectorate that is null or has Code 0 binds NULL, which turns the
            // inspectorate filter off.
            return _unitOfWork.ExecuteQuery<long>(
                            sql,
                            new object[]
                            {
                        inspectorate==null||inspectorate.Code == 0 ? (long?)null : inspectorate.Id,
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
                        owner
                    }).ToList();
        }

        /// <summary>
        /// Returns one page of matching rows and, through count, the totals across all matches.
        /// page, limit and sort go to GetPaging, and this method has no typeSelect filter.
        /// </summary>
        public List<AdministrativeViolationView> GetRegisterDataWithPaging(Inspectorate inspectorate, DateTime? startDate, DateTime? endDate, bool isOnlyExpired, bool selectSentToFSSP,
                                string protocolNumber, DateTime? protocolStartDate, DateTime? protocolEndDate, string decreeNumber,
                                DateTime? decreeStartDate, DateTime? decreeEndDate,
                                string article, string punishmentType,
                                string violator, string owner, bool onlyWithDecision, int page, int limit, string sort, out ITotalCounter count, List<long> selectedItemsId, string search = "", string customSearch = "")

        {
            startDate = startDate.StartOfDay();
            endDate = endDate.EndOfDay();
            protocolStartDate = protocolStartDate.StartOfDay();
            decreeStartDate = decreeStartDate.StartOfDay();
            protocolEndDate = protocolEndDate.EndOfDay();
            decreeEndDate = decreeEndDate.EndOfDay();
            // Same expiry and sent-to-FSSP choice as in GetSelectItemsId; see the example there.
            string onlyExpired = string.Empty;
            if (isOnlyExpired)
            {
                if (!selectSentToFSSP)
                {
                    onlyExpired = $@"AND MaxPerfomanceDate<= {{3}} AND (AbolitionDate IS NULL AND PerfomanceDate IS NULL AND FineSum>Paid) AND IsMovedToFSSP = 0 ";
                }
                else
                {
                    onlyExpired = $@"AND MaxPerfomanceDate<= {{3}} AND (AbolitionDate IS NULL AND PerfomanceDate IS NULL AND FineSum>Paid) AND IsMovedToFSSP = 1 ";
                }

            }
            else if (selectSentToFSSP)
            {
                onlyExpired = $@"AND IsMovedToFSSP = 1 ";
            }

            var sql =
                $@"SELECT * FROM vwAdministrativeViolation WHERE Inspectorate_Id = ISNULL({{0}}, Inspectorate_Id) AND OperationDate BETWEEN ISNULL({{1}}, OperationDate) AND ISNULL({{2}}, OperationDate) {onlyExpired}{ (!string.IsNullOrWhiteSpace(protocolNumber) ? "AND ProtocolSerieNumber LIKE LTRIM(RTRIM('%' + {9} + '%'))" : string.Empty)}{ (!string.IsNullOrWhiteSpace(decreeNumber) ? "AND ResolutionSerieNumber LIKE LTRIM(RTRIM('%' + {10} + '%'))" : string.Empty)}{ (protocolStartDate.HasValue ? "AND ProtocolCreatingDateTime >= {4} " : string.Empty)}{ (protocolEndDate.HasValue ? "AND ProtocolCreatingDateTime <= {5} " : string.Empty)}{ (decreeStartDate.HasValue ? "AND ResolutionCreatingDateTime >= {6} " : string.Empty) }{ (decreeEndDate.HasValue ? "AND ResolutionCreatingDateTime <= {7} " : string.Empty) }{ (!string.IsNullOrWhiteSpace(article) ? "AND ArticleViolationsNumberProtocol LIKE LTRIM(RTRIM('%' + {11} + '%')) " : string.Empty) }{ (!string.IsNullOrWhiteSpace(punishmentType) ? "AND PunishmentType = ISNULL({8}, PunishmentType) " : string.Empty) }{(!string.IsNullOrWhiteSpace(violator) ? "AND PersonName LIKE RTRIM(LTRIM('%' + {12} + '%')) " : string.Empty)}{(!string.IsNullOrWhiteSpace(owner) ? "AND OwnerName LIKE RTRIM(LTRIM('%' + {13} + '%')) " : string.Empty)}{(onlyWithDecision ? "AND ResolutionCreatingDateTime IS NOT NULL " : string.Empty)}";
            if (!string.IsNullOrEmpty(search))
            {
                sql = string.Concat(sql, " ", search);
            }
            // Here the wrapper keeps every column, including IsChecked, because rows are returned
            // rather than Ids.
            if (selectedItemsId != null && selectedItemsId.Count > 0)
            {
                var selectString = String.Join(",", selectedItemsId);
                sql = $"SELECT * FROM(SELECT CAST(CASE WHEN Id IN ({selectString})THEN 1 ELSE 0 END AS BIT ) AS IsChecked , * FROM({sql}) t) t WHERE 1 = 1 {customSearch}";
            }
            else
            {
                sql = $"SELECT * FROM(SELECT CAST(0 AS BIT) AS IsChecked , * FROM({sql}) t) t WHERE 1 = 1 {customSearch}";
            }
            // The count wraps the unpaged SQL, so COUNT(*), SUM(FineSum) and SUM(Paid) cover every
            // match, not only the current page. First() always finds a row, because an aggregate
            // without GROUP BY returns exactly one row, with NULL sums when nothing matches.
            count = _unitOfWork.ExecuteQuery<AdministrativeViolationTotalCounter>($@"SELECT COUNT(*) as Count, SUM(FineSum) as FineSum, SUM(Paid) as Paid FROM ({sql}) t",
                               new object[]
                               {
                        inspectorate==null||inspectorate.Code == 0 ? (long?)null : inspectorate.Id,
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
                        owner
                               }).First();
            // The page query reuses the same filtered SQL and an identical parameter array, so
            // every placeholder binds exactly as in the count query.
            var query = _unitOfWork.ExecuteQuery<AdministrativeViolationView>(GetPaging(sql, page, limit, sort),
                new object[]
                {
                    inspectorate==null||inspectorate.Code == 0 ? (long?)null : inspectorate.Id,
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
                    owner
                });

            return query.ToList();
        }

        /// <summary>
        /// Returns the Ids of rows for one PersonNumber. It applies the same unpaid-only option,
        /// search text and IsChecked wrapper as GetSelectItemsId, but none of the register filters.
        /// </summary>
        public List<long> GetIdSelectItemForCurrentPerson(long personNumber,
                                                          List<long> selectedItemsId, string search, string customSearch, string typeSelect)
        {
            // NOT(...) keeps rows with no PerfomanceDate whose FineSum exceeds Paid, counting NULL
            // as 0. For example, FineSum 500 with Paid 200 is kept, while FineSum NULL with Paid
            // NULL gives 0 <= 0 and is dropped. Any other typeSelect value adds nothing.
            var sql = $"SELECT * FROM vwAdministrativeViolation WHERE PersonNumber = {{0}} " 
            + (typeSelect == "selectOnlyNotPayed" ? $" AND NOT(PerfomanceDate IS NOT NULL OR ISNULL(FineSum, 0) <= ISNULL(Paid, 0)) " : string.Empty);
            if (!string.IsNullOrEmpty(search))
            {
                // Added with no separator; the SQL above ends in a space in both branches, so
                // search can start directly with its connector.
                sql += search;
            }

            customSearch = !string.IsNullOrEmpty(customSearch) ? customSearch : string.Empty;

            if (selectedItemsId != null && selectedItemsId.Count > 0)
            {
                var selectString = String.Join(",", selectedItemsId);
                sql = $"SELECT Id FROM(SELECT * FROM(SELECT CAST(CASE WHEN Id IN ({selectString})THEN 1 ELSE 0 END AS BIT ) AS IsChecked , * FROM({sql}) t) t WHERE 1 = 1 {customSearch}) t";
            }
            else
            {
                sql = $"SELECT Id FROM(SELECT * FROM(SELECT CAST(0 AS BIT) AS IsChecked , * FROM({sql}) t) t WHERE 1 = 1 {customSearch}) t";
            }

            // Only personNumber is bound, at placeholder {0}; the Id list and customSearch are
            // already part of the text.
            return _unitOfWork.ExecuteQuery<long>(sql, new object[] { personNumber }).ToList();
        }
    }
}

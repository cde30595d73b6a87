/*
 * Reads administrative violation records from the vwAdministrativeViolation view and from several
 * SQL table functions, and returns typed view rows for lists, paging and reports. Queries go
 * through ExecuteQuery with {n} placeholders filled from the trailing arguments. Most use the
 * shared unit of work; the deprivation report opens its own. The main search path starts in Get,
 * which packs its arguments into a ParamsForQuery and hands it to
 * GetQueryAdministrativeViolationView, which builds the WHERE clause and the matching parameter
 * array together. GetWithPaging relies on the static GetPaging to wrap a filtered query in
 * row-number paging.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.Common;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Consts;
using IS.DaldeNia.Core.Data.Domain.AdministrativeViolation.Views;
using IS.DaldeNia.Platform.DAL.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class AdministrativeViolationViewDAO : AbstractRegisterDAO<AdministrativeViolationView>, IAdministrativeViolationViewDAO
    {
        public AdministrativeViolationViewDAO(UnitOfWorkBase context)
            : base(context)
        {
        }

        /// <summary>
        /// Name written to the select log by Get; when it is empty, Get skips logging.
        /// </summary>
        protected override string registerName
        {
            get { return LogReportConsts.RegisterAdmPractice; }
        }

        protected override string viewName
        {
            get { return "vwAdministrativeViolation"; }
        }

        /// <summary>
        /// Sort column appended by GetByPersonNumber and by the query that
        /// GetQueryAdministrativeViolationView builds.
        /// </summary>
        protected override string orderBy
        {
            get { return "OperationDate"; }
        }

        /// <summary>
        /// Rows of this view are deleted through an AdministrativeViolationDAO that shares this
        /// unit of work and performs the delete and the commit.
        /// </summary>
        public override void DeleteAndCommit(long id)
        {
            new AdministrativeViolationDAO(_unitOfWork).DeleteAndCommit(id);
        }

        public List<AdministrativeViolationView> GetByPersonNumber(long personNumber)
        {
            return _unitOfWork.ExecuteQuery<AdministrativeViolationView>("SELECT * FROM " + viewName + " WHERE PersonNumber = {0} ORDER BY " + orderBy, personNumber).ToList();
        }

        /// <summary>
        /// Overdue unpaid fines for one person: fine not covered by payments, deadline on or before
        /// today's date, and no performance date.
        /// </summary>
        public List<AdministrativeViolationView> GetUnpaidByPersonNumber(long personNumber)
        {
            return _unitOfWork.ExecuteQuery<AdministrativeViolationView>("SELECT * FROM " + viewName + " WHERE PersonNumber = {0} and FineSum > Paid " +
                                                                         "and MaxPerfomanceDate <= {1} and PerfomanceDate IS NULL", personNumber, DateTime.Today).ToList();
        }

        /// <summary>
        /// Year and Month are split out of the function's CurrentMonth column so each row maps onto
        /// AdministrativeViolationMonthView; a null inspectorate_Id is passed to the function as it
        /// is.
        /// </summary>
        public List<AdministrativeViolationMonthView> GetCountByMonth(DateTime beginDate, DateTime endDate, long? inspectorate_Id)
        {
            return _unitOfWork.ExecuteQuery<AdministrativeViolationMonthView>(@"SELECT YEAR(CurrentMonth) as Year, MONTH(CurrentMonth) as Month, ViolationsCount, PriceSum, PaidSum FROM
                fnAdministrativeViolationByMonth({0},{1},{2})", beginDate, endDate, inspectorate_Id).ToList();
        }

        /// <summary>
        /// Same shape as GetCountByMonth, but it reads the function's CurrentYear column.
        /// </summary>
        public List<AdministrativeViolationMonthView> GetCountByYear(DateTime beginDate, DateTime endDate, long? inspectorate_Id)
        {
            return _unitOfWork.ExecuteQuery<AdministrativeViolationMonthView>(@"SELECT YEAR(CurrentYear) as Year, MONTH(CurrentYear) as Month, ViolationsCount, PaidSum, PriceSum FROM
                fnAdministrativeViolationByYear({0},{1},{2})", beginDate, endDate, inspectorate_Id).ToList();
        }

        public List<AdministrativeViolationView> Get(Inspectorate inspectorate, DateTime? startDate, DateTime? endDate, bool isOnlyExpired, bool selectSentToFSSP, bool selectWithoutCharge, string numberProtocol = null,DateTime? startDateProtocol = null, DateTime? endDateProtocol = null, string numberResolution = null, DateTime? startDateResolution = null, DateTime? endDateResolution = null, string articleViolation = null, string punishmentType = null, string personName = null,
            string ownerName = null, bool onlyWithDecision = false, bool protocolResolutionSearch = true)
        {
            try
            {
                // Logging runs inside the try, so a logging failure is wrapped and rethrown like a
                // query failure.
                if (!string.IsNullOrEmpty(registerName))
                {
                    LogSelectDAO.WriteLog(registerName, string.Format("Инспекция: {0}, c {1:dd.MM.yyyy} по {2:dd.MM.yyyy}", inspectorate == null || inspectorate.Code == 0 ? "Все" : inspectorate.Id.ToString(), startDate, endDate));
                }
                object[] param;
                // A null inspectorate, or one whose Code is 0, gives a null Inspectorate_Id, and
                // then no inspectorate condition is added; the log line shows "Все" in the same
                // cases.
                var paramsForQuery = new ParamsForQuery
                {
                    Inspectorate_Id = inspectorate == null || inspectorate.Code == 0 ? null : (long?)inspectorate.Id,
                    StartDate = startDate,
                    EndDate = endDate,
                    IsOnlyExpired = isOnlyExpired,
                    SelectSentToFSSP = selectSentToFSSP,
                    SelectWithoutCharge = selectWithoutCharge,
                    NumberProtocol = numberProtocol,
                    StartDateProtocol = startDateProtocol,
                    EndDateProtocol = endDateProtocol,
                    NumberResolution = numberResolution,
                    StartDateResolution = startDateResolution,
                    EndDateResolution = endDateResolution,
                    ArticleViolation = articleViolation,
                    PunishmentType = punishmentType,
                    PersonName = personName,
                    OwnerName = ownerName,
                    OnlyWithDecision = onlyWithDecision,
                    ProtocolResolutionSearch = protocolResolutionSearch
                };

                return
                    _unitOfWork.ExecuteQuery<AdministrativeViolationView>(
                        GetQueryAdministrativeViolationView(paramsForQuery, out param), param).ToList();
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception.
                throw new Exception("Ошибка в методе Get; ", ex);
            } 
        }

        /// <summary>
        /// Builds the search SQL and its parameter array together. Each {n} placeholder must point
        /// at parameters[n], so every block that writes placeholders takes the next paramIndex
        /// values and adds its values in the same order. Moving a block, or adding a value without
        /// a placeholder, shifts every later index. Example: an inspectorate, a date range and
        /// ProtocolResolutionSearch give {0} for the inspectorate, then {1},{2}, {3},{4} and
        /// {5},{6} for the start and end on the three date columns.
        /// </summary>
        public string GetQueryAdministrativeViolationView(ParamsForQuery paramsForQuery, out object[] param)
        {
            var q = "SELECT * FROM " + viewName;
            var whereAnd = new List<string>();
            var parameters = new List<object>();

            // Bounds are widened to whole days in place, so the caller's ParamsForQuery holds the
            // changed values afterwards.
            if (paramsForQuery.StartDate.HasValue) paramsForQuery.StartDate = DateHelper.StartOfDay(paramsForQuery.StartDate);
            if (paramsForQuery.EndDate.HasValue) paramsForQuery.EndDate = DateHelper.EndOfDay(paramsForQuery.EndDate);

            if (paramsForQuery.StartDateProtocol.HasValue) paramsForQuery.StartDateProtocol = DateHelper.StartOfDay(paramsForQuery.StartDateProtocol);
            if (paramsForQuery.EndDateProtocol.HasValue) paramsForQuery.EndDateProtocol = DateHelper.EndOfDay(paramsForQuery.EndDateProtocol);

            if (paramsForQuery.StartDateResolution.HasValue) paramsForQuery.StartDateResolution = DateHelper.StartOfDay(paramsForQuery.StartDateResolution);
            if (paramsForQuery.EndDateResolution.HasValue) paramsForQuery.EndDateResolution = DateHelper.EndOfDay(paramsForQuery.EndDateResolution);

            var paramIndex = 0;
            if (paramsForQuery.Inspectorate_Id.HasValue)
            {
                parameters.Add(paramsForQuery.Inspectorate_Id);
                whereAnd.Add("Inspectorate_Id = {" + paramIndex++ + "}");

            }
            // Expired means the deadline falls by the end of today, with no abolition, no
            // performance and the fine not fully paid. IsMovedToFSSP must also equal the flag, 1
            // or 0. The two placeholder indices are taken in the same order as the two values
            // added below.
            if (paramsForQuery.IsOnlyExpired)
            {
                whereAnd.Add("MaxPerfomanceDate <= {" + paramIndex++ + "} AND AbolitionDate IS NULL AND PerfomanceDate IS NULL AND FineSum > Paid AND IsMovedToFSSP = {" + paramIndex++ + "}");
                parameters.Add(DateHelper.EndOfDay(DateTime.Now));
                parameters.Add(paramsForQuery.SelectSentToFSSP ? 1 : 0);
            }
            else
            {
                // Without the expired filter, the flag only narrows the results to moved rows;
                // false adds neither a condition nor a parameter.
                if (paramsForQuery.SelectSentToFSSP)
                {
                    whereAnd.Add("IsMovedToFSSP = 1");
                }
            }

            string s = null;
            // A row matches when its operation date, protocol date or, with
            // ProtocolResolutionSearch, resolution date falls in the range. ISNULL turns a missing
            // bound into the column itself, so StartDate alone gives OperationDate BETWEEN start
            // AND OperationDate, which means OperationDate >= start. The same start and end pair
            // is added once for each date column.
            if (paramsForQuery.StartDate.HasValue || paramsForQuery.EndDate.HasValue)
            {
                parameters.Add(paramsForQuery.StartDate);
                parameters.Add(paramsForQuery.EndDate);

                parameters.Add(paramsForQuery.StartDate);
                parameters.Add(paramsForQuery.EndDate);


                s = "(OperationDate BETWEEN ISNULL({" + paramIndex++ + "}, OperationDate) AND ISNULL({" + paramIndex++ + "}, OperationDate) OR " +
                    "ProtocolCreatingDateTime BETWEEN ISNULL({" + paramIndex++ + "}, ProtocolCreatingDateTime) AND ISNULL({" + paramIndex++ + "}, ProtocolCreatingDateTime)";

                // The group's opening parenthesis is closed in both branches. The third pair of
                // values is added only here, so the values stay aligned with their placeholders.
                if (paramsForQuery.ProtocolResolutionSearch)
                {
                    s += " OR ResolutionCreatingDateTime BETWEEN ISNULL({" + paramIndex++ + "}, ResolutionCreatingDateTime) AND ISNULL({" + paramIndex++ + "}, ResolutionCreatingDateTime))";
                    parameters.Add(paramsForQuery.StartDate);
                    parameters.Add(paramsForQuery.EndDate);
                }
                else
                {
                    s += ")";
                }
                whereAnd.Add(s);
            }
            // Protocol and resolution bounds each add their own condition, ANDed with the general
            // range above.
            if (paramsForQuery.StartDateProtocol.HasValue)
            {
                parameters.Add(paramsForQuery.StartDateProtocol);
                whereAnd.Add("ProtocolCreatingDateTime >= {" + paramIndex++ + "}");
            }
            if (paramsForQuery.EndDateProtocol.HasValue)
            {
                parameters.Add(paramsForQuery.EndDateProtocol);
                whereAnd.Add("ProtocolCreatingDateTime <= {" + paramIndex++ + "}");
            }
            if (paramsForQuery.StartDateResolution.HasValue)
            {
                parameters.Add(paramsForQuery.StartDateResolution);
                whereAnd.Add("ResolutionCreatingDateTime >= {" + paramIndex++ + "}");
            }
            if (paramsForQuery.EndDateResolution.HasValue)
            {
                parameters.Add(paramsForQuery.EndDateResolution);
                whereAnd.Add("ResolutionCreatingDateTime <= {" + paramIndex++ + "}");
            }

            // A condition with no parameter, so paramIndex does not move.
            if (paramsForQuery.SelectWithoutCharge)
            {
                whereAnd.Add("IsExistGISGMPCharge <> 1");
            }

            // Blank text filters are skipped. Filled ones are passed as parameters, and the '%' on
            // both sides makes each a substring match in SQL.
            if (!string.IsNullOrWhiteSpace(paramsForQuery.NumberProtocol))
            {
                parameters.Add(paramsForQuery.NumberProtocol);
                whereAnd.Add("ProtocolSerieNumber LIKE LTRIM(RTRIM('%'+{" + paramIndex++ + "}+'%'))");
            }

            if (!string.IsNullOrWhiteSpace(paramsForQuery.ArticleViolation))
            {
                parameters.Add(paramsForQuery.ArticleViolation);
                whereAnd.Add("ArticleViolationsNumberProtocol LIKE LTRIM(RTRIM('%'+{" + paramIndex++ + "}+'%'))");
            }

            if (!string.IsNullOrWhiteSpace(paramsForQuery.NumberResolution))
            {
                parameters.Add(paramsForQuery.NumberResolution);
                whereAnd.Add("ResolutionSerieNumber LIKE LTRIM(RTRIM('%'+{" + paramIndex++ + "}+'%'))");
            }

            if (!string.IsNullOrWhiteSpace(paramsForQuery.PersonName))
            {
                parameters.Add(paramsForQuery.PersonName);
                whereAnd.Add("PersonName LIKE LTRIM(RTRIM('%'+{" + paramIndex++ + "}+'%'))");
            }

            if (!string.IsNullOrWhiteSpace(paramsForQuery.OwnerName))
            {
                parameters.Add(paramsForQuery.OwnerName);
                whereAnd.Add("OwnerName LIKE LTRIM(RTRIM('%'+{" + paramIndex++ + "}+'%'))");
            }

            if (paramsForQuery.OnlyWithDecision)
            {
                whereAnd.Add("ResolutionCreatingDateTime IS NOT NULL");
            }

            if (!string.IsNullOrWhiteSpace(paramsForQuery.PunishmentType))
            {
                parameters.Add(paramsForQuery.PunishmentType);
                whereAnd.Add("PunishmentType = {" + paramIndex++ + "}");
            }

            // With no conditions, the query returns the whole view in OperationDate order.
            if (whereAnd.Count > 0) q += " WHERE ";

            param = parameters.ToArray();
            return q + string.Join(" AND ", whereAnd) + " ORDER BY " + orderBy;
        }

        /// <summary>
        /// Single needs exactly one Inspectorate with this Id. If that inspectorate's Code is 0,
        /// the function receives null, the same convention Get uses for "no inspectorate filter".
        /// </summary>
        public List<AdministrativeViolationNotPayReportView> GetAdministrativeViolationNotPayReportView(long? inspectorate_Id, DateTime date)
        {
            var inspectorateCode = _unitOfWork.DbSet<Inspectorate>().Single(x => x.Id == inspectorate_Id).Code;
            if (inspectorateCode == 0) inspectorate_Id = null;
            return _unitOfWork.ExecuteQuery<AdministrativeViolationNotPayReportView>("SELECT * FROM fnAdministrativeViolationNotPayReport({0},{1}) ORDER BY MaxPerfomanceDate", inspectorate_Id, date).ToList();
        }


        /// <summary>
        /// Wraps a query in ROW_NUMBER paging. Because sort is pasted straight into the SQL, it may
        /// contain only word characters, whitespace, commas, dots and square brackets; anything
        /// else throws ArgumentException. Id is added as a final sort key so rows with equal sort
        /// values keep a fixed order from page to page; with no sort, pages follow Id alone.
        /// </summary>
        public static string GetPaging(string s, int start, int limit, string sort)
        {
            if (!string.IsNullOrEmpty(sort) && !Regex.IsMatch(sort, @"^[\w\s,.\[\]]+$"))
                throw new ArgumentException("Недопустимое выражение сортировки", "sort");
            if (string.IsNullOrEmpty(sort))
                sort = "(SELECT NULL)";
            // Example: start 20 and limit 10 keep row numbers 21 to 30, so start is zero-based and
            // limit is the page size.
            return string.Format(
                "select * from (select row_number() over(order by " + sort + ", Id) as _pagenumber, t.* from ({0}) t) q where _pagenumber between {1} and {2} order by " + sort,
                s, start + 1, start + limit);
        }


        /// <summary>
        /// count is the total before paging, taken from the same query and values as the page.
        /// Values are passed as inspectorate, upper date bound, lower date bound to match {0}, {1},
        /// {2}. Each condition is skipped when its value is null.
        /// </summary>
        public List<AdministrativeViolationView> GetWithPaging(long? Inspectorate_Id, DateTime? dateFrom, DateTime? dateTo, int start, int limit, string sort, out int count)
        {
            dateFrom = DateHelper.StartOfDay(dateFrom);
            dateTo = DateHelper.EndOfDay(dateTo);

            string query =
    "SELECT * FROM vwAdministrativeViolation WHERE ({0} IS NULL OR Inspectorate_Id={0}) AND ({1} IS NULL OR OperationDate<={1}) AND ({2} IS NULL OR OperationDate>={2})";

            count = _unitOfWork.ExecuteQuery<int>(@"SELECT COUNT(*) FROM (" + query + ") t", Inspectorate_Id, dateTo, dateFrom).First();
            return _unitOfWork.ExecuteQuery<AdministrativeViolationView>(GetPaging(query, start, limit, sort), Inspectorate_Id, dateTo, dateFrom).ToList();
        }


        /// <summary>
        /// Runs on its own UnitOfWork(false), which is disposed on return, instead of the DAO's.
        /// Without an inspectorate, null is written into the SQL text and reportDate becomes {0}.
        /// </summary>
        public List<DeprivationReportView> GetDeprivationReport(long? inspectorate_Id, DateTime reportDate)
        {
            using (var unitOfWork = new UnitOfWork(false))
            {
                if (inspectorate_Id.HasValue)
                    return unitOfWork.ExecuteQuery<DeprivationReportView>("SELECT * FROM fnReportDeprivation({0},{1})", inspectorate_Id.Value, reportDate).ToList();
                return unitOfWork.ExecuteQuery<DeprivationReportView>("SELECT * FROM fnReportDeprivation(null,{0})", reportDate).ToList();
            }
        }

        /// <summary>
        /// The range is widened to whole days before fnPenaltyReport is called, and rows are
        /// ordered by PersonName.
        /// </summary>
        public List<PenaltyReportView> GetPenaltyReport(long? inspectorate_Id, DateTime? beginDate, DateTime? endDate)
        {
            beginDate = DateHelper.StartOfDay(beginDate);
            endDate = DateHelper.EndOfDay(endDate);
            return _unitOfWork.ExecuteQuery<PenaltyReportView>("SELECT * FROM fnPenaltyReport({0},{1},{2}) ORDER BY PersonName", inspectorate_Id, beginDate, endDate).ToList();
        }

        public AdministrativeViolationView GetByOperation(long operationId)
        {
            string q = "SELECT * FROM vwAdministrativeViolation WHERE operation_id = {0}";
            return _unitOfWork.ExecuteQuery<AdministrativeViolationView>(q, operationId).FirstOrDefault();
        }

        /// <summary>
        /// Arguments are passed as begin, end, inspectorate, so {2} is the inspectorate. {1}, the
        /// end of endDate's day, bounds both the operation date and the deadline.
        /// </summary>
        public List<AdministrativeViolationView> GetNotPaidAdmViolation(long inspectorate_Id, DateTime beginDate, DateTime endDate)
        {
            beginDate = DateHelper.StartOfDay(beginDate);
            endDate = DateHelper.EndOfDay(endDate);
            return _unitOfWork.ExecuteQuery<AdministrativeViolationView>(
                @"Select FineSum, ResolutionSerieNumber, PersonName, Operationdate, MaxPerfomanceDate from vwAdministrativeViolation where Inspectorate_Id={2} and operationdate between {0} and {1} and MaxPerfomanceDate <= {1} and  FineSum1 > Paid and PerfomanceDate is NULL and AbolitionDate is NULL",
                beginDate, endDate, inspectorate_Id).ToList();
        }

        public List<ReportControlViolationsView> ReportControlViolations(DateTime beginDate, DateTime endDate)
        {
            beginDate = DateHelper.StartOfDay(beginDate);
            endDate = DateHelper.EndOfDay(endDate);
            return _unitOfWork.ExecuteQuery<ReportControlViolationsView>("SELECT * from fnReportControlViolations ({0}, {1})", beginDate, endDate).ToList();
        }

        /// <summary>
        /// Selects unpaid, unperformed rows whose OperationDate falls in a later calendar month
        /// than a date some months back; the month count is the integer region option 300. AND
        /// binds tighter than OR, so the month test applies only within the same year. Only year
        /// and month are compared, so StartOfDay does not change the result. Example: option 3 in
        /// month 5 gives month 2 of that year, so rows from month 3 onward qualify.
        /// </summary>
        public List<AdministrativeViolationViewForGeps> GetNotPaidAdmViolationForGEPS()
        {
            var day = new RegionOptionDAO(_unitOfWork).GetIntOption(300);
            var now = DateTime.Now;
            // получение даты на (day) месяцев раньше
            var date = now.AddMonths(-day);
            return
                _unitOfWork.ExecuteQuery<AdministrativeViolationViewForGeps>("SELECT * FROM vwAdministrativeViolationForGeps WHERE (YEAR(OperationDate) > YEAR({0}) OR MONTH(OperationDate) > MONTH({0}) AND YEAR(OperationDate) = YEAR({0})) AND FineSum1 > Paid AND PerfomanceDate IS NULL", DateHelper.StartOfDay(date))
                    .ToList();
        }

        /// <summary>
        /// Uses the same month cut-off as GetNotPaidAdmViolationForGEPS, with the month count taken
        /// from region option 301, and selects rows whose payments cover FineSum1.
        /// </summary>
        public List<AdministrativeViolationViewForGeps> GetPaidAdmViolationForGEPS()
        {
            var day = new RegionOptionDAO(_unitOfWork).GetIntOption(301);
            var now = DateTime.Now;
            // получение даты на (day) месяцев раньше
            var date = now.AddMonths(-day);
            return
                _unitOfWork.ExecuteQuery<AdministrativeViolationViewForGeps>("SELECT * FROM vwAdministrativeViolationForGeps WHERE (YEAR(OperationDate) > YEAR({0}) OR MONTH(OperationDate) > MONTH({0}) AND YEAR(OperationDate) = YEAR({0})) AND FineSum1 <= Paid", DateHelper.StartOfDay(date))
                    .ToList();
        }

        /// <summary>
        /// ExecuteQuery gets no separate values here, so BuildQueryString must place the three
        /// values into the returned text.
        /// </summary>
        public List<PenaltyReportView> GetHalfSumAdmViolation(long? inspectorate_Id, DateTime beginDate, DateTime endDate)
        {
            return _unitOfWork.ExecuteQuery<PenaltyReportView>(GetHalfSumAdmViolationQuery(inspectorate_Id,beginDate,endDate)).ToList();
        }

        /// <summary>
        /// Protected, so derived classes can reuse the query text; the range is widened to whole
        /// days first.
        /// </summary>
        protected string GetHalfSumAdmViolationQuery(long? inspectorate_Id, DateTime beginDate, DateTime endDate)
        {
            beginDate = DateHelper.StartOfDay(beginDate);
            endDate = DateHelper.EndOfDay(endDate);
            return
                _unitOfWork.BuildQueryString("SELECT * FROM fnPenaltyHalfSumReport({0},{1},{2}) ORDER BY PersonName", inspectorate_Id, beginDate, endDate);
        }
    }

    /// <summary>
    /// Search criteria carried from Get to GetQueryAdministrativeViolationView. Null dates, blank
    /// strings and false flags add no condition, except where IsOnlyExpired uses SelectSentToFSSP.
    /// </summary>
    public class ParamsForQuery
    {
        /// <summary>
        /// Null means every inspectorate.
        /// </summary>
        public Int64? Inspectorate_Id;
        public DateTime? StartDate;
        public DateTime? EndDate;
        /// <summary>
        /// When set, SelectSentToFSSP picks between moved and not-moved rows instead of only
        /// narrowing to moved ones.
        /// </summary>
        public bool IsOnlyExpired;
        public bool SelectSentToFSSP;
        public bool SelectWithoutCharge;
        public string NumberProtocol;
        public DateTime? StartDateProtocol;
        public DateTime? EndDateProtocol;
        public string NumberResolution;
        public DateTime? StartDateResolution;
        public DateTime? EndDateResolution;
        public string ArticleViolation;
        public string PunishmentType;
        public string PersonName;
        public string OwnerName;
        public bool OnlyWithDecision;
        /// <summary>
        /// Adds the resolution date to the group of date columns that StartDate and EndDate are
        /// matched against.
        /// </summary>
        public bool ProtocolResolutionSearch;
    }
}

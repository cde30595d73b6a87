/*
 * Reads a register from a database view with raw SQL instead of LINQ. Subclasses supply viewName
 * and may override registerName, orderBy and dateType to shape the queries. GetWithPaging first
 * logs the selection and then widens the period to whole days. It then runs a count and a page
 * query over the same filtered SQL, with the inspectorate and the two date bounds bound as
 * parameters {0} to {2}.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using IS.DaldeNia.Platform.Common;

namespace IS.DaldeNia.Platform.DAL.Common
{
    /// <summary>
    /// Реестр, читаемый из представления БД (viewName). Выборка пишется в журнал registerName.
    /// </summary>
    public abstract class AbstractRegisterDAO<T> : AbstractDAO<T>, IAbstractGetIdDAO<T> where T : class
    {
        protected AbstractRegisterDAO(UnitOfWorkBase unitOfWork) : base(unitOfWork) { }

        /// <summary>
        /// Имя журнала выборок; пустое - выборка не журналируется
        /// </summary>
        protected virtual string registerName
        {
            get { return null; }
        }

        /// <summary>
        /// The name of the view placed after FROM in every query of this class.
        /// </summary>
        protected abstract string viewName { get; }

        /// <summary>
        /// Сортировка по умолчанию
        /// </summary>
        protected virtual string orderBy
        {
            get { return "Id"; }
        }

        /// <summary>
        /// Колонка даты для отбора по периоду
        /// </summary>
        protected virtual string dateType
        {
            get { return "OperationDate"; }
        }

        public override T GetById(long id)
        {
            // Returns null when the view has no row with this Id.
            return _unitOfWork.ExecuteQuery<T>("SELECT * FROM " + viewName + " WHERE Id = {0}", id).FirstOrDefault();
        }

        /// <summary>
        /// Страница реестра: инспекция (null - все), период по dateType, дополнительное условие
        /// search; отмеченные записи приходят с IsChecked. Недопустимая сортировка заменяется на
        /// orderBy.
        /// </summary>
        public List<T> GetWithPaging(long? Inspectorate_Id, DateTime? dateFrom, DateTime? dateTo, int start, int limit, string sort, string search, out int count, List<long> selectedItemsId)
        {
            // Widens the period to whole days, so a dateTo at midnight still admits rows from
            // later that day. Null bounds stay null.
            dateFrom = dateFrom.StartOfDay();
            dateTo = dateTo.EndOfDay();
            if (!string.IsNullOrEmpty(registerName))
            {
                // The entry is saved in its own unit of work before any query runs, so it stays
                // even if the query fails.
                LogSelectDAO.WriteLog(registerName, string.Format("Инспекция: {0}, c {1:dd.MM.yyyy} по {2:dd.MM.yyyy}", Inspectorate_Id.HasValue ? Inspectorate_Id.ToString() : "Все", dateFrom, dateTo));
            }
            // Passing null for a bound makes its IS NULL branch true, which switches that filter
            // off. {0} appears twice but binds one parameter.
            var sql = "SELECT * FROM " + viewName + " WHERE ({0} IS NULL OR Inspectorate_Id = {0}) AND ({1} IS NULL OR " + dateType + " >= {1}) AND ({2} IS NULL OR " + dateType + " <= {2}) " + search;
            // For ids 5 and 7 this gives CASE WHEN Id IN (5,7) THEN 1 ELSE 0 END. A null or empty
            // list gives the constant 0, since IN () is not valid SQL.
            var isChecked = selectedItemsId != null && selectedItemsId.Count > 0 ? "CASE WHEN Id IN (" + string.Join(",", selectedItemsId) + ") THEN 1 ELSE 0 END" : "0";
            sql = "SELECT CAST(" + isChecked + " AS BIT) AS IsChecked, * FROM (" + sql + ") t";
            // Accepts only word characters, spaces, commas, dots and brackets, such as "Name DESC,
            // Id". Any other value falls back to orderBy.
            if (string.IsNullOrEmpty(sort) || !Regex.IsMatch(sort, @"^[\w\s,.\[\]]+$")) sort = orderBy;

            count = _unitOfWork.ExecuteQuery<int>("SELECT COUNT(*) FROM (" + sql + ") t", Inspectorate_Id, dateFrom, dateTo).First();
            // Id is added as a tie-breaker so pages keep a fixed order. For example, start 20 with
            // limit 10 returns rows 21 to 30.
            return _unitOfWork.ExecuteQuery<T>(sql + " ORDER BY " + sort + ", Id OFFSET " + start + " ROWS FETCH NEXT " + limit + " ROWS ONLY", Inspectorate_Id, dateFrom, dateTo);
        }

        public List<T> GetWithPaging(long? Inspectorate_Id, DateTime? dateFrom, DateTime? dateTo, int start, int limit, string sort, string search, out ITotalCounter count)
        {
            int total;
            // Both shorter overloads pass no selected ids, so IsChecked is 0 on every row.
            var result = GetWithPaging(Inspectorate_Id, dateFrom, dateTo, start, limit, sort, search, out total, null);
            count = new TotalCounterBase { Count = total };
            return result;
        }

        public List<T> GetWithPaging(long? Inspectorate_Id, DateTime? dateFrom, DateTime? dateTo, int start, int limit, string sort, string search, out int count)
        {
            return GetWithPaging(Inspectorate_Id, dateFrom, dateTo, start, limit, sort, search, out count, null);
        }
    }
}

/*
 * Serves the prescription register from the vwAdministrativePrescription view, ordered by
 * OperationDate, and passes deletes to AdministrativePrescriptionDAO on the same unit of work.
 * GetWithPaging runs one filtered query twice: wrapped in COUNT(*) for the total, and wrapped by
 * GetPaging to return a single page of rows.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.Common;
using IS.DaldeNia.Platform.Core.Data.Consts;
using IS.DaldeNia.Platform.DAL.Common;

#endregion

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
	public class AdministrativePrescriptionViewDAO : AbstractRegisterDAO<AdministrativePrescriptionView>
	{
		/// <summary>
		/// Restricts sort text to word characters, brackets, dots, whitespace and commas before it
		/// is pasted into SQL; braces are excluded too, so sort cannot disturb the String.Format
		/// placeholders in GetPaging.
		/// </summary>
		private static readonly Regex SortPattern = new Regex(@"^[\w\[\]\.\s,]+$");

		public AdministrativePrescriptionViewDAO(UnitOfWorkBase context) : base(context)
		{
		}

		protected override string registerName
		{
			get { return LogReportConsts.RegisterPrescription; }
		}

		protected override string viewName
		{
			get { return "vwAdministrativePrescription"; }
		}

		protected override string orderBy
		{
			get { return "OperationDate"; }
		}

		public override void DeleteAndCommit(long id)
		{
			new AdministrativePrescriptionDAO(_unitOfWork).DeleteAndCommit(id);
		}

        public List<AdministrativePrescriptionView> GetByPersonNumber(long personNumber)
        {
            return _unitOfWork.ExecuteQuery<AdministrativePrescriptionView>("SELECT * FROM " + viewName + " WHERE PersonNumber = {0} ORDER BY " + orderBy,personNumber).ToList();
        }
		public static string GetPaging(string s, int start, int limit, string sort)
		{
			// With a null or rejected sort, row_number orders by (SELECT NULL), Id, so pages
			// follow Id. For example, start 20 and limit 10 give rows 21 to 30.
			if (sort == null || !SortPattern.IsMatch(sort))
				sort = "(SELECT NULL)";
            return String.Format("select * from (select row_number() over(order by " + sort + ", Id) as _pagenumber, t.* from ({0}) t) q where _pagenumber between {1} and {2} order by " + sort, s, start + 1, start + limit);
		}

		public List<AdministrativePrescriptionView> GetWithPaging(
			long? Inspectorate_Id,
			DateTime? dateFrom, DateTime? dateTo,
			int start, int limit, string sort, out int count)
		{
            dateFrom = dateFrom.StartOfDay();
            dateTo = dateTo.EndOfDay();

			// Placeholder {0} is the inspectorate, {1} the upper date bound and {2} the lower, so
			// the arguments must be passed as Inspectorate_Id, dateTo, dateFrom; a null argument
			// disables its condition.
			const string query = @"SELECT * FROM vwAdministrativePrescription WHERE ({0} IS NULL OR Inspectorate_Id={0}) AND ({1} IS NULL OR OperationDate<={1}) AND ({2} IS NULL OR OperationDate>={2})";


			count = _unitOfWork.ExecuteQuery<int>(string.Format("SELECT COUNT(*) FROM ({0}) t", query),
				Inspectorate_Id, dateTo, dateFrom).First();
			return _unitOfWork.ExecuteQuery<AdministrativePrescriptionView>(GetPaging(query, start, limit, sort),
				Inspectorate_Id, dateTo, dateFrom)
				.ToList();
		}

	}
}

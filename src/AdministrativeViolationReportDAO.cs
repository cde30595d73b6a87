/*
 * Computes the cells of the КОАП-6 report from the database. Every figure comes from a call to
 * ReportKCH6Sub, which runs the table-valued function dbo.fnReportKCH6Sub with ten positional
 * arguments and returns its single row; that row's Count or Sum becomes a ReportKCH6View item.
 * ReportKCH6 places items at fixed row and column pairs of the full form. ReportKCH6Inspectorate
 * lays a shorter set along one caller-given row, moving one column right per item. Both methods
 * first run the date range through StartOfDay and EndOfDay, and results needed for both a count
 * and a sum are held in locals so one query feeds both.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Core.Data.Consts;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.DAL.Common;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{

    /// <summary>
    /// "Отчет по КоАП"
    /// </summary>
    public class AdministrativeViolationReportDAO : AbstractDAO
    {
        /// <summary>
        /// Codes passed to the SQL function as dateType after an int cast. Protocol (1) equals the
        /// default of ReportKCH6Sub's dateType parameter, so calls that omit the argument get it
        /// implicitly. Resolution (2) appears in every call that filters by ConsideredInIGTN or by
        /// SubmittedToCourt with a punishmentId, and Abolition (3) appears only in the
        /// abolition-reason calls. Only the numbers reach the function, so renumbering a member
        /// silently changes every cell that uses it.
        /// </summary>
        private enum DateType
        {
            /// <summary>
            /// Protocol
            /// </summary>
            Protocol = 1,
            /// <summary>
            /// Resolution
            /// </summary>
            Resolution = 2,
            /// <summary>
            /// Abolition
            /// </summary>
            Abolition = 3
        }

        /// <summary>
        /// Codes passed as articleType. Protocol (1) matches the parameter's default, so the first
        /// block of ReportKCH6 and the first 28 calls of ReportKCH6Inspectorate use it without
        /// naming it. Resolution (2) is always paired with DateType.Resolution in the calls that
        /// pass it. The abolition calls pass a literal 0 in this slot instead, which is not a
        /// member of this enum.
        /// </summary>
        private enum ClauseType
        {
            /// <summary>
            /// Protocol
            /// </summary>
            Protocol = 1,
            /// <summary>
            /// Resolution
            /// </summary>
            Resolution = 2,
        }

        /// <summary>
        /// The int value of each member is passed unchanged as punishmentType.
        /// </summary>
        private enum PunishmentType
        {
            /// <summary>
            /// Protocol
            /// </summary>
            Protocol = 1,
            /// <summary>
            /// Abolition
            /// </summary>
            Abolition = 2
        }

        /// <summary>
        /// Hands the unit of work to AbstractDAO and adds no state of its own; ReportKCH6Sub runs
        /// its query through _unitOfWork, a member this class does not declare and so takes from
        /// AbstractDAO.
        /// </summary>
        public AdministrativeViolationReportDAO(UnitOfWork unitOfWork) : base(unitOfWork) { }

        /// <summary>
        /// Строится отчет по форме КОАП-6.
        /// </summary>
        /// <param name="inspectorateId">Инспекция</param>
        /// <param name="beginDate">Начальная дата отчета</param>
        /// <param name="endDate">Конечная дата отчета</param>
        public List<ReportKCH6View> ReportKCH6(long? inspectorateId, DateTime? beginDate, DateTime? endDate)
        {
            // Both bounds are nullable and go through StartOfDay and EndOfDay before any query.
            // ReportKCH6Sub applies the same two helpers again to what it receives, so every cell
            // below is computed from helper-adjusted bounds.
            beginDate = Platform.Common.DateHelper.StartOfDay(beginDate);
            endDate = Platform.Common.DateHelper.EndOfDay(endDate);
            // Items are appended in the order of the calls below, which is not row order: for
            // example (12,8) is added after (61,2), and row 38 gets items from two separate
            // blocks. The list is returned as built, with no sorting or merging, so whatever
            // renders it has to place each item by its own row and column.
            var ret = new List<ReportKCH6View>();

            // This block passes only the five leading arguments, so the defaults apply:
            // punishmentId and protocolSolutionId null, dateType 1 and articleType 1 (the Protocol
            // codes), punishmentType 0. typePersonId picks the column: row 16 (ч.1 ст.14.43) takes
            // typePersonId 3, 1, 4 and 2 into columns 2, 3, 4 and 5. A row that leaves out a type,
            // such as row 11 here with only typePersonId 1 in column 3, simply gets no item in the
            // other columns.
            ret.Add(new ReportKCH6View(11, 3, ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "8.22").Count));
            // Row 12 takes only typePersonId 3. Which columns a row has is fixed by which calls
            // exist, not computed, so giving a row another column means adding a call with the
            // matching typePersonId.
            ret.Add(new ReportKCH6View(12, 2, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "8.23").Count));
            // Row 13 queries the same article twice, differing only in typePersonId; each call is
            // a separate database round trip, and nothing is shared between the two cells.
            ret.Add(new ReportKCH6View(13, 2, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "9.3").Count));
            ret.Add(new ReportKCH6View(13, 3, ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "9.3").Count));
            // The article text goes verbatim into the articleViolations argument. Spacing differs
            // between articles (this one has a space after "ст.", while ч.1 ст.14.43 below has
            // none), and every call for the same article repeats exactly the same text, so copy an
            // existing string rather than retyping it when adding a cell.
            ret.Add(new ReportKCH6View(14, 2, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.1 ст. 12.37").Count));
            ret.Add(new ReportKCH6View(15, 2, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.2 ст. 12.37").Count));
            // Row 15 is the first row to fill columns 4 and 5: typePersonId 4 goes to column 4 and
            // typePersonId 2 to column 5, the same placement every row of this block uses.
            ret.Add(new ReportKCH6View(15, 4, ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "ч.2 ст. 12.37").Count));
            ret.Add(new ReportKCH6View(15, 5, ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.2 ст. 12.37").Count));
            // Row 16 is the first row with all four columns 2 to 5; rows 17 and 18 repeat its
            // shape for parts 2 and 3 of 14.43, differing only in the article text.
            ret.Add(new ReportKCH6View(16, 2, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.1 ст.14.43").Count));
            ret.Add(new ReportKCH6View(16, 3, ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.1 ст.14.43").Count));
            ret.Add(new ReportKCH6View(16, 4, ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "ч.1 ст.14.43").Count));
            ret.Add(new ReportKCH6View(16, 5, ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.1 ст.14.43").Count));
            ret.Add(new ReportKCH6View(17, 2, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.2 ст.14.43").Count));
            ret.Add(new ReportKCH6View(17, 3, ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.2 ст.14.43").Count));
            ret.Add(new ReportKCH6View(17, 4, ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "ч.2 ст.14.43").Count));
            ret.Add(new ReportKCH6View(17, 5, ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.2 ст.14.43").Count));
            ret.Add(new ReportKCH6View(18, 2, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.3 ст.14.43").Count));
            ret.Add(new ReportKCH6View(18, 3, ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.3 ст.14.43").Count));
            ret.Add(new ReportKCH6View(18, 4, ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "ч.3 ст.14.43").Count));
            ret.Add(new ReportKCH6View(18, 5, ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.3 ст.14.43").Count));
            // Rows 19 to 21 (parts 1 to 3 of ч.1–3 ст.14.44) have no column 2 item, because no
            // call here passes typePersonId 3 for those articles.
            ret.Add(new ReportKCH6View(19, 3, ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.1 ст.14.44").Count));
            ret.Add(new ReportKCH6View(19, 4, ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "ч.1 ст.14.44").Count));
            ret.Add(new ReportKCH6View(19, 5, ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.1 ст.14.44").Count));
            ret.Add(new ReportKCH6View(20, 3, ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.2 ст.14.44").Count));
            ret.Add(new ReportKCH6View(20, 4, ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "ч.2 ст.14.44").Count));
            ret.Add(new ReportKCH6View(20, 5, ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.2 ст.14.44").Count));
            ret.Add(new ReportKCH6View(21, 3, ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.3 ст.14.44").Count));
            ret.Add(new ReportKCH6View(21, 4, ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "ч.3 ст.14.44").Count));
            ret.Add(new ReportKCH6View(21, 5, ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.3 ст.14.44").Count));
            ret.Add(new ReportKCH6View(22, 2, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "17.7").Count));
            ret.Add(new ReportKCH6View(22, 3, ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "17.7").Count));
            ret.Add(new ReportKCH6View(23, 2, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "17.9").Count));
            ret.Add(new ReportKCH6View(24, 2, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.1 ст.19.4").Count));
            ret.Add(new ReportKCH6View(24, 3, ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.1 ст.19.4").Count));
            // Rows 25 to 27 cover parts 1 to 3 of 19.4.1; part 1 gets all four columns, while
            // parts 2 and 3 get only columns 3 to 5.
            ret.Add(new ReportKCH6View(25, 2, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.1 ст.19.4.1").Count));
            ret.Add(new ReportKCH6View(25, 3, ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.1 ст.19.4.1").Count));
            ret.Add(new ReportKCH6View(25, 4, ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "ч.1 ст.19.4.1").Count));
            ret.Add(new ReportKCH6View(25, 5, ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.1 ст.19.4.1").Count));
            ret.Add(new ReportKCH6View(26, 3, ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.2 ст.19.4.1").Count));
            ret.Add(new ReportKCH6View(26, 4, ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "ч.2 ст.19.4.1").Count));
            ret.Add(new ReportKCH6View(26, 5, ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.2 ст.19.4.1").Count));
            ret.Add(new ReportKCH6View(27, 3, ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.3 ст.19.4.1").Count));
            ret.Add(new ReportKCH6View(27, 4, ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "ч.3 ст.19.4.1").Count));
            ret.Add(new ReportKCH6View(27, 5, ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.3 ст.19.4.1").Count));
            // Row 28 (ч.1 ст.19.5) fills all four columns, as does row 30 (19.7) below; row 29
            // (19.6) in between gets only column 3.
            ret.Add(new ReportKCH6View(28, 2, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.1 ст.19.5").Count));
            ret.Add(new ReportKCH6View(28, 3, ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.1 ст.19.5").Count));
            ret.Add(new ReportKCH6View(28, 4, ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "ч.1 ст.19.5").Count));
            ret.Add(new ReportKCH6View(28, 5, ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.1 ст.19.5").Count));
            ret.Add(new ReportKCH6View(29, 3, ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "19.6").Count));
            ret.Add(new ReportKCH6View(30, 2, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "19.7").Count));
            ret.Add(new ReportKCH6View(30, 3, ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "19.7").Count));
            ret.Add(new ReportKCH6View(30, 4, ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "19.7").Count));
            ret.Add(new ReportKCH6View(30, 5, ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "19.7").Count));
            // ч.1 ст. 19.22 keeps the spaced form, like the 12.37 articles, and the
            // ConsideredInIGTN cells further down reuse that exact text.
            ret.Add(new ReportKCH6View(31, 2, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.1 ст. 19.22").Count));
            ret.Add(new ReportKCH6View(31, 3, ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.1 ст. 19.22").Count));
            ret.Add(new ReportKCH6View(31, 4, ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "ч.1 ст. 19.22").Count));
            ret.Add(new ReportKCH6View(31, 5, ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.1 ст. 19.22").Count));
            // Here row 32 carries 19.26, row 33 carries 19.33 and row 34 carries ч.1 ст.20.25. The
            // court columns 8 to 11 below put 19.26 in row 31, 19.33 in row 32 and ч.1 ст.20.25 in
            // row 33, so a row number does not identify the same article on both sides of the
            // form.
            ret.Add(new ReportKCH6View(32, 2, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "19.26").Count));
            // Row 33 (19.33) has columns 3 to 5 but no typePersonId 3 cell.
            ret.Add(new ReportKCH6View(33, 3, ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "19.33").Count));
            ret.Add(new ReportKCH6View(33, 4, ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "19.33").Count));
            ret.Add(new ReportKCH6View(33, 5, ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "19.33").Count));
            ret.Add(new ReportKCH6View(34, 2, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.1 ст.20.25").Count));
            ret.Add(new ReportKCH6View(34, 3, ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.1 ст.20.25").Count));
            ret.Add(new ReportKCH6View(34, 4, ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "ч.1 ст.20.25").Count));
            ret.Add(new ReportKCH6View(34, 5, ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.1 ст.20.25").Count));

            // Row 38 is filled here in column 2 and again below in columns 8 to 11, so cells are
            // keyed by the (row, column) pair, not by row alone.
            ret.Add(new ReportKCH6View(38, 2, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "8.23", 1, ProtocolSolutionConsts.ConsideredInIGTN, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol).Count));
            // Compared with the left-hand cell for the same article and typePersonId, (13,2), this
            // call adds punishmentId 1 and the ConsideredInIGTN solution, and switches dateType,
            // articleType and punishmentType from 1, 1 and 0 to 2, 2 and 1.
            ret.Add(new ReportKCH6View(39, 2, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "9.3", 1, ProtocolSolutionConsts.ConsideredInIGTN, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol).Count));
            ret.Add(new ReportKCH6View(40, 2, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.1 ст. 19.22", 1, ProtocolSolutionConsts.ConsideredInIGTN, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol).Count));

            // Each result is kept so that its Count and its Sum fill two cells from a single
            // query. The Sum cell sits seven rows below the Count cell: for example, igtn42_3's
            // Count goes to (42,3) and its Sum to (49,3). The suffix in each variable name is its
            // Count cell.
            var igtn42_3 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "8.22", 3, ProtocolSolutionConsts.ConsideredInIGTN, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            // All twelve held calls pass punishmentId 3, where the three calls above pass 1. The
            // other filters (ConsideredInIGTN, Resolution date and article codes,
            // PunishmentType.Protocol) are the same throughout, and only typePersonId and the
            // article change from one local to the next.
            var igtn43_2 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "8.23", 3, ProtocolSolutionConsts.ConsideredInIGTN, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var igtn44_2 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "9.3", 3, ProtocolSolutionConsts.ConsideredInIGTN, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var igtn44_3 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "9.3", 3, ProtocolSolutionConsts.ConsideredInIGTN, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var igtn45_2 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.1 ст. 12.37", 3, ProtocolSolutionConsts.ConsideredInIGTN, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var igtn46_2 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.2 ст. 12.37", 3, ProtocolSolutionConsts.ConsideredInIGTN, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            // igtn46_4 and igtn46_5 use typePersonId 4 and 2, so their cells go to columns 4 and
            // 5, the same columns those types take in the first block.
            var igtn46_4 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "ч.2 ст. 12.37", 3, ProtocolSolutionConsts.ConsideredInIGTN, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var igtn46_5 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.2 ст. 12.37", 3, ProtocolSolutionConsts.ConsideredInIGTN, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            // The four ч.1 ст. 19.22 results fill row 47 across columns 2 to 5, the only held row
            // in this block with every typePersonId.
            var igtn47_2 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.1 ст. 19.22", 3, ProtocolSolutionConsts.ConsideredInIGTN, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var igtn47_3 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.1 ст. 19.22", 3, ProtocolSolutionConsts.ConsideredInIGTN, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var igtn47_4 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "ч.1 ст. 19.22", 3, ProtocolSolutionConsts.ConsideredInIGTN, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var igtn47_5 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.1 ст. 19.22", 3, ProtocolSolutionConsts.ConsideredInIGTN, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);

            // Count cells for the held results.
            ret.Add(new ReportKCH6View(42, 3, igtn42_3.Count));
            ret.Add(new ReportKCH6View(43, 2, igtn43_2.Count));
            ret.Add(new ReportKCH6View(44, 2, igtn44_2.Count));
            ret.Add(new ReportKCH6View(44, 3, igtn44_3.Count));
            ret.Add(new ReportKCH6View(45, 2, igtn45_2.Count));
            ret.Add(new ReportKCH6View(46, 2, igtn46_2.Count));
            ret.Add(new ReportKCH6View(46, 4, igtn46_4.Count));
            ret.Add(new ReportKCH6View(46, 5, igtn46_5.Count));
            ret.Add(new ReportKCH6View(47, 2, igtn47_2.Count));
            ret.Add(new ReportKCH6View(47, 3, igtn47_3.Count));
            ret.Add(new ReportKCH6View(47, 4, igtn47_4.Count));
            ret.Add(new ReportKCH6View(47, 5, igtn47_5.Count));

            // Nothing computes the offset between a Count row and its Sum row; each Sum row is
            // written out by hand, so moving a Count cell means editing its Sum cell too. For
            // example, igtn46_4 counts at (46,4) and sums at (53,4).
            ret.Add(new ReportKCH6View(49, 3, igtn42_3.Sum));
            ret.Add(new ReportKCH6View(50, 2, igtn43_2.Sum));
            ret.Add(new ReportKCH6View(51, 2, igtn44_2.Sum));
            ret.Add(new ReportKCH6View(51, 3, igtn44_3.Sum));
            ret.Add(new ReportKCH6View(52, 2, igtn45_2.Sum));
            // Row 53 holds the three Sums for ч.2 ст. 12.37 in columns 2, 4 and 5, mirroring the
            // Counts placed in row 46.
            ret.Add(new ReportKCH6View(53, 2, igtn46_2.Sum));
            ret.Add(new ReportKCH6View(53, 4, igtn46_4.Sum));
            ret.Add(new ReportKCH6View(53, 5, igtn46_5.Sum));
            ret.Add(new ReportKCH6View(54, 2, igtn47_2.Sum));
            ret.Add(new ReportKCH6View(54, 3, igtn47_3.Sum));
            ret.Add(new ReportKCH6View(54, 4, igtn47_4.Sum));
            ret.Add(new ReportKCH6View(54, 5, igtn47_5.Sum));

            // Uses DateType.Abolition with articleType 0, and puts the abolition
            // reason in the punishmentId slot. The four calls differ only in typePersonId, which
            // selects the column: 3→2, 1→3, 4→4, 2→5.
            ret.Add(new ReportKCH6View(59, 2, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "", PunishmentAbolitionReasonConsts.HigherAuthority, null, (int)DateType.Abolition, 0, (int)PunishmentType.Abolition).Count));
            // Column 3 for typePersonId 1. These abolition calls pass no protocolSolutionId and
            // only their Count is used; no Sum cell is filled from them.
            ret.Add(new ReportKCH6View(59, 3, ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "", PunishmentAbolitionReasonConsts.HigherAuthority, null, (int)DateType.Abolition, 0, (int)PunishmentType.Abolition).Count));
            ret.Add(new ReportKCH6View(59, 4, ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "", PunishmentAbolitionReasonConsts.HigherAuthority, null, (int)DateType.Abolition, 0, (int)PunishmentType.Abolition).Count));
            ret.Add(new ReportKCH6View(59, 5, ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "", PunishmentAbolitionReasonConsts.HigherAuthority, null, (int)DateType.Abolition, 0, (int)PunishmentType.Abolition).Count));

            // Passes the Protocol date and article types with no punishment filter, unlike the
            // neighbouring court cells, which pass the Resolution types and PunishmentType.Protocol.
            ret.Add(new ReportKCH6View(61, 2, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "9.3", null, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Protocol, (int)ClauseType.Protocol).Count));

            // From here the court columns 8 to 11 are filled with the SubmittedToCourt solution.
            // typePersonId maps to them in the same order as to columns 2 to 5: 3→8, 1→9, 4→10,
            // 2→11. Rows 12 and 13 use punishmentId 1 and are counted only, with no Sum cell.
            ret.Add(new ReportKCH6View(12, 8, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.1 ст.19.4", 1, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol).Count));
            ret.Add(new ReportKCH6View(13, 8, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "19.7", 1, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol).Count));

            // The held court results all use punishmentId 3. Their Sum cells lie twenty rows below
            // the Count cells, not seven as in the ConsideredInIGTN block: court16_9 counts at
            // (16,9) and sums at (36,9). Row 15 here carries 9.3, although row 15 in columns 2 to
            // 5 carries ч.2 ст. 12.37.
            var court15_8 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "9.3", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court16_8 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.1 ст.14.43", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court16_9 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.1 ст.14.43", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court16_10 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "ч.1 ст.14.43", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court16_11 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.1 ст.14.43", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court17_8 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.2 ст.14.43", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court17_9 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.2 ст.14.43", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court17_10 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "ч.2 ст.14.43", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court17_11 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.2 ст.14.43", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court18_8 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.3 ст.14.43", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court18_9 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.3 ст.14.43", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court18_10 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "ч.3 ст.14.43", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court18_11 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.3 ст.14.43", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            // Rows 19 to 21 (parts of 14.44) have no column 8 local, just as those rows have no
            // typePersonId 3 cell in column 2.
            var court19_9 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.1 ст.14.44", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court19_10 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "ч.1 ст.14.44", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court19_11 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.1 ст.14.44", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court20_9 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.2 ст.14.44", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court20_10 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "ч.2 ст.14.44", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court20_11 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.2 ст.14.44", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            // Part 3 of 14.44 counts into row 21 and sums into row 41, in columns 9 to 11.
            var court21_9 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.3 ст.14.44", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court21_10 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "ч.3 ст.14.44", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court21_11 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.3 ст.14.44", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court22_8 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "17.7", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court22_9 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "17.7", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court23_8 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "17.9", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court24_8 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.1 ст.19.4", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court24_9 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.1 ст.19.4", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            // ч.1 ст.19.4.1 is the only part of 19.4.1 with a column 8 local; the court results
            // for parts 2 and 3 start at column 9.
            var court25_8 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.1 ст.19.4.1", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court25_9 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.1 ст.19.4.1", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court25_10 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "ч.1 ст.19.4.1", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court25_11 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.1 ст.19.4.1", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court26_9 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.2 ст.19.4.1", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court26_10 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "ч.2 ст.19.4.1", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court26_11 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.2 ст.19.4.1", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court27_9 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.3 ст.19.4.1", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court27_10 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "ч.3 ст.19.4.1", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court27_11 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.3 ст.19.4.1", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court28_8 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.1 ст.19.5", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court28_9 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.1 ст.19.5", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court28_10 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "ч.1 ст.19.5", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court28_11 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.1 ст.19.5", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            // court29_9 is the only result for row 29, so that row gets typePersonId 1 alone, the
            // same single-column shape as row 29 on the left.
            var court29_9 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "19.6", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court30_8 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "19.7", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court30_9 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "19.7", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court30_10 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "19.7", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court30_11 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "19.7", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            // court31_8 carries 19.26 and the court32 locals carry 19.33, each one row above where
            // those articles sit in columns 2 to 5. No court local queries ч.1 ст. 19.22.
            var court31_8 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "19.26", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court32_9 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "19.33", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court32_10 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "19.33", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court32_11 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "19.33", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court33_8 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.1 ст.20.25", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court33_9 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.1 ст.20.25", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court33_10 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "ч.1 ст.20.25", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var court33_11 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.1 ст.20.25", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);

            // Counts are added in the order the locals were declared. The order only affects list
            // position, since each item carries its own row and column.
            ret.Add(new ReportKCH6View(15, 8, court15_8.Count));
            ret.Add(new ReportKCH6View(16, 8, court16_8.Count));
            ret.Add(new ReportKCH6View(16, 9, court16_9.Count));
            ret.Add(new ReportKCH6View(16, 10, court16_10.Count));
            ret.Add(new ReportKCH6View(16, 11, court16_11.Count));
            ret.Add(new ReportKCH6View(17, 8, court17_8.Count));
            ret.Add(new ReportKCH6View(17, 9, court17_9.Count));
            ret.Add(new ReportKCH6View(17, 10, court17_10.Count));
            ret.Add(new ReportKCH6View(17, 11, court17_11.Count));
            ret.Add(new ReportKCH6View(18, 8, court18_8.Count));
            ret.Add(new ReportKCH6View(18, 9, court18_9.Count));
            ret.Add(new ReportKCH6View(18, 10, court18_10.Count));
            ret.Add(new ReportKCH6View(18, 11, court18_11.Count));
            ret.Add(new ReportKCH6View(19, 9, court19_9.Count));
            ret.Add(new ReportKCH6View(19, 10, court19_10.Count));
            ret.Add(new ReportKCH6View(19, 11, court19_11.Count));
            ret.Add(new ReportKCH6View(20, 9, court20_9.Count));
            ret.Add(new ReportKCH6View(20, 10, court20_10.Count));
            ret.Add(new ReportKCH6View(20, 11, court20_11.Count));
            ret.Add(new ReportKCH6View(21, 9, court21_9.Count));
            ret.Add(new ReportKCH6View(21, 10, court21_10.Count));
            ret.Add(new ReportKCH6View(21, 11, court21_11.Count));
            ret.Add(new ReportKCH6View(22, 8, court22_8.Count));
            ret.Add(new ReportKCH6View(22, 9, court22_9.Count));
            ret.Add(new ReportKCH6View(23, 8, court23_8.Count));
            ret.Add(new ReportKCH6View(24, 8, court24_8.Count));
            ret.Add(new ReportKCH6View(24, 9, court24_9.Count));
            ret.Add(new ReportKCH6View(25, 8, court25_8.Count));
            ret.Add(new ReportKCH6View(25, 9, court25_9.Count));
            ret.Add(new ReportKCH6View(25, 10, court25_10.Count));
            ret.Add(new ReportKCH6View(25, 11, court25_11.Count));
            ret.Add(new ReportKCH6View(26, 9, court26_9.Count));
            ret.Add(new ReportKCH6View(26, 10, court26_10.Count));
            ret.Add(new ReportKCH6View(26, 11, court26_11.Count));
            ret.Add(new ReportKCH6View(27, 9, court27_9.Count));
            ret.Add(new ReportKCH6View(27, 10, court27_10.Count));
            ret.Add(new ReportKCH6View(27, 11, court27_11.Count));
            ret.Add(new ReportKCH6View(28, 8, court28_8.Count));
            ret.Add(new ReportKCH6View(28, 9, court28_9.Count));
            ret.Add(new ReportKCH6View(28, 10, court28_10.Count));
            ret.Add(new ReportKCH6View(28, 11, court28_11.Count));
            ret.Add(new ReportKCH6View(29, 9, court29_9.Count));
            ret.Add(new ReportKCH6View(30, 8, court30_8.Count));
            ret.Add(new ReportKCH6View(30, 9, court30_9.Count));
            ret.Add(new ReportKCH6View(30, 10, court30_10.Count));
            ret.Add(new ReportKCH6View(30, 11, court30_11.Count));
            ret.Add(new ReportKCH6View(31, 8, court31_8.Count));
            ret.Add(new ReportKCH6View(32, 9, court32_9.Count));
            ret.Add(new ReportKCH6View(32, 10, court32_10.Count));
            ret.Add(new ReportKCH6View(32, 11, court32_11.Count));
            ret.Add(new ReportKCH6View(33, 8, court33_8.Count));
            ret.Add(new ReportKCH6View(33, 9, court33_9.Count));
            ret.Add(new ReportKCH6View(33, 10, court33_10.Count));
            ret.Add(new ReportKCH6View(33, 11, court33_11.Count));

            // Court Sums at Count row plus twenty: court15_8 at (15,8) becomes (35,8), and
            // court33_11 at (33,11) becomes (53,11). Rows 42 to 53 here share row numbers with the
            // ConsideredInIGTN cells of columns 2 to 5; they remain distinct cells only because
            // the columns differ.
            ret.Add(new ReportKCH6View(35, 8, court15_8.Sum));
            ret.Add(new ReportKCH6View(36, 8, court16_8.Sum));
            ret.Add(new ReportKCH6View(36, 9, court16_9.Sum));
            ret.Add(new ReportKCH6View(36, 10, court16_10.Sum));
            ret.Add(new ReportKCH6View(36, 11, court16_11.Sum));
            ret.Add(new ReportKCH6View(37, 8, court17_8.Sum));
            ret.Add(new ReportKCH6View(37, 9, court17_9.Sum));
            ret.Add(new ReportKCH6View(37, 10, court17_10.Sum));
            ret.Add(new ReportKCH6View(37, 11, court17_11.Sum));
            ret.Add(new ReportKCH6View(38, 8, court18_8.Sum));
            ret.Add(new ReportKCH6View(38, 9, court18_9.Sum));
            ret.Add(new ReportKCH6View(38, 10, court18_10.Sum));
            ret.Add(new ReportKCH6View(38, 11, court18_11.Sum));
            ret.Add(new ReportKCH6View(39, 9, court19_9.Sum));
            ret.Add(new ReportKCH6View(39, 10, court19_10.Sum));
            ret.Add(new ReportKCH6View(39, 11, court19_11.Sum));
            ret.Add(new ReportKCH6View(40, 9, court20_9.Sum));
            ret.Add(new ReportKCH6View(40, 10, court20_10.Sum));
            ret.Add(new ReportKCH6View(40, 11, court20_11.Sum));
            ret.Add(new ReportKCH6View(41, 9, court21_9.Sum));
            ret.Add(new ReportKCH6View(41, 10, court21_10.Sum));
            ret.Add(new ReportKCH6View(41, 11, court21_11.Sum));
            ret.Add(new ReportKCH6View(42, 8, court22_8.Sum));
            ret.Add(new ReportKCH6View(42, 9, court22_9.Sum));
            ret.Add(new ReportKCH6View(43, 8, court23_8.Sum));
            ret.Add(new ReportKCH6View(44, 8, court24_8.Sum));
            ret.Add(new ReportKCH6View(44, 9, court24_9.Sum));
            ret.Add(new ReportKCH6View(45, 8, court25_8.Sum));
            ret.Add(new ReportKCH6View(45, 9, court25_9.Sum));
            ret.Add(new ReportKCH6View(45, 10, court25_10.Sum));
            ret.Add(new ReportKCH6View(45, 11, court25_11.Sum));
            ret.Add(new ReportKCH6View(46, 9, court26_9.Sum));
            ret.Add(new ReportKCH6View(46, 10, court26_10.Sum));
            ret.Add(new ReportKCH6View(46, 11, court26_11.Sum));
            ret.Add(new ReportKCH6View(47, 9, court27_9.Sum));
            ret.Add(new ReportKCH6View(47, 10, court27_10.Sum));
            ret.Add(new ReportKCH6View(47, 11, court27_11.Sum));
            ret.Add(new ReportKCH6View(48, 8, court28_8.Sum));
            ret.Add(new ReportKCH6View(48, 9, court28_9.Sum));
            ret.Add(new ReportKCH6View(48, 10, court28_10.Sum));
            ret.Add(new ReportKCH6View(48, 11, court28_11.Sum));
            ret.Add(new ReportKCH6View(49, 9, court29_9.Sum));
            ret.Add(new ReportKCH6View(50, 8, court30_8.Sum));
            ret.Add(new ReportKCH6View(50, 9, court30_9.Sum));
            ret.Add(new ReportKCH6View(50, 10, court30_10.Sum));
            ret.Add(new ReportKCH6View(50, 11, court30_11.Sum));
            // court31_8's Sum goes to (51,8). The same row also holds the igtn44_2 and igtn44_3
            // Sums in columns 2 and 3.
            ret.Add(new ReportKCH6View(51, 8, court31_8.Sum));
            ret.Add(new ReportKCH6View(52, 9, court32_9.Sum));
            ret.Add(new ReportKCH6View(52, 10, court32_10.Sum));
            ret.Add(new ReportKCH6View(52, 11, court32_11.Sum));
            ret.Add(new ReportKCH6View(53, 8, court33_8.Sum));
            ret.Add(new ReportKCH6View(53, 9, court33_9.Sum));
            ret.Add(new ReportKCH6View(53, 10, court33_10.Sum));
            ret.Add(new ReportKCH6View(53, 11, court33_11.Sum));

            // Single cells that need neither a held result nor a Sum. The calls before the
            // abolition cells keep the SubmittedToCourt and Resolution filters and vary
            // punishmentId (2, 6, 10000, 7, 4, 5). Row 55 column 8 is 9.3 for typePersonId 3.
            ret.Add(new ReportKCH6View(55, 8, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "9.3", 2, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol).Count));
            // Rows 57 and 58 fill only column 9, the typePersonId 1 column, each with punishmentId
            // 6 but with different articles.
            ret.Add(new ReportKCH6View(57, 9, ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.3 ст.19.4.1", 6, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol).Count));
            ret.Add(new ReportKCH6View(58, 9, ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.1 ст.19.5", 6, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol).Count));
            // Rows 60 and 61 take punishmentId 10000 for parts 2 and 3 of 14.43 and fill columns
            // 8, 10 and 11; no call gives them column 9. Column 8 of row 61 sits beside (61,2),
            // the Protocol-dated cell above.
            ret.Add(new ReportKCH6View(60, 8, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.2 ст.14.43", 10000, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol).Count));
            ret.Add(new ReportKCH6View(60, 10, ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "ч.2 ст.14.43", 10000, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol).Count));
            ret.Add(new ReportKCH6View(60, 11, ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.2 ст.14.43", 10000, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol).Count));
            ret.Add(new ReportKCH6View(61, 8, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.3 ст.14.43", 10000, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol).Count));
            ret.Add(new ReportKCH6View(61, 10, ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "ч.3 ст.14.43", 10000, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol).Count));
            ret.Add(new ReportKCH6View(61, 11, ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.3 ст.14.43", 10000, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol).Count));
            // (63,10) uses typePersonId 4 only, with punishmentId 7.
            ret.Add(new ReportKCH6View(63, 10, ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "ч.3 ст.14.43", 7, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol).Count));
            // Row 64 column 10 is the only cell built from two queries: the counts for
            // typePersonId 2 and 4 on 17.7 with punishmentId 7 are added, so 2 and 3 matching rows
            // give 5. Elsewhere typePersonId 2 goes to column 11, but here its count is folded
            // into column 10, and row 64 gets no column 11 item.
            var typePerson2Count = ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "17.7", 7, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol).Count;
            var typePerson4Count = ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "17.7", 7, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol).Count;
            ret.Add(new ReportKCH6View(64, 10, typePerson2Count + typePerson4Count));
            // Rows 66 and 68 use the same article and typePersonId with punishmentId 4 and 5
            // respectively; row 67 between them receives no item.
            ret.Add(new ReportKCH6View(66, 8, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.1 ст.20.25", 4, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol).Count));
            ret.Add(new ReportKCH6View(68, 8, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.1 ст.20.25", 5, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol).Count));
            // Court-side abolition counts use the same argument shape as the row 59 cells, but
            // with the OnCourt reason in the punishmentId slot. They are placed in columns 8 to 11
            // by typePersonId 3, 1, 4 and 2.
            ret.Add(new ReportKCH6View(71, 8, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "", PunishmentAbolitionReasonConsts.OnCourt, null, (int)DateType.Abolition, 0, (int)PunishmentType.Abolition).Count));
            ret.Add(new ReportKCH6View(71, 9, ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "", PunishmentAbolitionReasonConsts.OnCourt, null, (int)DateType.Abolition, 0, (int)PunishmentType.Abolition).Count));
            ret.Add(new ReportKCH6View(71, 10, ReportKCH6Sub(inspectorateId, beginDate, endDate, 4, "", PunishmentAbolitionReasonConsts.OnCourt, null, (int)DateType.Abolition, 0, (int)PunishmentType.Abolition).Count));
            ret.Add(new ReportKCH6View(71, 11, ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "", PunishmentAbolitionReasonConsts.OnCourt, null, (int)DateType.Abolition, 0, (int)PunishmentType.Abolition).Count));


            // Returns 224 items built from 159 ReportKCH6Sub calls, each a separate query run one
            // after another. An exception from any call ends the method without returning a list.
            return ret;
        }

        /// <summary>
        /// Строится отчет по форме КОАП-6 по инспекции
        /// </summary>
        /// <param name="inspectorateId">Инспекция</param>
        /// <param name="beginDate">Начальная дата отчета</param>
        /// <param name="endDate">Конечная дата отчета</param>
        public List<ReportKCH6View> ReportKCH6Inspectorate(int row, int col, long? inspectorateId, DateTime? beginDate, DateTime? endDate)
        {
            // Same bound adjustment as ReportKCH6. row and col come from the caller instead of
            // being fixed; col is an int passed by value, so advancing it below leaves the
            // caller's variable unchanged.
            beginDate = Platform.Common.DateHelper.StartOfDay(beginDate);
            endDate = Platform.Common.DateHelper.EndOfDay(endDate);
            // Every item gets the same row and only the column varies, so each figure's position
            // is set purely by the order of the Add calls.
            var ret = new List<ReportKCH6View>();

            // The first 28 queries use the defaults (Protocol date and article codes, no
            // punishmentId or solution), grouped by typePersonId: twelve articles for 3, then ten
            // for 1, then six for 2. Unlike ReportKCH6, no call in this method passes typePersonId
            // 4.
            var row1 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "8.23");
            var row2 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "9.3");
            var row3 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.1 ст. 12.37");
            var row4 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.2 ст. 12.37");
            var row5 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "17.7");
            var row6 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "17.9");
            var row7 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.1 ст.19.4");
            var row8 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.1 ст.19.5");
            var row9 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "19.7");
            var row10 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.1 ст. 19.22");
            var row11 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "19.26");
            var row12 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.1 ст.20.25");

            // The typePersonId 1 group repeats several articles from the group above (9.3, 17.7,
            // ч.1 ст.19.4 and others), and each of those is queried again as a separate call.
            var row13 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "8.22");
            var row14 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "9.3");
            var row15 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "17.7");
            var row16 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.1 ст.19.4");
            var row17 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.1 ст.19.5");
            var row18 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "19.6");
            var row19 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "19.7");
            var row20 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.1 ст. 19.22");
            var row21 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "19.33");
            var row22 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.1 ст.20.25");

            var row23 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.2 ст. 12.37");
            var row24 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.1 ст.19.5");
            var row25 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "19.7");
            var row26 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.1 ст. 19.22");
            var row27 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "19.33");
            var row28 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.1 ст.20.25");

            // col++ passes the current column to the constructor and then advances it, so with col
            // = 5, row1 lands in column 5, row2 in 6 and row28 in 32. Inserting or removing an Add
            // shifts every later figure by one column.
            ret.Add(new ReportKCH6View(row, col++, row1.Count));
            ret.Add(new ReportKCH6View(row, col++, row2.Count));
            ret.Add(new ReportKCH6View(row, col++, row3.Count));
            ret.Add(new ReportKCH6View(row, col++, row4.Count));
            ret.Add(new ReportKCH6View(row, col++, row5.Count));
            ret.Add(new ReportKCH6View(row, col++, row6.Count));
            ret.Add(new ReportKCH6View(row, col++, row7.Count));
            ret.Add(new ReportKCH6View(row, col++, row8.Count));
            ret.Add(new ReportKCH6View(row, col++, row9.Count));
            ret.Add(new ReportKCH6View(row, col++, row10.Count));
            ret.Add(new ReportKCH6View(row, col++, row11.Count));
            ret.Add(new ReportKCH6View(row, col++, row12.Count));
            ret.Add(new ReportKCH6View(row, col++, row13.Count));
            ret.Add(new ReportKCH6View(row, col++, row14.Count));
            ret.Add(new ReportKCH6View(row, col++, row15.Count));
            ret.Add(new ReportKCH6View(row, col++, row16.Count));
            ret.Add(new ReportKCH6View(row, col++, row17.Count));
            ret.Add(new ReportKCH6View(row, col++, row18.Count));
            ret.Add(new ReportKCH6View(row, col++, row19.Count));
            ret.Add(new ReportKCH6View(row, col++, row20.Count));
            ret.Add(new ReportKCH6View(row, col++, row21.Count));
            ret.Add(new ReportKCH6View(row, col++, row22.Count));

            ret.Add(new ReportKCH6View(row, col++, row23.Count));
            ret.Add(new ReportKCH6View(row, col++, row24.Count));
            ret.Add(new ReportKCH6View(row, col++, row25.Count));
            ret.Add(new ReportKCH6View(row, col++, row26.Count));
            ret.Add(new ReportKCH6View(row, col++, row27.Count));
            ret.Add(new ReportKCH6View(row, col++, row28.Count));

            // Resolution-dated counts with punishmentId 1.
            var row29 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "8.23", 1, ProtocolSolutionConsts.ConsideredInIGTN, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var row30 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "9.3", 1, ProtocolSolutionConsts.ConsideredInIGTN, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var row31 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.1 ст. 19.22", 1, ProtocolSolutionConsts.ConsideredInIGTN, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);

            // These three punishmentId 1 counts land at col+28 to col+30, on the caller's row like
            // every other item.
            ret.Add(new ReportKCH6View(row, col++, row29.Count));
            ret.Add(new ReportKCH6View(row, col++, row30.Count));
            ret.Add(new ReportKCH6View(row, col++, row31.Count));

            // Ten held results with punishmentId 3 and ConsideredInIGTN: five for typePersonId 3,
            // three for 1, two for 2. Each feeds a Count cell and, ten columns later, a Sum cell;
            // with col = 0 on entry, row42's Count sits in column 31 and its Sum in column 41.
            var row42 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "8.23", 3, ProtocolSolutionConsts.ConsideredInIGTN, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var row43 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "9.3", 3, ProtocolSolutionConsts.ConsideredInIGTN, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var row44 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.1 ст. 12.37", 3, ProtocolSolutionConsts.ConsideredInIGTN, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var row45 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.2 ст. 12.37", 3, ProtocolSolutionConsts.ConsideredInIGTN, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var row46 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.1 ст. 19.22", 3, ProtocolSolutionConsts.ConsideredInIGTN, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var row47 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "8.22", 3, ProtocolSolutionConsts.ConsideredInIGTN, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var row48 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "9.3", 3, ProtocolSolutionConsts.ConsideredInIGTN, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var row49 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.1 ст. 19.22", 3, ProtocolSolutionConsts.ConsideredInIGTN, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var row50 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.2 ст. 12.37", 3, ProtocolSolutionConsts.ConsideredInIGTN, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var row51 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.1 ст. 19.22", 3, ProtocolSolutionConsts.ConsideredInIGTN, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);

            ret.Add(new ReportKCH6View(row, col++, row42.Count));
            ret.Add(new ReportKCH6View(row, col++, row43.Count));
            ret.Add(new ReportKCH6View(row, col++, row44.Count));
            ret.Add(new ReportKCH6View(row, col++, row45.Count));
            ret.Add(new ReportKCH6View(row, col++, row46.Count));
            ret.Add(new ReportKCH6View(row, col++, row47.Count));
            ret.Add(new ReportKCH6View(row, col++, row48.Count));
            ret.Add(new ReportKCH6View(row, col++, row49.Count));
            ret.Add(new ReportKCH6View(row, col++, row50.Count));
            ret.Add(new ReportKCH6View(row, col++, row51.Count));

            // Sums follow in the same order as the Counts, which keeps each Sum exactly ten
            // columns after its Count; reordering one list without the other would mismatch them.
            ret.Add(new ReportKCH6View(row, col++, row42.Sum));
            ret.Add(new ReportKCH6View(row, col++, row43.Sum));
            ret.Add(new ReportKCH6View(row, col++, row44.Sum));
            ret.Add(new ReportKCH6View(row, col++, row45.Sum));
            ret.Add(new ReportKCH6View(row, col++, row46.Sum));
            ret.Add(new ReportKCH6View(row, col++, row47.Sum));
            ret.Add(new ReportKCH6View(row, col++, row48.Sum));
            ret.Add(new ReportKCH6View(row, col++, row49.Sum));
            ret.Add(new ReportKCH6View(row, col++, row50.Sum));
            ret.Add(new ReportKCH6View(row, col++, row51.Sum));

            // Abolition counts with the HigherAuthority reason: three cells for typePersonId 3, 1
            // and 2, where ReportKCH6 has four.
            ret.Add(new ReportKCH6View(row, col++, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "", PunishmentAbolitionReasonConsts.HigherAuthority, null, (int)DateType.Abolition, 0, (int)PunishmentType.Abolition).Count));
            ret.Add(new ReportKCH6View(row, col++, ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "", PunishmentAbolitionReasonConsts.HigherAuthority, null, (int)DateType.Abolition, 0, (int)PunishmentType.Abolition).Count));
            ret.Add(new ReportKCH6View(row, col++, ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "", PunishmentAbolitionReasonConsts.HigherAuthority, null, (int)DateType.Abolition, 0, (int)PunishmentType.Abolition).Count));
            // Same filter as cell (61,2) of the full form: the Protocol date and article types and
            // no punishment filter.
            ret.Add(new ReportKCH6View(row, col++, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "9.3", null, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Protocol, (int)ClauseType.Protocol).Count));
            // Court count with punishmentId 1 for ч.1 ст.19.4, the same filter ReportKCH6 places
            // at (12,8); ReportKCH6's (13,8) for 19.7 has no counterpart here.
            ret.Add(new ReportKCH6View(row, col++, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.1 ст.19.4", 1, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol).Count));

            // Fourteen held court results, all with punishmentId 3: seven for typePersonId 3, five
            // for 1, two for 2. Counts start at col+56 and Sums at col+70, so each Sum is fourteen
            // columns after its Count.
            var row58 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "9.3", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var row59 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "17.7", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var row60 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "17.9", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var row61 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.1 ст.19.4", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var row62 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.1 ст.19.5", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var row63 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "19.26", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var row64 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "ч.1 ст.20.25", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var row65 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "17.7", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var row66 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.1 ст.19.4", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var row67 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.1 ст.19.5", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var row68 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "19.6", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var row69 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.1 ст.20.25", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var row70 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.1 ст.19.5", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);
            var row71 = ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "ч.1 ст.20.25", 3, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol);

            ret.Add(new ReportKCH6View(row, col++, row58.Count));
            ret.Add(new ReportKCH6View(row, col++, row59.Count));
            ret.Add(new ReportKCH6View(row, col++, row60.Count));
            ret.Add(new ReportKCH6View(row, col++, row61.Count));
            ret.Add(new ReportKCH6View(row, col++, row62.Count));
            ret.Add(new ReportKCH6View(row, col++, row63.Count));
            ret.Add(new ReportKCH6View(row, col++, row64.Count));
            ret.Add(new ReportKCH6View(row, col++, row65.Count));
            ret.Add(new ReportKCH6View(row, col++, row66.Count));
            ret.Add(new ReportKCH6View(row, col++, row67.Count));
            ret.Add(new ReportKCH6View(row, col++, row68.Count));
            ret.Add(new ReportKCH6View(row, col++, row69.Count));
            ret.Add(new ReportKCH6View(row, col++, row70.Count));
            ret.Add(new ReportKCH6View(row, col++, row71.Count));

            // Same order as the Count block above; adding a result to one block but not the other
            // would shift every later Sum away from its Count.
            ret.Add(new ReportKCH6View(row, col++, row58.Sum));
            ret.Add(new ReportKCH6View(row, col++, row59.Sum));
            ret.Add(new ReportKCH6View(row, col++, row60.Sum));
            ret.Add(new ReportKCH6View(row, col++, row61.Sum));
            ret.Add(new ReportKCH6View(row, col++, row62.Sum));
            ret.Add(new ReportKCH6View(row, col++, row63.Sum));
            ret.Add(new ReportKCH6View(row, col++, row64.Sum));
            ret.Add(new ReportKCH6View(row, col++, row65.Sum));
            ret.Add(new ReportKCH6View(row, col++, row66.Sum));
            ret.Add(new ReportKCH6View(row, col++, row67.Sum));
            ret.Add(new ReportKCH6View(row, col++, row68.Sum));
            ret.Add(new ReportKCH6View(row, col++, row69.Sum));
            ret.Add(new ReportKCH6View(row, col++, row70.Sum));
            ret.Add(new ReportKCH6View(row, col++, row71.Sum));

            // Two single court counts with punishmentId 2 and 6 at col+84 and col+85, matching the
            // filters of ReportKCH6's (55,8) and (58,9).
            ret.Add(new ReportKCH6View(row, col++, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "9.3", 2, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol).Count));
            ret.Add(new ReportKCH6View(row, col++, ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "ч.1 ст.19.5", 6, ProtocolSolutionConsts.SubmittedToCourt, (int)DateType.Resolution, (int)ClauseType.Resolution, (int)PunishmentType.Protocol).Count));
            // OnCourt abolition counts end the row at col+86 to col+88, again with no typePersonId
            // 4 cell.
            ret.Add(new ReportKCH6View(row, col++, ReportKCH6Sub(inspectorateId, beginDate, endDate, 3, "", PunishmentAbolitionReasonConsts.OnCourt, null, (int)DateType.Abolition, 0, (int)PunishmentType.Abolition).Count));
            ret.Add(new ReportKCH6View(row, col++, ReportKCH6Sub(inspectorateId, beginDate, endDate, 1, "", PunishmentAbolitionReasonConsts.OnCourt, null, (int)DateType.Abolition, 0, (int)PunishmentType.Abolition).Count));
            ret.Add(new ReportKCH6View(row, col++, ReportKCH6Sub(inspectorateId, beginDate, endDate, 2, "", PunishmentAbolitionReasonConsts.OnCourt, null, (int)DateType.Abolition, 0, (int)PunishmentType.Abolition).Count));

            // Returns 89 items from 65 queries, covering columns col to col+88 of the given row.
            return ret;
        }

        /// <summary>
        /// Количество и сумма по заданным условиям отбора
        /// </summary>
        public ReportKCH6View ReportKCH6Sub(long? inspectorate_Id, DateTime? beginDate, DateTime? endDate, long typePersonId, string articleViolations, long? punishmentId = null,
                                                    long? protocolSolutionId = null, int dateType = 1, int articleType = 1, int punishmentType = 0, int fineSumType = 0)
        {
            // Applies StartOfDay and EndOfDay itself, so a direct caller gets the same treatment
            // as the two report methods, which have already applied these helpers before calling
            // here.
            beginDate = Platform.Common.DateHelper.StartOfDay(beginDate);
            endDate = Platform.Common.DateHelper.EndOfDay(endDate);

            // The ten values are bound by position to {0} through {9}, so their order must match
            // the function's parameter list: inspectorate, begin, end, typePersonId, article text,
            // punishmentId, protocolSolutionId, dateType, articleType, punishmentType. Single
            // requires exactly one result row; zero or several rows throw
            // InvalidOperationException. Neither caller catches it, so one failing cell aborts the
            // whole report.
            return _unitOfWork.ExecuteQuery<ReportKCH6View>(@"SELECT * FROM dbo.fnReportKCH6Sub({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9})",
                inspectorate_Id, beginDate, endDate, typePersonId, articleViolations, punishmentId, protocolSolutionId, dateType, articleType, punishmentType).Single();
        }
    }
}

/*
 * Tests for the protocol register views, statistics, reports, form KoAP-6 and the FSSP register.
 * Nearly all tests build the same three protocols through Set and then call a view, web or report
 * DAO with different filters, asserting the returned ids, columns or cells. Set fixes dates, fines
 * and flags so that each filter result can be worked out by hand; for example, an unpaid deadline
 * is the decision plus 60 days. Option reads region options shared by all tests, which the GEPS
 * checks use to compute their expected window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Core.Data.Consts;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Consts;
using IS.DaldeNia.Platform.DAL.Common;
using Xunit;
using Protocol = IS.DaldeNia.Core.Data.AdministrativeViolation;

namespace IS.DaldeNia.DAL.AdministrativeViolation.Tests
{
    /// <summary>
    /// Protocol registers (vwAdministrativeViolation), statistics, reports (fn…), form KoAP-6 and the FSSP register.
    /// </summary>
    public class RegisterReportTests
    {
        /// <summary>
        /// Fixed at 10:00, so a filter on D.Date has to widen to the whole day to include protocols
        /// made at D.
        /// </summary>
        private static readonly DateTime D = new DateTime(2024, 3, 5, 10, 0, 0);

        /// <summary>
        /// Three protocols of one person: p1 on 05.03 (protocol drawn 01.03, decision 20.03 12:00, fine 3000 of which
        /// 1000 paid, owner, punishment type, charge reference, half sum, licence taken); p2 on 05.04 23:59:59.700 without decision;
        /// p3 on 05.05, fine 500 unpaid, moved to FSSP. Both deadlines (+60 days) have passed.
        /// </summary>
        private class Set
        {
            /// <summary>
            /// Owner and Punishment carry a unique suffix, so substring and exact filters on them
            /// match only this set's protocols.
            /// </summary>
            public Db Db; public Protocol P1, P2, P3; public string Owner, Punishment;
            public AdministrationViolationDecision Dec1 { get { return P1.AdministrationViolationDecision; } }
            /// <summary>
            /// The ids are in creation order, which is also ascending operation date; several
            /// register results are compared to this array as is.
            /// </summary>
            public long[] All { get { return new[] { P1.Id, P2.Id, P3.Id }; } }

            public Set(UnitOfWork uow)
            {
                Db = new Db(uow);
                var n = Db.Unique();
                P1 = Db.Protocol(uow, D, 3000, 1000);
                P2 = Db.Protocol(uow, D.AddMonths(1).Date.AddDays(1).AddMilliseconds(-300));
                // P3 is two months after D with a fine of 500 and no payment. P1 and P3 are the
                // unpaid ones in several checks.
                P3 = Db.Protocol(uow, D.AddMonths(2), 500);
                Owner = "Владелец " + n;
                Punishment = "Штраф " + n;
                // The protocol date differs from the operation date, so date filters can show
                // which of the two dates they match.
                P1.ProtocolCreatingDateTime = new DateTime(2024, 3, 1, 9, 0, 0);
                P1.OwnerName = Owner;
                P1.CertificateIsConfiscation = true;
                P1.CertificateSerie = "ВУ";
                P1.CertificateNumber = n;
                Dec1.ResolutionCreatingDateTime = new DateTime(2024, 3, 20, 12, 0, 0);
                Dec1.PunishmentType = new PunishmentType { Name = Punishment };
                Dec1.IsHalfFineSum = true;
                // Only P3 is moved to FSSP, which the FSSP register test and IsMovedToFSSP column
                // rely on.
                P3.IsMovedToFSSP = true;
                uow.DbSet<GISGMPChargeReference>().Add(new GISGMPChargeReference { Operation_Id = P1.Id });
                uow.SaveChanges();
            }
        }

        /// <summary>
        /// This generic overload takes the id selector for report rows that are not
        /// AdministrativeViolationView.
        /// </summary>
        private static long[] Ids<T>(IEnumerable<T> rows, Func<T, long> id) { return rows.Select(id).ToArray(); }
        private static long[] Ids(IEnumerable<AdministrativeViolationView> rows) { return rows.Select(x => x.Id).ToArray(); }

        /// <summary>
        /// Adds the option only when no row with the code exists, then parses the first matching
        /// value. An existing value is used as stored, and int.Parse throws if it is not numeric.
        /// </summary>
        private static int Option(UnitOfWork uow, int code, string value)
        {
            if (!uow.DbSet<RegionOption>().Any(x => x.Code == code))
            {
                uow.DbSet<RegionOption>().Add(new RegionOption { Code = code, Value = value });
                uow.SaveChanges();
            }
            return int.Parse(uow.DbSet<RegionOption>().First(x => x.Code == code).Value);
        }

        [Fact]
        public void ProtocolRegisterGetAppliesEachFilterComputesColumnsAndLogsSelection()
        {
            using (var uow = Db.New())
            {
                var s = new Set(uow);
                var insp = s.Db.Inspectorate;
                // An inspectorate object with Code 0 and id -1, which has no row.
                var all = new Inspectorate { Id = -1, Code = 0 };
                var dao = new AdministrativeViolationViewDAO(uow);
                string protocolNo = s.P1.ProtocolNumber, resolutionNo = s.Dec1.ResolutionNumber;

                var rows = dao.Get(insp, null, null, false, false, false);
                Assert.Equal(s.All, Ids(rows));
                var r1 = rows[0];
                // P1's expected columns: both fine sums 3000, 1000 paid, serie and number joined
                // by a space, a charge present because of its charge reference, and not moved to
                // FSSP.
                Assert.Equal(new object[] { 3000m, 3000m, 1000m, "АА " + protocolNo, "ПН " + resolutionNo, true, s.Db.Person.PersonNumber, s.Db.Person.Name, s.Owner, s.Punishment, insp.Id, s.Db.Article.Number, false },
                    new object[] { r1.FineSum, r1.FineSum1, r1.Paid, r1.ProtocolSerieNumber, r1.ResolutionSerieNumber, r1.IsExistGISGMPCharge, r1.PersonNumber, r1.PersonName, r1.OwnerName, r1.PunishmentType, r1.Inspectorate_Id, r1.ArticleViolationsNumberProtocol, r1.IsMovedToFSSP });
                // P2 has no decision: FineSum is null, while FineSum1 and Paid come back as 0 and
                // there is no charge.
                Assert.Equal(new object[] { null, 0m, 0m, false, null }, new object[] { rows[1].FineSum, rows[1].FineSum1, rows[1].Paid, rows[1].IsExistGISGMPCharge, rows[1].ResolutionSerieNumber });

                // Code 0 means all inspectorates (the id -1 is then not used); text filters match parts of the value, in any case.
                Assert.Equal(s.All, Ids(dao.Get(all, null, null, false, false, false, personName: s.Db.Person.Name.Substring(3).ToLower())));
                Assert.Equal(s.All, Ids(dao.Get(all, null, null, false, false, false, articleViolation: s.Db.Article.Number)));
                Assert.Equal(new[] { s.P1.Id }, Ids(dao.Get(all, null, null, false, false, false, ownerName: s.Owner.Substring(2))));
                Assert.Equal(new[] { s.P1.Id }, Ids(dao.Get(all, null, null, false, false, false, numberProtocol: protocolNo)));
                Assert.Equal(new[] { s.P1.Id }, Ids(dao.Get(all, null, null, false, false, false, numberResolution: resolutionNo)));
                Assert.Equal(new[] { s.P1.Id }, Ids(dao.Get(insp, null, null, false, false, false, punishmentType: s.Punishment)));

                Assert.Equal(new[] { s.P1.Id }, Ids(dao.Get(insp, null, null, true, false, false)));
                Assert.Equal(new[] { s.P3.Id }, Ids(dao.Get(insp, null, null, true, true, false)));
                Assert.Equal(new[] { s.P3.Id }, Ids(dao.Get(insp, null, null, false, true, false)));
                Assert.Equal(new[] { s.P2.Id, s.P3.Id }, Ids(dao.Get(insp, null, null, false, false, true)));
                // onlyWithDecision drops P2, the one protocol without a decision.
                Assert.Equal(new[] { s.P1.Id, s.P3.Id }, Ids(dao.Get(insp, null, null, false, false, false, onlyWithDecision: true)));

                // The period matches the operation, protocol or (unless switched off) resolution date, whole days, open ends.
                Assert.Equal(new[] { s.P1.Id }, Ids(dao.Get(insp, D.Date, D.Date, false, false, false, protocolResolutionSearch: false)));
                Assert.Equal(new[] { s.P1.Id }, Ids(dao.Get(insp, new DateTime(2024, 3, 1), new DateTime(2024, 3, 1), false, false, false)));
                Assert.Equal(new[] { s.P1.Id }, Ids(dao.Get(insp, new DateTime(2024, 3, 20), new DateTime(2024, 3, 20), false, false, false)));
                Assert.Empty(dao.Get(insp, new DateTime(2024, 3, 20), new DateTime(2024, 3, 20), false, false, false, protocolResolutionSearch: false));
                // With no end date the period is open: every protocol from P2's day onwards is
                // returned.
                Assert.Equal(new[] { s.P2.Id, s.P3.Id }, Ids(dao.Get(insp, new DateTime(2024, 4, 5), null, false, false, false)));
                Assert.Equal(new[] { s.P2.Id }, Ids(dao.Get(insp, new DateTime(2024, 4, 5), new DateTime(2024, 4, 5), false, false, false)));
                Assert.Equal(new[] { s.P1.Id }, Ids(dao.Get(insp, null, null, false, false, false, startDateProtocol: new DateTime(2024, 3, 1), endDateProtocol: new DateTime(2024, 3, 1))));
                Assert.Equal(new[] { s.P3.Id }, Ids(dao.Get(insp, null, null, false, false, false, startDateResolution: D.AddMonths(2).Date, endDateResolution: D.AddMonths(2).Date)));

                // Every filter at once (GetQueryAdministrativeViolationView): each placeholder must get its own value.
                Assert.Equal(new[] { s.P1.Id }, Ids(dao.Get(insp, D.Date, D.Date, true, false, false, protocolNo, new DateTime(2024, 3, 1), new DateTime(2024, 3, 1), resolutionNo,
                    new DateTime(2024, 3, 20), new DateTime(2024, 3, 20), s.Db.Article.Number, s.Punishment, s.Db.Person.Name, s.Owner, true)));

                var log = uow.DbSet<LogSelect>().Where(x => x.RegisterName == LogReportConsts.RegisterAdmPractice && x.Description == "Инспекция: " + insp.Id + ", c 05.03.2024 по 05.03.2024").ToList();
                Assert.Equal(2, log.Count);
            }
        }

        [Fact]
        public void ProtocolRegisterPagesAndLooksUpByPersonOperationAndDebt()
        {
            using (var uow = Db.New())
            {
                var s = new Set(uow);
                var id = s.Db.Inspectorate.Id;
                var dao = new AdministrativeViolationViewDAO(uow);

                // A sort expression that is not a plain column name is rejected with
                // ArgumentException before any SQL runs.
                Assert.Throws<ArgumentException>(() => AdministrativeViolationViewDAO.GetPaging("SELECT 1", 0, 10, "Id; DROP TABLE x"));
                int count;
                // Skip 0, take 2 gives P1 and P2 by operation date, while count reports all 3
                // rows. Skip 2 then gives P3.
                Assert.Equal(new[] { s.P1.Id, s.P2.Id }, Ids(dao.GetWithPaging(id, null, null, 0, 2, "OperationDate", out count)));
                Assert.Equal(3, count);
                Assert.Equal(new[] { s.P3.Id }, Ids(dao.GetWithPaging(id, null, null, 2, 2, "OperationDate", out count)));
                Assert.Equal(s.All, Ids(dao.GetWithPaging(id, null, null, 0, 10, null, out count)).OrderBy(x => x));
                // A filter on P2's day alone returns P2, and count becomes 1.
                Assert.Equal(new[] { s.P2.Id }, Ids(dao.GetWithPaging(id, D.AddMonths(1).Date, D.AddMonths(1).Date, 0, 10, "OperationDate", out count)));
                Assert.Equal(1, count);

                Assert.Equal(s.All, Ids(dao.GetByPersonNumber(s.Db.Person.PersonNumber)));
                // P1 is partly paid and P3 unpaid; P2 has no fine, so it is not listed.
                Assert.Equal(new[] { s.P1.Id, s.P3.Id }, Ids(dao.GetUnpaidByPersonNumber(s.Db.Person.PersonNumber).OrderBy(x => x.Id)));
                Assert.Equal(s.P1.Id, dao.GetByOperation(s.P1.Id).Id);
                Assert.Null(dao.GetByOperation(-1));
                Assert.Equal(1000m, dao.GetById(s.P1.Id).Paid);

                // Not paid by the end of the period: the deadline of p1 (04.05) must lie within it.
                var notPaid = dao.GetNotPaidAdmViolation(id, D, new DateTime(2024, 5, 4));
                Assert.Equal(new object[] { "ПН " + s.Dec1.ResolutionNumber, 3000m }, new object[] { Assert.Single(notPaid).ResolutionSerieNumber, notPaid[0].FineSum });
                Assert.Empty(dao.GetNotPaidAdmViolation(id, D, new DateTime(2024, 5, 3)));
            }
        }

        [Fact]
        public void WebRegistersPageFilterTotalAndMarkSelectedIds()
        {
            using (var uow = Db.New())
            {
                var s = new Set(uow);
                var insp = s.Db.Inspectorate;
                string protocolNo = s.P1.ProtocolNumber, resolutionNo = s.Dec1.ResolutionNumber;
                var sel = new List<long> { s.P1.Id };

                int count;
                var web = new AdministrativeViolationWebDAO(uow);
                // Ids in the selection list come back with IsChecked set. Only P1 is checked here.
                var rows = web.GetRegisterDataWithPaging(insp, null, null, false, false, null, null, null, null, null, null, null, null, null, null, false, 0, 10, "OperationDate", out count, sel);
                Assert.Equal(s.All, Ids(rows));
                Assert.Equal(3, count);
                Assert.Equal(new[] { true, false, false }, rows.Select(x => x.IsChecked));
                // An inspectorate object with id -1 and no Code set, combined with every other
                // filter, returns only P1.
                rows = web.GetRegisterDataWithPaging(new Inspectorate { Id = -1 }, null, null, true, false, protocolNo, new DateTime(2024, 3, 1), null, resolutionNo, new DateTime(2024, 3, 20), null, s.Db.Article.Number, s.Punishment,
                    s.Db.Person.Name.ToLower(), s.Owner, true, 0, 10, "OperationDate", out count, null);
                Assert.Equal(new[] { s.P1.Id }, Ids(rows));

                ITotalCounter total;
                var view = new AdministrativeViolationViewWebDAO(uow);
                rows = view.GetRegisterDataWithPaging(insp, null, null, false, false, null, null, null, null, null, null, null, null, null, null, false, 0, 2, "OperationDate", out total, sel);
                Assert.Equal(new[] { s.P1.Id, s.P2.Id }, Ids(rows));
                Assert.True(rows[0].IsChecked);
                var t = Assert.IsType<AdministrativeViolationTotalCounter>(total);
                // The totals cover every matching row, not just the page of 2: count 3, fines 3000
                // + 500 = 3500 (P2 has none), paid 1000.
                Assert.Equal(new object[] { 3, 3500m, 1000m }, new object[] { t.Count, t.FineSum, t.Paid });
                rows = view.GetRegisterDataWithPaging(new Inspectorate { Id = -1 }, D.Date, D.Date, true, false, protocolNo, new DateTime(2024, 3, 1), new DateTime(2024, 3, 1), resolutionNo,
                    new DateTime(2024, 3, 20), new DateTime(2024, 3, 20), s.Db.Article.Number, s.Punishment, s.Db.Person.Name, s.Owner, true, 0, 10, "OperationDate", out total, null);
                Assert.Equal(new[] { s.P1.Id }, Ids(rows));

                // The mode "selectOnlyNotPayed" keeps the unpaid P1 and P3; without a mode all
                // three ids are returned.
                Assert.Equal(new[] { s.P1.Id, s.P3.Id }, view.GetSelectItemsId(insp, null, null, false, false, null, null, null, null, null, null, null, null, null, null, false, null, "", "", "selectOnlyNotPayed").OrderBy(x => x));
                Assert.Equal(s.All, view.GetSelectItemsId(insp, null, null, false, false, null, null, null, null, null, null, null, null, null, null, false, null, "", "", null).OrderBy(x => x));
                // The extra condition text "AND IsChecked = 1" together with the selection list
                // returns exactly the selected ids.
                Assert.Equal(sel, view.GetSelectItemsId(insp, null, null, false, false, null, null, null, null, null, null, null, null, null, null, false, sel, "", "AND IsChecked = 1", null));
                var number = s.Db.Person.PersonNumber;
                Assert.Equal(new[] { s.P1.Id, s.P3.Id }, view.GetIdSelectItemForCurrentPerson(number, null, "", "", "selectOnlyNotPayed").OrderBy(x => x));
                Assert.Equal(new[] { s.P3.Id }, view.GetIdSelectItemForCurrentPerson(number, new List<long> { s.P3.Id }, "", "AND IsChecked = 1", null));
            }
        }

        [Fact]
        public void StatisticsAndReportsReadTheirFunctions()
        {
            using (var uow = Db.New())
            {
                var s = new Set(uow);
                var id = s.Db.Inspectorate.Id;
                var dao = new AdministrativeViolationViewDAO(uow);

                // One row per month in the range: one protocol in each, with fine and paid sums of
                // 3000/1000, 0/0 for P2 which has no fine, and 500/0.
                var months = dao.GetCountByMonth(new DateTime(2024, 3, 1), new DateTime(2024, 5, 31), id);
                Assert.Equal(new (int, int, long, decimal?, decimal?)[] { (2024, 3, 1, 3000, 1000), (2024, 4, 1, 0, 0), (2024, 5, 1, 500, 0) }, months.Select(x => (x.Year, x.Month, x.ViolationsCount, x.PriceSum, x.PaidSum)));
                // A year with no protocols still gets a row with zeros. Year rows report Month as
                // 1.
                Assert.Equal(new (int, int, long, decimal?, decimal?)[] { (2023, 1, 0, 0, 0), (2024, 1, 3, 3500, 1000) },
                    dao.GetCountByYear(new DateTime(2023, 1, 1), new DateTime(2024, 12, 31), id).Select(x => (x.Year, x.Month, x.ViolationsCount, x.PriceSum, x.PaidSum)));

                // Overdue on 01.06: p1 only (p3 is due 04.07); an inspectorate with Code 0 reports all.
                var notPay = Assert.Single(dao.GetAdministrativeViolationNotPayReportView(id, new DateTime(2024, 6, 1)));
                Assert.Equal(new object[] { s.P1.Id, s.P1.ProtocolSerie + " " + s.P1.ProtocolNumber, 3000m, 1000m }, new object[] { notPay.Id, notPay.ProtocolSerieNumber, notPay.FineSum, notPay.Paid });
                // An inspectorate with Code 0 is added so the not-paid report can be run for it;
                // P1 must appear there too.
                var zero = new Inspectorate { Name = "Все", Code = 0 };
                uow.DbSet<Inspectorate>().Add(zero);
                uow.SaveChanges();
                Assert.Contains(s.P1.Id, Ids(dao.GetAdministrativeViolationNotPayReportView(zero.Id, new DateTime(2024, 6, 1)), x => x.Id));

                // P1 is the only protocol of the set with a confiscated licence, so it is the
                // single row; a null inspectorate still includes it.
                var dep = Assert.Single(dao.GetDeprivationReport(id, new DateTime(2024, 6, 1)));
                Assert.Equal(new object[] { s.P1.Id, "ВУ", s.P1.CertificateNumber }, new object[] { dep.Id, dep.CertificateSerie, dep.CertificateNumber });
                Assert.Contains(s.P1.Id, Ids(dao.GetDeprivationReport(null, new DateTime(2024, 6, 1)), x => x.Id));

                // The period ends on p3's decision day (05.05 10:00), which counts up to its end.
                var penalty = dao.GetPenaltyReport(id, new DateTime(2024, 3, 1), new DateTime(2024, 5, 5));
                Assert.Equal(new (long, decimal?, decimal?)[] { (s.P1.Id, 3000, 1000), (s.P3.Id, 500, 0) }, penalty.OrderBy(x => x.Id).Select(x => (x.Id, x.FineSum, x.Paid)));
                IAdministrativeViolationViewDAO half = dao;
                // P1's decision has the half-sum flag and its resolution falls on that day. The
                // call goes through the interface type.
                Assert.Equal(new[] { s.P1.Id }, Ids(half.GetHalfSumAdmViolation(id, new DateTime(2024, 3, 20), new DateTime(2024, 3, 20)), x => x.Id));

                var control = Assert.Single(dao.ReportControlViolations(new DateTime(2024, 3, 1), new DateTime(2024, 5, 5)), x => x.InspectorateName == s.Db.Inspectorate.Name);
                // Three protocols but two decisions, since P2 has none. Fine and paid sums are
                // 3500 and 1000.
                Assert.Equal(new object[] { 3L, 2L, 3500m, 1000m }, new object[] { control.ViolationsCount, control.DecisionsCount, control.FineSum, control.Paid });

                // GEPS: unpaid / paid protocols dated after the month that lies region option 300 / 301 months back
                // (options shared by all tests: added as 12 and 13 when missing, else read as they are).
                int v300 = Option(uow, 300, "12"), v301 = Option(uow, 301, "13");
                // One protocol now, one a month ago, and one at D, first unpaid and then fully
                // paid.
                var dates = new[] { DateTime.Now, DateTime.Now.AddMonths(-1), D };
                var unpaid = dates.Select(d => s.Db.Protocol(uow, d, 700).Id).ToArray();
                var paid = dates.Select(d => s.Db.Protocol(uow, d, 700, 700).Id).ToArray();
                // Months are compared as Year*12+Month. With v = 12, the threshold is the same
                // month one year ago; the current and previous months pass, and D passes only if
                // its month is later than that threshold.
                Func<int, long[], long[]> window = (v, ids) => ids.Where((x, i) => dates[i].Year * 12 + dates[i].Month > DateTime.Now.AddMonths(-v).Year * 12 + DateTime.Now.AddMonths(-v).Month).ToArray();
                // Protocols left by other tests are filtered out so only this test's ids are
                // compared.
                Assert.Equal(window(v300, unpaid), Ids(dao.GetNotPaidAdmViolationForGEPS(), x => x.Id).Where(x => unpaid.Contains(x) || paid.Contains(x)).OrderBy(x => x));
                Assert.Equal(window(v301, paid), Ids(dao.GetPaidAdmViolationForGEPS(), x => x.Id).Where(x => unpaid.Contains(x) || paid.Contains(x)).OrderBy(x => x));
            }
        }

        [Fact]
        public void FormKoAP6FillsCellsFromReportKCH6Sub()
        {
            using (var uow = Db.New())
            {
                // Two protocols of a physical person on "ч.1 ст. 19.22": k1 decided in April (punishment type 3,
                // considered in the inspectorate, fine 3000), k2 with its decision abolished by a higher authority in May.
                var db = new Db(uow);
                // The article number is changed so that the form finds these protocols under the
                // article it counts.
                db.Article.Number = "ч.1 ст. 19.22";
                uow.SaveChanges();
                var k1 = db.Protocol(uow, D, 3000);
                var k2 = db.Protocol(uow, D, 100);
                k1.ProtocolSolution_Id = ProtocolSolutionConsts.ConsideredInIGTN;
                k1.AdministrationViolationDecision.ResolutionCreatingDateTime = new DateTime(2024, 4, 10);
                k1.AdministrationViolationDecision.PunishmentType_Id = 3;
                k2.AdministrationViolationDecision.AbolitionDate = new DateTime(2024, 5, 15, 16, 0, 0);
                k2.AdministrationViolationDecision.PunishmentAbolitionReason_Id = PunishmentAbolitionReasonConsts.HigherAuthority;
                uow.SaveChanges();
                var id = db.Inspectorate.Id;
                var dao = new AdministrativeViolationReportDAO(uow);
                DateTime mar = new DateTime(2024, 3, 1), may = new DateTime(2024, 5, 15);

                var form = dao.ReportKCH6(id, mar, may);
                // Every row and column pair appears once in the form.
                Assert.All(form.GroupBy(x => new { x.Row, x.Column }), g => Assert.Single(g));
                Func<int, int, decimal> cell = (r, c) => form.Single(x => x.Row == r && x.Column == c).Value;
                // Expected cell values for the two protocols. Cell (31, 3) counts both of them,
                // and (54, 3) holds k1's fine of 3000.
                Assert.Equal(new[] { 2m, 0m, 1m, 3000m, 1m, 0m, 0m }, new[] { cell(31, 3), cell(31, 2), cell(47, 3), cell(54, 3), cell(59, 3), cell(59, 2), cell(40, 2) });

                // Row 7 must have columns numbered 1 up to the count with no gaps, all carrying
                // row number 7.
                var row = dao.ReportKCH6Inspectorate(7, 1, id, mar, may);
                Assert.Equal(Enumerable.Range(1, row.Count), row.Select(x => x.Column));
                Assert.All(row, x => Assert.Equal(7, x.Row));
                Func<int, decimal> col = c => row.Single(x => x.Column == c).Value;
                Assert.Equal(new[] { 2m, 1m, 3000m, 1m, 0m }, new[] { col(20), col(39), col(49), col(53), col(52) });

                // Date type 1 / 2 / 3: protocol / resolution / abolition date; punishment type 2: the abolition reason.
                var april = new DateTime(2024, 4, 1);
                var apr = dao.ReportKCH6Sub(id, april, new DateTime(2024, 4, 10), 1, db.Article.Number, null, null, 2, 2);
                Assert.Equal(new object[] { 1L, 3000m }, new object[] { apr.Count, apr.Sum });
                // When the trailing arguments are left at their defaults, April gives a count of
                // 0.
                Assert.Equal(0, dao.ReportKCH6Sub(id, april, new DateTime(2024, 4, 30), 1, db.Article.Number).Count);
                // Abolition on k2's day with the higher-authority reason counts 1; the court
                // reason counts 0.
                Assert.Equal(1, dao.ReportKCH6Sub(id, may, may, 1, "", PunishmentAbolitionReasonConsts.HigherAuthority, null, 3, 0, 2).Count);
                Assert.Equal(0, dao.ReportKCH6Sub(id, may, may, 1, "", PunishmentAbolitionReasonConsts.OnCourt, null, 3, 0, 2).Count);
            }
        }

        [Fact]
        public void FsspRegisterReadsByDecisionAndDeletesTheProtocolBehindTheRow()
        {
            using (var uow = Db.New())
            {
                var s = new Set(uow);
                var dao = new AdministrativeViolationForFsspViewDAO(uow);
                // The FSSP row is looked up by P3's decision. P1 is not moved to FSSP, so a lookup
                // by its decision throws.
                var row = dao.GetByDecisionId(s.P3.AdministrationViolationDecision.Id);
                Assert.Equal(new object[] { s.P3.Id, 500m, 0m, s.Db.Inspectorate.Id }, new object[] { row.Id, row.FineSum, row.Paid, row.Inspectorate_Id });
                Assert.Throws<InvalidOperationException>(() => dao.GetByDecisionId(s.Dec1.Id));

                // A prescription of the same person is added to check that deleting the FSSP row
                // removes only the protocol.
                var prescription = new AdministrativePrescription { OperationDate = D, Person_Id = s.Db.Person.Id };
                uow.DbSet<AdministrativePrescription>().Add(prescription);
                uow.SaveChanges();
                // The row id is the protocol's id, so the delete removes P3 itself. The check runs
                // in another unit of work.
                dao.DeleteAndCommit(row.Id);
                using (var other = Db.New())
                {
                    Assert.False(other.DbSet<Protocol>().Any(x => x.Id == s.P3.Id));
                    Assert.True(other.DbSet<AdministrativePrescription>().Any(x => x.Id == prescription.Id));
                }
            }
        }
    }
}

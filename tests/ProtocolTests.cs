/*
 * Integration tests for the administrative violation DAOs, run against the database through units
 * of work. Most tests build protocols in one unit of work, call a DAO in a second one opened in a
 * using block, and then read the stored rows back through Fresh, raw SQL via Count, or yet another
 * unit of work. Reading this way means the assertions see what was written rather than entities
 * still tracked by the unit of work that created them. Ids and Numbers turn results into sorted
 * arrays so a whole outcome can be compared in one Assert.Equal.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Core.Data.Domain.EPGU.Arguments;
using IS.DaldeNia.DAL.AdministrativeViolation.Helper;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Consts;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using IS.DaldeNia.Platform.DAL.Common;
using Xunit;
using Violation = IS.DaldeNia.Core.Data.AdministrativeViolation;

namespace IS.DaldeNia.DAL.AdministrativeViolation.Tests
{
    /// <summary>
    /// Protocols: save, read, delete, overdue fines, duplicate decisions, performance date, links to
    /// prescriptions and presentments, decisions, notifications and the deprivation check.
    /// </summary>
    public class ProtocolTests
    {
        /// <summary>
        /// The time of day is fixed at 10:00 so that date arithmetic in the tests has a known
        /// result. For example, Day.AddHours(2) is 12:00 on the same day and Day.Date.AddHours(8)
        /// is 08:00, which the notification period test depends on.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2024, 3, 5, 10, 0, 0);

        /// <summary>
        /// Runs raw SQL with {0}-style placeholders and reads a single long. Single() throws unless
        /// exactly one row comes back, so it suits COUNT(*) queries and also the INSERT ...
        /// RETURNING 1 statement, where it forces the statement to run.
        /// </summary>
        private static long Count(UnitOfWork uow, string sql, params object[] values)
        {
            return uow.ExecuteQuery<long>(sql, values).Single();
        }

        /// <summary>
        /// Ids are sorted ascending, so callers compare against arrays written in ascending order.
        /// An expected array such as { a.Id, b.Id } therefore matches only when a received the
        /// smaller id.
        /// </summary>
        private static long[] Ids(IEnumerable<Violation> protocols)
        {
            return protocols.Select(x => x.Id).OrderBy(x => x).ToArray();
        }

        /// <summary>
        /// Reads in its own unit of work, disposed straight after the query, with the decision and
        /// charges eagerly included. The values returned are the stored state, not edits still
        /// pending on the caller's tracked entities. Single throws when the id has no row.
        /// </summary>
        private static Violation Fresh(long id)
        {
            using (var uow = Db.New())
                return uow.DbSet<Violation>().Include(x => x.AdministrationViolationDecision).Include(x => x.PaidAction).Single(x => x.Id == id);
        }

        /// <summary>
        /// Four slots: protocol serie and number, then resolution serie and number. When the
        /// decision is null the last two slots hold null, so a protocol without a decision can
        /// still be compared as a whole array.
        /// </summary>
        private static string[] Numbers(Violation p)
        {
            var d = p.AdministrationViolationDecision;
            return new[] { p.ProtocolSerie, p.ProtocolNumber, d == null ? null : d.ResolutionSerie, d == null ? null : d.ResolutionNumber };
        }

        [Fact]
        public void SaveCopiesSerieAndNumberFromDocumentsNewAndEdit()
        {
            // These are declared outside the using block because they are asserted after the first
            // unit of work has been disposed.
            Violation p, legal;
            string error;
            long inspectorId, inspectorateId;
            using (var uow = Db.New())
            {
                var db = new Db(uow);
                p = db.Protocol(uow, Day, 3000);
                inspectorId = db.Inspector.Id;
                inspectorateId = db.Inspectorate.Id;
                // A legal-person protocol form, typed only through the navigation property.
                legal = new Violation { OperationDate = Day, Person_Id = db.Person.Id, ProtocolSerie = "old", ProtocolNumber = "old" };
                var doc = Db.Document(0, "ЮЛ", "77");
                doc.SpecialDocumentType_Id = null;
                doc.SpecialDocumentType = uow.DbSet<SpecialDocumentType>().Find(PlatformSpecialDocumentTypeConsts.ProtocolJuridical);
                legal.OperationSpecialDocument.Add(doc);
                new AdministrativeViolationDAO(uow).SaveWithoutPayment(legal, db.Inspector.Id, false, out error);
                Assert.Null(error);
            }
            var docs = p.OperationSpecialDocument.OrderBy(x => x.SpecialDocumentType_Id).Select(x => x.SpecialDocument).ToList();
            var saved = Fresh(p.Id);
            // The expected series are fixed ("АА", "ПН") while the numbers come from the attached
            // documents. The saved Inspector_Id must be the id passed to SaveWithoutPayment.
            Assert.Equal(new[] { "АА", docs[0].Number, "ПН", docs[1].Number }, Numbers(saved));
            Assert.Equal(inspectorId, saved.Inspector_Id);
            // The licence stand-in refuses numbering: no number is assigned.
            Assert.Null(saved.Number ?? saved.NumberInYear?.ToString() ?? saved.AdministrationViolationDecision.Number);
            Assert.Equal(new[] { "ЮЛ", "77", null, null }, Numbers(Fresh(legal.Id)));

            using (var uow = Db.New())
            {
                // A second inspector in the same inspectorate, named with a unique suffix. The
                // edit below must switch the protocol's inspector to this one.
                var inspector = uow.DbSet<Inspector>().Add(new Inspector { Name = "Другой " + Db.Unique(), Inspectorate_Id = inspectorateId });
                uow.SaveChanges();
                var dao = new AdministrativeViolationDAO(uow);
                var edit = dao.GetById(p.Id);
                edit.OperationSpecialDocument.Clear();
                dao.SaveWithoutPayment(edit, inspector.Id, true, out error);
                Assert.Null(error);
                var edited = Fresh(p.Id);
                Assert.Equal(new string[4], Numbers(edited));
                Assert.Equal(inspector.Id, edited.Inspector_Id);
            }
        }

        [Fact]
        public void ReadsProtocolsByIdWorkOnlineRevisionPersonAndInspectorate()
        {
            using (var uow = Db.New())
            {
                var db = new Db(uow);
                long workOnline = Db.Unique(), revision = Db.Unique();
                var a = db.Protocol(uow, Day, 3000, 1000);
                a.WorkOnLine_Id = workOnline;
                a.RevisionViolation_Id = revision;
                a.SubmittedDocument.Add(new SubmittedDocument { Name = "Паспорт" });
                var b = db.Protocol(uow, Day.AddDays(1));
                b.WorkOnLine_Id = workOnline;
                uow.SaveChanges();
                new Db(uow).Protocol(uow, Day);

                // The same checks run against both the desktop and web DAO classes, each in its
                // own unit of work, so nothing is answered from uow's tracked entities.
                foreach (var web in new[] { false, true })
                    using (var other = Db.New())
                    {
                        var dao = web ? new AdministrativeViolationWebDAO(other) : new AdministrativeViolationDAO(other);
                        // Documents (with their blocks), charges with payments and submitted documents
                        // reach the protocol through the unit of work.
                        var read = dao.GetById(a.Id);
                        Assert.Equal(db.Inspectorate.Name, read.Inspector.Inspectorate.Name);
                        Assert.Equal(3000m, read.AdministrationViolationDecision.FineSum);
                        // Exactly two of the protocol's documents must arrive with a loaded block
                        // whose Serie is set.
                        Assert.Equal(2, read.OperationSpecialDocument.Count(x => x.SpecialDocument.SpecialDocumentBlock.Serie != null));
                        Assert.Equal(1000m, Assert.Single(Assert.Single(read.PaidAction).Payment).Price);
                        Assert.Equal("Паспорт", Assert.Single(read.SubmittedDocument).Name);
                        Assert.Null(dao.GetById(-1));
                    }

                using (var other = Db.New())
                {
                    var dao = new AdministrativeViolationWebDAO(other);
                    var all = dao.GetByIdWithAllProperties(b.Id);
                    Assert.Equal(db.Person.Name, all.Person.Name);
                    Assert.Single(all.OperationSpecialDocument);
                    Assert.Throws<InvalidOperationException>(() => dao.GetByIdWithAllProperties(-1));
                    Assert.Equal(db.Article.Number, dao.GetByIdForUpdateRevisionViolation(a.Id).AdministrationViolationDecision.ArticleViolations.Number);
                    Assert.Equal(a.Id, dao.GetByRevisionViolation(revision).Id);
                    Assert.Null(dao.GetByRevisionViolation(-1));
                    Assert.Equal(db.Inspectorate.Id, dao.GetByRevisionViolationId(revision).Inspector.Inspectorate.Id);
                    var both = new[] { a.Id, b.Id };
                    Assert.Equal(both, Ids(dao.GetByWorkOnline(workOnline)));
                    var shortRead = dao.GetByWorkOnlineShortIncludes(workOnline);
                    Assert.Equal(both, Ids(shortRead));
                    // The short-includes read must still load ArticleViolations.TypePerson; it is
                    // expected to have id 1 for both protocols.
                    Assert.All(shortRead, x => Assert.Equal(1L, x.ArticleViolations.TypePerson.Id));
                    // The unknown id -1 is ignored rather than causing a failure.
                    Assert.Equal(both, Ids(dao.GetByIds(new List<long> { a.Id, b.Id, -1 })));
                    // The ?? means the assertion passes only if both the empty list and a null
                    // list give null, not an empty result.
                    Assert.Null(dao.GetByIds(new List<long>()) ?? dao.GetByIds(null));
                    Assert.Equal(both, Ids(dao.AdministrativeViolationViolationByPersonId(db.Person.Id)));
                    Assert.Equal(db.Person.PersonNumber, dao.GetPersonById(b.Id).PersonNumber);
                    Assert.Equal(2, dao.GetTotalCount(db.Inspectorate.Id));
                    // The count is a lower bound because the null filter also counts protocols
                    // left in the database by other tests.
                    Assert.True(dao.GetTotalCount(null) >= 3);
                }
            }
        }

        [Fact]
        public void DeleteRemovesScansDecisionAndChargeReference()
        {
            using (var uow = Db.New())
            {
                var db = new Db(uow);
                // Three delete paths are tested: DeleteAndCommit on the DAO, DeleteAndCommit on
                // the view DAO, and Delete followed by an explicit SaveChanges. Each one must
                // leave the same rows removed.
                var ways = new Action<UnitOfWork, long>[]
                {
                    (u, id) => new AdministrativeViolationDAO(u).DeleteAndCommit(id),
                    (u, id) => new AdministrativeViolationViewDAO(u).DeleteAndCommit(id),
                    (u, id) => { new AdministrativeViolationDAO(u).Delete(id); u.SaveChanges(); }
                };
                foreach (var way in ways)
                {
                    // A new protocol with a fine of 500 is made on each pass, so every delete path
                    // works on its own rows.
                    var p = db.Protocol(uow, Day, 500);
                    long decision = p.AdministrationViolationDecision.Id;
                    var scans = uow.DbSet<Photocopy>();
                    // One scan is tied to the protocol, and four are tied to the decision under
                    // the decision-related types.
                    scans.Add(new Photocopy { Object_Id = p.Id, ObjectType = "Protocol" });
                    foreach (var type in new[] { "Decision", "JudgesDecisionBanRegistration", "DecisionOfArestThings", "DecisionOfAbolitionBanRegistration" })
                        scans.Add(new Photocopy { Object_Id = decision, ObjectType = type });
                    var kept = scans.Add(new Photocopy { Object_Id = decision, ObjectType = "Protocol" });
                    uow.DbSet<GISGMPChargeReference>().Add(new GISGMPChargeReference { Operation_Id = p.Id });
                    uow.SaveChanges();

                    // The delete runs in another unit of work. The checks then use raw SQL through
                    // uow, so rows cached in uow cannot hide the outcome.
                    using (var other = Db.New()) way(other, p.Id);

                    Assert.Equal(0, Count(uow, "SELECT COUNT(*) FROM OperationSet WHERE Id = {0}", p.Id));
                    Assert.Equal(0, Count(uow, "SELECT COUNT(*) FROM AdministrationViolationDecisionSet WHERE AdministrativeViolation_Id = {0}", p.Id));
                    // The query counts protocol-type scans on the protocol id plus every scan on
                    // the decision id except the kept one, and that total must be zero.
                    Assert.Equal(0, Count(uow, "SELECT COUNT(*) FROM PhotocopySet WHERE (Object_Id = {0} AND ObjectType = 'Protocol') OR (Object_Id = {1} AND Id <> {2})", p.Id, decision, kept.Id));
                    Assert.Equal(1, Count(uow, "SELECT COUNT(*) FROM PhotocopySet WHERE Id = {0}", kept.Id));
                    // The charge reference is checked only for the two DeleteAndCommit paths, not
                    // for the Delete plus SaveChanges path.
                    if (way != ways[2]) Assert.Equal(0, Count(uow, "SELECT COUNT(*) FROM GISGMPChargeReferenceSet WHERE Operation_Id = {0}", p.Id));
                }
                // Delete with an id that has no row throws InvalidOperationException.
                Assert.Throws<InvalidOperationException>(() => new AdministrativeViolationDAO(uow).Delete(-1));
            }
        }

        [Fact]
        public void CheckPersonViolationsListsOverdueUnderpaidProtocols()
        {
            using (var uow = Db.New())
            {
                var db = new Db(uow);
                // This is set relative to DateTime.Today, so the outcome does not depend on the
                // run date. Old plus the 60 days expected in the message lands 40 days before
                // today, so those protocols are overdue.
                var old = DateTime.Today.AddDays(-100);
                // The cases are: fully unpaid (3000), partly paid (2000 with 1500 paid), fully
                // paid (1000), a recent 4000 fine not yet due, and an old protocol with no fine
                // argument. Only the first two are expected in the text.
                var unpaid = db.Protocol(uow, old, 3000);
                var part = db.Protocol(uow, old, 2000, 1500);
                db.Protocol(uow, old, 1000, 1000);
                db.Protocol(uow, DateTime.Today, 4000);
                db.Protocol(uow, old);
                var dao = new AdministrativeViolationDAO(uow);

                // The result is expected to be a header line followed by one line per overdue
                // protocol, separated by Environment.NewLine: here 3 lines for 2 protocols.
                var lines = dao.CheckPersonViolations(db.Person.Id).Split(Environment.NewLine);
                Assert.Equal(3, lines.Length);
                Assert.Equal("По лицу имеются неоплаченные штрафы:", lines[0]);
                foreach (var p in new[] { unpaid, part })
                    Assert.Contains(string.Format("Протокол №{0} {1}, статья {2}, срок оплаты {3:dd.MM.yyyy}, сумма штрафа {4:0.00} руб.",
                        p.ProtocolSerie, p.ProtocolNumber, db.Article.Number, old.AddDays(60), p.AdministrationViolationDecision.FineSum), lines);
                // A person with no protocols gets null, not an empty string.
                Assert.Null(dao.CheckPersonViolations(new Db(uow).Person.Id));
            }
        }

        [Fact]
        public void IsDoubleDecisionLoadsEveryDecisionOfTheProtocol()
        {
            using (var uow = Db.New())
            {
                var p = new Db(uow).Protocol(uow, Day, 100);
                Assert.False(new AdministrativeViolationDAO(uow).IsDoubleDecision(p.Id));
                // A second decision row for the same protocol is inserted with raw SQL. RETURNING
                // 1 gives Count the single row it reads. The check then runs in a new unit of work
                // so both decisions are loaded from the database.
                Count(uow, "INSERT INTO AdministrationViolationDecisionSet (IsHalfFineSum, AdministrativeViolation_Id) VALUES (false, {0}) RETURNING 1", p.Id);
                using (var other = Db.New())
                    Assert.True(new AdministrativeViolationDAO(other).IsDoubleDecision(p.Id));
            }
        }

        [Fact]
        public void UpdatePerfomanceDateHalvesTheSingleChargeOnce()
        {
            using (var uow = Db.New())
            {
                var db = new Db(uow);
                var single = db.Protocol(uow, Day, 3000);
                var two = db.Protocol(uow, Day, 3000);
                // The second protocol gets an extra charge of 700 next to the 3000 fine, giving
                // two charges.
                two.PaidAction.Add(new PaidAction { Price = 700 });
                uow.SaveChanges();
                var dao = new AdministrativeViolationDAO(uow);

                // With false, only the performance date changes; the 3000 price and the half-sum
                // flag stay as they were.
                dao.UpdatePerfomanceDate(single.Id, Day.AddDays(3), false);
                var read = Fresh(single.Id);
                Assert.Equal(Day.AddDays(3), read.AdministrationViolationDecision.PerfomanceDate);
                Assert.Equal(3000m, read.PaidAction.Single().Price);
                Assert.False(read.AdministrationViolationDecision.IsHalfFineSum);

                dao.UpdatePerfomanceDate(single.Id, Day.AddDays(4), true);
                dao.UpdatePerfomanceDate(single.Id, Day.AddDays(5), true);
                read = Fresh(single.Id);
                Assert.Equal(Day.AddDays(5), read.AdministrationViolationDecision.PerfomanceDate);
                Assert.Equal(1500m, read.PaidAction.Single().Price);
                Assert.True(read.AdministrationViolationDecision.IsHalfFineSum);

                // With two charges only the flag is set.
                dao.UpdatePerfomanceDate(two.Id, Day, true);
                read = Fresh(two.Id);
                Assert.True(read.AdministrationViolationDecision.IsHalfFineSum);
                Assert.Equal(new[] { 700m, 3000m }, read.PaidAction.Select(x => x.Price).OrderBy(x => x));
            }
        }

        [Fact]
        public void LinksProtocolsToPrescriptionsAndPresentments()
        {
            using (var uow = Db.New())
            {
                var db = new Db(uow);
                // The official person comes from a separate Db instance, so it is a different
                // person from the protocol's.
                var official = new Db(uow).Person;
                var physical = db.Protocol(uow, Day);
                var legal = db.Protocol(uow, Day);
                legal.TypePerson_Id = 4;
                uow.SaveChanges();
                string error;
                // Both records are saved as done and with a position, so the test can see whether
                // linking resets these fields.
                var prescription = new AdministrativePrescription { OperationDate = Day, Person_Id = db.Person.Id, IsDone = true, OfficialPersonPosition = "Директор" };
                new AdministrativePrescriptionDAO(uow).SaveWithoutPayment(prescription, db.Inspector.Id, false, out error, 0);
                var presentment = new Presentment { OperationDate = Day, Person_Id = db.Person.Id, IsDone = true, OfficialPersonPosition = "Директор" };
                new PresentmentDAO(uow).SaveWithoutPayment(presentment, db.Inspector.Id, false, out error, 0);

                using (var other = Db.New())
                {
                    // AddLinkToProtocol returns null on success and a message on failure; the
                    // official person argument may be left out.
                    Assert.Null(new AdministrativePrescriptionDAO(other).AddLinkToProtocol(prescription.Id, physical.Id, official.Id));
                    Assert.Null(new PresentmentDAO(other).AddLinkToProtocol(presentment.Id, physical.Id, official.Id));
                    Assert.Null(new PresentmentDAO(other).AddLinkToProtocol(presentment.Id, legal.Id));
                    // An unknown prescription id is reported as a returned message containing
                    // LINQ's "no elements" text rather than thrown.
                    Assert.Contains("Sequence contains no elements", new AdministrativePrescriptionDAO(other).AddLinkToProtocol(-1, physical.Id));
                    Assert.NotNull(new PresentmentDAO(other).AddLinkToProtocol(presentment.Id, -1));
                }
                using (var other = Db.New())
                {
                    var dao = new AdministrativeViolationDAO(other);
                    var p = other.DbSet<AdministrativePrescription>().Single(x => x.Id == prescription.Id);
                    var r = other.DbSet<Presentment>().Single(x => x.Id == presentment.Id);
                    // After linking, IsDone is false on both records, OfficialPerson_Id holds the
                    // given official, and OfficialPersonPosition is cleared.
                    Assert.False(p.IsDone || r.IsDone);
                    Assert.Equal(new long?[] { official.Id, official.Id }, new[] { p.OfficialPerson_Id, r.OfficialPerson_Id });
                    Assert.Null(p.OfficialPersonPosition ?? r.OfficialPersonPosition);

                    var byPrescription = dao.GetByPrescription(prescription.Id, db.Person.Id, 1);
                    Assert.Equal(physical.Id, byPrescription.Id);
                    // Asking with type 4 finds nothing, because the linked protocol reached with
                    // type 1 is the physical one.
                    Assert.Null(dao.GetByPrescription(prescription.Id, db.Person.Id, 4));
                    Assert.Equal(physical.Id, dao.GetByPresentment(presentment.Id, db.Person.Id, 1).Id);
                    // The lookup argument is 6 minus the stored type: a stored 2 is found with 4,
                    // 3 with 3, and 4 with 2. A new unit of work per pass reads the type just
                    // saved through uow.
                    foreach (var type in new long[] { 2, 3, 4 })
                    {
                        legal.TypePerson_Id = type;
                        uow.SaveChanges();
                        using (var fresh = Db.New())
                            Assert.Equal(legal.Id, new AdministrativeViolationDAO(fresh).GetByPresentment(presentment.Id, db.Person.Id, 6 - type).Id);
                    }

                    Assert.Null(new AdministrativePrescriptionDAO(other).DeleteLinkToProtocolOfficial(prescription.Id, byPrescription));
                    Assert.Null(new PresentmentDAO(other).DeleteLinkToProtocolOfficial(presentment.Id, dao.GetByPresentment(presentment.Id, db.Person.Id, 3)));
                    Assert.Null(dao.DeleteLinkToPresentment(dao.GetByPresentment(presentment.Id, db.Person.Id, 1)));
                }
                using (var other = Db.New())
                {
                    Assert.Null(other.DbSet<AdministrativePrescription>().Single(x => x.Id == prescription.Id).OfficialPerson_Id);
                    Assert.Null(other.DbSet<Presentment>().Single(x => x.Id == presentment.Id).OfficialPerson_Id);
                    Assert.All(other.DbSet<Violation>().Where(x => x.Id == physical.Id || x.Id == legal.Id).ToList(),
                        x => Assert.Null(x.AdministrativePrescription_Id ?? x.Presentment_Id));

                    // On failure: the full message, the update error and its inner cause one a line.
                    var ghost = other.DbSet<Violation>().Attach(new Violation { Id = -Db.Unique(), AdministrativePrescription_Id = prescription.Id });
                    var message = new AdministrativeViolationDAO(other).DeleteLinkToPrescription(ghost).Split(Environment.NewLine);
                    Assert.Equal(2, message.Length);
                    Assert.All(message, x => Assert.Contains("unexpected number of rows (0)", x));
                }
            }
        }

        [Fact]
        public void DecisionsByProtocolIdAndInspectorate()
        {
            using (var uow = Db.New())
            {
                var db = new Db(uow);
                var a = db.Protocol(uow, Day, 3000);
                var bare = db.Protocol(uow, Day);
                var foreign = new Db(uow).Protocol(uow, Day, 100);
                var decision = a.AdministrationViolationDecision;
                decision.PunishmentType = new PunishmentType { Name = "Штраф " + Db.Unique() };
                decision.PunishmentAbolitionReason_Id = 2;
                uow.SaveChanges();

                using (var other = Db.New())
                {
                    var dao = new AdministrationViolationDecisionDAO(other);
                    Assert.Equal(a.Id, Assert.Single(dao.GetByOperation(a.Id)).AdministrativeViolation.Id);
                    // The bare protocol has no decision: GetByOperation returns an empty list,
                    // while GetByAdmViolation throws.
                    Assert.Empty(dao.GetByOperation(bare.Id));
                    Assert.Equal(decision.Id, dao.GetByAdmViolation(a.Id).Id);
                    Assert.Throws<InvalidOperationException>(() => dao.GetByAdmViolation(bare.Id));
                    Assert.Equal(db.Inspectorate.Name, dao.GetByItForFSSP(decision.Id).AdministrativeViolation.Inspector.Inspectorate.Name);
                    Assert.Null(dao.GetByItForFSSP(-1));
                    var items = dao.GetByAdmViolationWithItems(a.Id);
                    Assert.Equal(new[] { decision.PunishmentType.Name, "Судом" }, new[] { items.PunishmentType.Name, items.PunishmentAbolitionReason.Name });
                    // Exactly one decision for db's inspectorate, since bare has none and foreign
                    // belongs to another inspectorate.
                    var mine = Assert.Single(dao.GetForInspectorate(db.Inspectorate.Id));
                    Assert.Equal(decision.PunishmentType.Name, mine.PunishmentType.Name);
                    var all = dao.GetForInspectorate(null).Select(x => x.Id).ToList();
                    Assert.Contains(decision.Id, all);
                    Assert.Contains(foreign.AdministrationViolationDecision.Id, all);
                }
            }
        }

        [Fact]
        public void NotificationsByIdProtocolNumberAndPagedSearch()
        {
            using (var uow = Db.New())
            {
                var db = new Db(uow);
                var p = db.Protocol(uow, Day);
                var stranger = new Db(uow);
                // The base is multiplied by 10 and pre-incremented on each add, so the numbers are
                // distinct and n3's number can be searched exactly.
                long number = Db.Unique() * 10;
                Func<Inspector, long, DateTime, AdministrativeNotification> add = (inspector, person, date) => uow.DbSet<AdministrativeNotification>().Add(
                    new AdministrativeNotification { Inspector = inspector, Person_Id = person, NotificationDate = date, NotificationNumber = ++number });
                // n1 at 08:00 on Day, linked to protocol p.
                var n1 = add(db.Inspector, db.Person.Id, Day.Date.AddHours(8));
                n1.AdministrativeViolation = p;
                // n2 at 20:00 on the next day; n3 five days on, outside the searched period.
                var n2 = add(db.Inspector, db.Person.Id, Day.AddDays(1).Date.AddHours(20));
                var n3 = add(db.Inspector, db.Person.Id, Day.AddDays(5));
                // Each of these fails one filter only: inspectorate, person, search by inspector name.
                add(new Inspector { Name = db.Inspector.Name + " (другой)", Inspectorate = stranger.Inspectorate }, db.Person.Id, Day);
                add(db.Inspector, stranger.Person.Id, Day);
                add(new Inspector { Name = "Коллега", Inspectorate_Id = db.Inspectorate.Id }, db.Person.Id, Day);
                uow.SaveChanges();

                using (var other = Db.New())
                {
                    var dao = new AdministrativeNotificationWebDAO(other);
                    Assert.Equal(db.Inspector.Name, dao.GetById(n1.Id).Inspector.Name);
                    Assert.Throws<ApplicationException>(() => dao.GetById(-1));
                    Assert.Equal(n1.Id, dao.GetByAdministrativeViolation(p.Id).Id);
                    Assert.Null(dao.GetByAdministrativeViolation(-1));
                    Assert.True(dao.GetMaxNotificationNumber() >= number);

                    // Filled by each GetAllWithPaging call. Count holds the total of matching
                    // rows, not the page size.
                    ITotalCounter count = null;
                    var search = new Dictionary<string, SearchItem> { { "Inspector", new SearchItem { Value = db.Inspector.Name } } };
                    var searchType = new Dictionary<string, string> { { "Inspector", "Name" } };
                    // The dates widen to whole days: n1 (08:00 of the first day) and n2 (20:00 of the last) are in.
                    Func<int, string, List<AdministrativeNotification>> page = (n, sort) =>
                        dao.GetAllWithPaging(db.Person.Id, db.Inspectorate.Id, Day.AddHours(2), Day.AddDays(1), 1, n, sort, "Id", search, searchType, out count);
                    // Page size 1 and page n. n1 and n2 match, and n2's number is higher. With
                    // NotificationNumber DESC, page 1 is n2 and page 2 is n1. With no sort the
                    // fallback "Id" puts n2 second, because n2 was added later.
                    Assert.Equal(n1.Id, Assert.Single(page(2, "NotificationNumber DESC")).Id);
                    Assert.Equal(2, count.Count);
                    Assert.Equal(n2.Id, Assert.Single(page(1, "NotificationNumber DESC")).Id);
                    Assert.Equal(n2.Id, Assert.Single(page(2, null)).Id);

                    search = new Dictionary<string, SearchItem> { { "NotificationNumber", new SearchItem { Value = n3.NotificationNumber.ToString() } } };
                    // Searching by number alone, with every other filter null, must find exactly
                    // n3.
                    Assert.Equal(n3.Id, Assert.Single(dao.GetAllWithPaging(null, null, null, null, 10, 1, null, null, search, null, out count)).Id);
                    Assert.Equal(1, count.Count);
                    // Person -1 matches nothing: the list is empty and the count is 0.
                    Assert.Empty(dao.GetAllWithPaging(-1, null, null, null, 10, 1, null, null, null, null, out count));
                    Assert.Equal(0, count.Count);
                }
            }
        }

        [Fact]
        public void DeprivationFoundForConfiscatedLicenceNotYetReturned()
        {
            using (var uow = Db.New())
            {
                var db = new Db(uow);
                var p = db.Protocol(uow, Day, 5000);
                // The person is marked deprived and the protocol records a confiscated licence
                // with serie and number. All of these must hold for a match.
                db.Person.IsDeprivation = true;
                p.CertificateIsConfiscation = true;
                p.CertificateSerie = "77АА";
                p.CertificateNumber = 123456;
                var born = db.Person.BirthDate.Value;
                // The helper is given no unit of work, so pending edits are saved before each
                // query.
                Func<DateTime, long?> check = birth =>
                {
                    uow.SaveChanges();
                    // The name "Иванов Иван <n>" given in other case, spacing and punctuation.
                    var response = AdministrativeViolationHelper.CheckDeprivationByAdminPractice(new CheckDeprivationEPGUArgument
                        { Surname = "иванов-", FirstName = "(Иван)", MiddleName = db.Person.PersonNumber + " #'", BirthDate = birth });
                    // Code 3 must come exactly when an Id is returned.
                    Assert.Equal(response.Code == 3, response.Id.HasValue);
                    return response.Id;
                };

                Assert.Equal(p.Id, check(born));
                // A birth date one day off gives no match.
                Assert.Null(check(born.AddDays(1)));
                // A return date in the future still matches; one in the past does not.
                p.AdministrationViolationDecision.ReturnDate = DateTime.Now.AddDays(10);
                Assert.Equal(p.Id, check(born));
                p.AdministrationViolationDecision.ReturnDate = DateTime.Now.AddDays(-1);
                Assert.Null(check(born));
                p.AdministrationViolationDecision.ReturnDate = null;
                // With the return date cleared but no certificate number, there is no match.
                p.CertificateNumber = null;
                Assert.Null(check(born));
                // The licence is taken with the protocol, before any decision: no decision, no return date.
                var q = db.Protocol(uow, Day);
                q.CertificateIsConfiscation = true;
                q.CertificateSerie = "77КМ";
                q.CertificateNumber = 654321;
                // The protocol with no decision still matches.
                Assert.Equal(q.Id, check(born));
                db.Person.IsDeprivation = false;
                // Clearing IsDeprivation removes every match.
                Assert.Null(check(born));
            }
        }
    }
}

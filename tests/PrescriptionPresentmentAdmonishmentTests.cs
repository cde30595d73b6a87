/*
 * Exercises the DAOs of prescriptions, presentments and admonishments end to end on a real unit of
 * work. Each test builds its own Db fixture and saves operations through a DAO's
 * SaveWithoutPayment via Save, or writes rows directly via Saved where no DAO logic is under test.
 * It then reads the rows back through plain DAOs, view DAOs and web register DAOs, often from a
 * second unit of work. Objs and Spec turn violation objects into and out of compact "type:id"
 * text, so the merge test can compare whole sets as strings. Logged counts an inspectorate's
 * register log rows, to check which register calls write a log entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Core.Data.Infrastructure.ParamQuery.AdministrativeViolation;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Consts;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using IS.DaldeNia.Platform.DAL.Common;
using Xunit;
using Protocol = IS.DaldeNia.Core.Data.AdministrativeViolation;
using Doc = IS.DaldeNia.Platform.Core.Data.Consts.PlatformSpecialDocumentTypeConsts;

namespace IS.DaldeNia.DAL.AdministrativeViolation.Tests
{
    /// <summary>
    /// Prescriptions, presentments and admonishments: saving, lookups, registers over their views,
    /// the guarded presentment delete and the merge of violation objects with client edits.
    /// </summary>
    public class PrescriptionPresentmentAdmonishmentTests
    {
        /// <summary>
        /// Adds and saves an entity directly through its DbSet, bypassing any DAO rule; it is used
        /// for plain reference rows and for protocols whose DAO checks are not under test.
        /// </summary>
        private static T Saved<T>(UnitOfWork uow, T item) where T : class
        {
            uow.DbSet<T>().Add(item);
            uow.SaveChanges();
            return item;
        }

        /// <summary>
        /// Saves the way the DAO is used in the application. The person defaults to the fixture's
        /// person when none is set, and a document of docType is attached only when serie is not
        /// null, so passing null saves an operation with no special document of its own. The save
        /// must report no error.
        /// </summary>
        private static T Save<T>(AbstractOperationDAO<T> dao, Db db, T operation, long docType, string serie, string number) where T : Platform.Core.Data.Operation
        {
            operation.Person_Id = operation.Person_Id ?? db.Person.Id;
            if (serie != null) operation.OperationSpecialDocument.Add(Db.Document(docType, serie, number));
            string error;
            dao.SaveWithoutPayment(operation, db.Inspector.Id, false, out error, db.Person.PersonNumber);
            Assert.Null(error);
            return operation;
        }

        private static int Logged(string register, long inspectorateId)
        {
            using (var uow = Db.New())
            {
                // The trailing comma keeps a count for inspectorate 12 from also including rows
                // written for inspectorate 123.
                var text = "Инспекция: " + inspectorateId + ",";
                return uow.DbSet<LogSelect>().Count(x => x.RegisterName == register && x.Description.StartsWith(text));
            }
        }

        [Fact]
        public void PrescriptionIsSavedWithItsDocumentNumberAndReadByEveryLookup()
        {
            // revision and workOnline are fresh numbers used only as keys for the lookups to
            // search by; no revision or work row is created for them.
            long id, protocolId, revision = Db.Unique(), workOnline = Db.Unique();
            var number = Db.Unique().ToString();
            Db db;
            Person official;
            using (var uow = Db.New())
            {
                db = new Db(uow);
                official = Saved(uow, new Person { Name = "Должностное " + number, PersonNumber = Db.Unique() });
                var type = Saved(uow, new ViolationType { Name = "Вид " + number });
                var p = new AdministrativePrescription { OperationDate = new DateTime(2024, 4, 2), ArticleViolations_Id = db.Article.Id, TypePerson_Id = 1,
                    OfficialPerson_Id = official.Id, WorkOnLine_Id = workOnline, RevisionViolation_Id = revision };
                // A resolution document is added alongside the prescription document that Save
                // attaches, so the read-back expects two documents.
                p.OperationSpecialDocument.Add(Db.Document(Doc.Resolution, "ПН", "1"));
                p.PrescriptionObjectViolation.Add(new PrescriptionObjectViolation { TypeMachinery_Id = 1, Car_Id = 5, ViolationType_Id = type.Id });
                p.PaidAction.Add(new PaidAction { Price = 100 });
                p.SubmittedDocument.Add(new SubmittedDocument { Name = "Справка" });
                id = Save(new AdministrativePrescriptionDAO(uow), db, p, Doc.Prescription, "ПР", number).Id;
                // Saving copies the prescription document's serie and number onto the prescription
                // itself.
                Assert.Equal("ПР " + number, p.PrescriptionSerie + " " + p.PrescriptionNumber);
                var protocol = db.Protocol(uow, new DateTime(2024, 4, 1));
                // The protocol is linked only after both are saved, which gives the prescription
                // exactly one protocol for the lookups below.
                protocol.AdministrativePrescription_Id = id;
                uow.SaveChanges();
                protocolId = protocol.Id;
            }

            using (var uow = Db.New())
            {
                var dao = new AdministrativePrescriptionDAO(uow);
                var read = dao.GetById(id);
                Assert.Equal(2, read.OperationSpecialDocument.Count);
                Assert.Equal(100m, Assert.Single(read.PaidAction).Price);
                Assert.Equal("Справка", Assert.Single(read.SubmittedDocument).Name);
                Assert.Equal(protocolId, Assert.Single(read.AdministrativeViolation).Id);
                Assert.Equal(official.Name, read.OfficialPerson.Name);
                Assert.StartsWith("Вид", Assert.Single(read.PrescriptionObjectViolation).ViolationType.Name);
                // For an unknown Id, GetById throws, while GetByIdProperties returns null.
                Assert.Throws<InvalidOperationException>(() => dao.GetById(-1));
                Assert.Null(dao.GetByIdProperties(-1));

                // Edited without its prescription document: serie and number are cleared.
                read.OperationSpecialDocument.Remove(read.OperationSpecialDocument.Single(x => x.SpecialDocumentType_Id == Doc.Prescription));
                string error;
                dao.SaveWithoutPayment(read, db.Inspector.Id, true, out error, db.Person.PersonNumber);
                Assert.Null(error);
            }

            using (var uow = Db.New())
            {
                var dao = new AdministrativePrescriptionDAO(uow);
                var props = dao.GetByIdProperties(id);
                // Both fields must be null; the ?? lets one assertion cover both.
                Assert.Null(props.PrescriptionSerie ?? props.PrescriptionNumber);
                // The charge is still present after the edit that removed the document.
                Assert.Equal(100m, Assert.Single(props.PaidAction).Price);

                var forUpdate = dao.GetByIdForUpdateRevisionViolation(id);
                Assert.Equal(official.Id, forUpdate.OfficialPerson.Id);
                Assert.Equal(protocolId, Assert.Single(forUpdate.AdministrativeViolation).Id);
                Assert.Equal(id, Assert.Single(dao.GetByWorkOnline(workOnline)).Id);
                Assert.Equal(id, dao.GetByRevisionViolation(revision).Id);
                // An unused revision number gives null rather than an exception.
                Assert.Null(dao.GetByRevisionViolation(Db.Unique()));
                Assert.Equal(id, ((AdministrativePrescription)Assert.Single(dao.AdministrativePrescriptionByPersonId(db.Person.Id))).Id);
                // The web DAO loads the prescription's inspector together with the inspector's
                // inspectorate.
                Assert.Equal(db.Inspectorate.Name, new AdministrativePrescriptionWebDAO(uow).GetByRevisionViolationId(revision).Inspector.Inspectorate.Name);
            }
        }

        [Fact]
        public void PrescriptionRegistersPageFilterCountAndDelete()
        {
            using (var uow = Db.New())
            {
                var db = new Db(uow);
                var dao = new AdministrativePrescriptionDAO(uow);
                var n = Db.Unique().ToString();
                // p1 has two violation objects, p2 has none, and p3 is saved without any document;
                // these differences drive the serie, count and ordering checks below.
                var p1 = new AdministrativePrescription { OperationDate = new DateTime(2024, 2, 1, 9, 0, 0) };
                p1.PrescriptionObjectViolation.Add(new PrescriptionObjectViolation { TypeMachinery_Id = 1, Car_Id = 1 });
                p1.PrescriptionObjectViolation.Add(new PrescriptionObjectViolation { TypeMachinery_Id = 3, Equipment_Id = 2 });
                Save(dao, db, p1, Doc.Prescription, "ПР", n + "1");
                var p2 = Save(dao, db, new AdministrativePrescription { OperationDate = new DateTime(2024, 2, 10, 15, 30, 0) }, Doc.Prescription, "ПР", n + "2");
                var p3 = Save(dao, db, new AdministrativePrescription { OperationDate = new DateTime(2024, 2, 20) }, 0, null, null);

                var view = new AdministrativePrescriptionViewDAO(uow);
                var rows = view.GetByPersonNumber(db.Person.PersonNumber);
                // Rows are expected in save order, and the prescription without a document has a
                // null serie-number.
                Assert.Equal(new[] { p1.Id, p2.Id, p3.Id }, rows.Select(x => x.Id));
                Assert.Equal("ПР " + n + "1", rows[0].PrescriptionSerieNumber);
                Assert.Null(rows[2].PrescriptionSerieNumber);
                Assert.Equal(db.Person.Name, rows[0].PersonName);

                // Own paging: start is zero-based, the day of dateTo is included, an unsafe sort falls back.
                int count;
                // The range 1 to 10 February matches p1 and p2, because p2 at 15:30 on 10 February
                // still falls on the dateTo day. Sorted newest first that gives p2, p1, and start
                // 1 skips p2, leaving p1 alone.
                var page = view.GetWithPaging(db.Inspectorate.Id, new DateTime(2024, 2, 1), new DateTime(2024, 2, 10), 1, 5, "OperationDate DESC", out count);
                Assert.Equal(2, count);
                Assert.Equal(p1.Id, Assert.Single(page).Id);
                // The odd sort text must not stop the query: with no date bounds all three rows
                // count, and the page holds two.
                page = view.GetWithPaging(db.Inspectorate.Id, null, null, 0, 2, "Id; DROP TABLE x", out count);
                Assert.Equal(3, count);
                Assert.Equal(2, page.Count);

                // Register base (no log for the New register), dates on OperationDate, sort by Id.
                var before = Logged(LogReportConsts.RegisterPrescription, db.Inspectorate.Id);
                // From 10 February onward the matches are p2 (15:30 that day) and p3, in Id order
                // because no sort is given.
                page = new AdministrativePrescriptionViewNewDAO(uow).GetWithPaging(db.Inspectorate.Id, new DateTime(2024, 2, 10), null, 0, 10, null, "", out count);
                Assert.Equal(new[] { p2.Id, p3.Id }, page.Select(x => x.Id));

                IAbstractWebRegisterDAO<AdministrativePrescriptionView> web = new AdministrativePrescriptionViewWebDAO(uow);
                // Newest first gives p3, p2, p1; IsChecked is true only for the Ids passed in the
                // last argument.
                page = web.GetWithPaging(db.Inspectorate.Id, null, null, 0, 10, "OperationDate DESC", "", out count, new List<long> { p2.Id });
                Assert.Equal(new[] { p3.Id, p2.Id, p1.Id }, page.Select(x => x.Id));
                Assert.Equal(new[] { false, true, false }, page.Select(x => x.IsChecked));
                ITotalCounter total;
                // The extra text is added to the filter; from start 2 of three matching rows one
                // remains, and the total still reports all three.
                Assert.Single(web.GetWithPaging(db.Inspectorate.Id, null, null, 2, 10, null, "AND PersonNumber IS NOT NULL", out total));
                Assert.Equal(3, total.Count);
                // A dateTo of 10 February keeps p1 and p2 and drops p3, dated the 20th.
                Assert.Equal(2, web.GetWithPaging(db.Inspectorate.Id, null, new DateTime(2024, 2, 10), 0, 10, null, "", out count).Count);
                Assert.Equal(2, count);
                // Each of the three web register calls writes one log row; the New register call
                // made before them writes none.
                Assert.Equal(before + 3, Logged(LogReportConsts.RegisterPrescription, db.Inspectorate.Id));

                // A case file's prescriptions with their violation counts, zero included.
                var byCase = new AdministrativePrescriptionViewWebDAONew(uow).GetAll(new PrescriptionQueryParam { PersonNumber = db.Person.PersonNumber });
                // p1's two objects are counted, and p2, which has none, still appears with a count
                // of zero.
                Assert.Equal(2, byCase.Single(x => x.Id == p1.Id).ViolationsCount);
                Assert.Equal(0, byCase.Single(x => x.Id == p2.Id).ViolationsCount);
                Assert.Equal(3, byCase.Count);
                // A parameter of the wrong type is rejected with a message naming
                // PrescriptionQueryParam, and one without a person number is rejected as well.
                Assert.Contains("предписаний не является PrescriptionQueryParam", Assert.ThrowsAny<Exception>(() => new AdministrativePrescriptionViewWebDAONew(uow).GetAll(new BaseQueryParam())).Message);
                Assert.Contains("номер", Assert.ThrowsAny<Exception>(() => new AdministrativePrescriptionViewWebDAONew(uow).GetAll(new PrescriptionQueryParam())).Message);

                view.DeleteAndCommit(p3.Id);
                Assert.Equal(new[] { p1.Id, p2.Id }, view.GetByPersonNumber(db.Person.PersonNumber).Select(x => x.Id));
                // A separate unit of work confirms the delete was committed to the database, not
                // only removed from the tracked set.
                using (var other = Db.New()) Assert.Null(other.DbSet<AdministrativePrescription>().Find(p3.Id));
            }
        }

        /// <summary>Violation objects from "type:id ..." (type 2 attraction, 3 equipment, else car) and back.</summary>
        private static T[] Objs<T>(string spec, ViolationType type = null) where T : new()
        {
            // Each space-separated item is split at the colon. "3:30" gives TypeMachinery_Id 3 and
            // Equipment_Id 30, "2:20" gives Attraction_Id 20, and any other type, such as "1:10",
            // sets Car_Id. dynamic lets one helper fill both prescription and admonishment
            // objects, which share these property names.
            return spec.Split(' ').Select(s =>
            {
                var v = s.Split(':').Select(long.Parse).ToArray();
                dynamic x = new T();
                x.TypeMachinery_Id = v[0]; x.ViolationType = type;
                if (v[0] == 2) x.Attraction_Id = v[1]; else if (v[0] == 3) x.Equipment_Id = v[1]; else x.Car_Id = v[1];
                return (T)x;
            }).ToArray();
        }

        private static string Spec<T>(IEnumerable<T> rows)
        {
            // The inverse of Objs: each row becomes type:id using whichever of the car, attraction
            // or equipment Id is found set first, with * appended when a violation type is
            // attached, so a car row 11 with a type prints "1:11*". Ordinal sorting makes the text
            // independent of row order.
            return string.Join(" ", rows.Select(r => { dynamic x = r; return (string)(x.TypeMachinery_Id + ":" + (x.Car_Id ?? x.Attraction_Id ?? x.Equipment_Id) + (x.ViolationType == null ? "" : "*")); })
                .OrderBy(x => x, StringComparer.Ordinal));
        }

        [Fact]
        public void ViolationObjectsMergeClientEditsByCarAttractionOrEquipment()
        {
            // The stored set holds two objects of each kind. Updates 1:11 and 2:21 match stored
            // rows by car and by attraction, while 3:32 matches nothing; deletions 2:20 and 3:31
            // match, while 1:99 does not.
            const string stored = "1:10 1:11 2:20 2:21 3:30 3:31", updated = "1:11 2:21 3:32", deleted = "2:20 3:31 1:99";
            using (var uow = Db.New())
            {
                var db = new Db(uow);
                var edited = new ViolationType { Name = "Правка клиента" };
                var prescription = new AdministrativePrescription { OperationDate = new DateTime(2024, 5, 1) };
                var admonishment = new AdministrativeAdmonishment { OperationDate = new DateTime(2024, 5, 1) };
                foreach (var o in Objs<PrescriptionObjectViolation>(stored)) prescription.PrescriptionObjectViolation.Add(o);
                foreach (var o in Objs<AdmonishmentObjectViolation>(stored)) admonishment.AdmonishmentObjectViolation.Add(o);
                Save(new AdministrativePrescriptionDAO(uow), db, prescription, 0, null, null);
                Save(new AdminstrativeAdmonishmentDAO(uow), db, admonishment, 0, null, null);

                // Matched updates take the client's type, unmatched ones are added; deletions of absent objects do nothing.
                const string expected = "1:10 1:11* 2:21* 3:30 3:32*";
                // Traced: removing 2:20 and 3:31 leaves 1:10 1:11 2:21 3:30; then 1:11 and 2:21
                // take the client's type (*), and 3:32 is added with it.
                using (var read = Db.New())
                {
                    var dao = new PrescriptionObjectViolationViewWebDAO(read);
                    // Without any edits, the stored set comes back unchanged.
                    Assert.Equal(stored, Spec(dao.GetAll(new PrescriptionObjectViolationQueryParam { AdministrativePrescription_Id = prescription.Id })));
                    Assert.Equal(expected, Spec(dao.GetAll(new PrescriptionObjectViolationQueryParam
                    {
                        AdministrativePrescription_Id = prescription.Id, UpdatedViolations = Objs<PrescriptionObjectViolation>(updated, edited), DeletedViolations = Objs<PrescriptionObjectViolation>(deleted)
                    })));
                }
                using (var read = Db.New())
                {
                    // The admonishment DAO must produce the same merged set from the same edits.
                    var dao = new AdmonishmentObjectViolationViewWebDAO(read);
                    Assert.Equal(expected, Spec(dao.GetAll(new AdmonishmentObjectViolation_QueryParam
                    {
                        AdministrativeAdmonishment_Id = admonishment.Id, UpdatedViolations = Objs<AdmonishmentObjectViolation>(updated, edited), DeletedViolations = Objs<AdmonishmentObjectViolation>(deleted)
                    })));
                    // Type 4 is neither car, attraction nor equipment, so the deletion is refused
                    // with this message.
                    Assert.Equal("Неподдерживаемый тип объекта нарушения", Assert.ThrowsAny<Exception>(() => dao.GetAll(new AdmonishmentObjectViolation_QueryParam
                    {
                        AdministrativeAdmonishment_Id = admonishment.Id, DeletedViolations = Objs<AdmonishmentObjectViolation>("4:10")
                    })).Message);
                    // A parameter of the base type is rejected.
                    Assert.ThrowsAny<Exception>(() => dao.GetAll(new BaseQueryParam()));
                }
            }
        }

        [Fact]
        public void PresentmentIsSavedReadAndListedInItsRegisters()
        {
            using (var uow = Db.New())
            {
                var db = new Db(uow);
                var n = Db.Unique().ToString();
                var official = Saved(uow, new Person { Name = "Руководитель " + n, PersonNumber = Db.Unique() });
                var car = Saved(uow, new Car { Number = "А" + n });
                // The presentment type here, and the equipment below, are new objects saved
                // together with the presentment.
                var p = new Presentment { OperationDate = new DateTime(2024, 6, 3), OfficialPerson_Id = official.Id, PresentmentType = new PresentmentType { Name = "Тип " + n } };
                p.PresentmentObjectViolation.Add(new PresentmentObjectViolation { TypeMachinery_Id = 1, Car_Id = car.Id, ViolationType = new ViolationType { Name = "Вид" } });
                p.PresentmentObjectViolation.Add(new PresentmentObjectViolation { TypeMachinery_Id = 3, Equipment = new Equipment { Name = "Котёл " + n } });
                Save(new PresentmentDAO(uow), db, p, Doc.Presentment, "ПРД", n);
                // As with prescriptions, the save copies the presentment document's serie and
                // number onto the presentment.
                Assert.Equal("ПРД " + n, p.PresentmentSerie + " " + p.PresentmentNumber);
                // p2 has no violation objects, which the empty lookup below relies on.
                var p2 = Save(new PresentmentDAO(uow), db, new Presentment { OperationDate = new DateTime(2024, 6, 20) }, Doc.Presentment, "ПРД", n + "2");

                using (var read = Db.New())
                {
                    var dao = new PresentmentWebDAO(read);
                    var got = dao.GetById(p.Id);
                    Assert.Equal(n, got.PresentmentNumber);
                    Assert.Equal("ПРД", Assert.Single(got.OperationSpecialDocument).SpecialDocument.SpecialDocumentBlock.Serie);
                    Assert.Equal(db.Person.Name, got.Person.Name);
                    Assert.Equal(official.Name, got.OfficialPerson.Name);
                    Assert.Equal("Тип " + n, got.PresentmentType.Name);
                    Assert.Equal(car.Number, got.PresentmentObjectViolation.Single(x => x.Car_Id != null).Car.Number);
                    // The car object's machinery type is loaded with it, from the Id 1 it was
                    // given.
                    Assert.Equal("Машина", got.PresentmentObjectViolation.Single(x => x.Car_Id != null).TypeMachinery.Name);
                    Assert.Throws<InvalidOperationException>(() => dao.GetById(-1));
                    Assert.Equal(2, new PresentmentObjectViolationDAO(read).GetByPresentmentId(p.Id).Count);
                    Assert.Empty(new PresentmentObjectViolationDAO(read).GetByPresentmentId(p2.Id));
                }

                var view = new PresentmentViewDAO(uow);
                var rows = view.GetByPersonNumber(db.Person.PersonNumber);
                Assert.Equal(new[] { p.Id, p2.Id }, rows.Select(x => x.Id));
                Assert.Equal("ПРД " + n, rows[0].PresentmentSerieNumber);
                // The view's ViolationDate equals the operation date.
                Assert.Equal(new DateTime(2024, 6, 3), rows[0].ViolationDate);
                Assert.Equal(db.Person.Name, rows[0].PersonName);

                int count;
                // The range 1 to 19 June holds only p; p2 falls on 20 June.
                var page = new PresentmentViewNewDAO(uow).GetWithPaging(db.Inspectorate.Id, new DateTime(2024, 6, 1), new DateTime(2024, 6, 19), 0, 10, null, "", out count);
                Assert.Equal(p.Id, Assert.Single(page).Id);

                var before = Logged(LogReportConsts.RegisterAdmPractice, db.Inspectorate.Id);
                IAbstractWebRegisterDAO<PresentmentView> web = new PresentmentViewWebDAO(uow);
                page = web.GetWithPaging(db.Inspectorate.Id, null, null, 0, 10, null, "", out count, new List<long> { p2.Id });
                Assert.Equal(new[] { false, true }, page.Select(x => x.IsChecked));
                ITotalCounter total;
                // Sorted by ViolationDate, start 1 skips p (3 June) and leaves p2, while the total
                // still counts both.
                Assert.Equal(p2.Id, Assert.Single(web.GetWithPaging(db.Inspectorate.Id, null, null, 1, 10, "ViolationDate", "", out total)).Id);
                Assert.Equal(2, total.Count);
                // p, dated midnight on 3 June, is included by a dateTo of 3 June.
                Assert.Equal(p.Id, Assert.Single(web.GetWithPaging(db.Inspectorate.Id, null, new DateTime(2024, 6, 3), 0, 10, null, "", out count)).Id);
                // Three web calls produce three log rows under this register.
                Assert.Equal(before + 3, Logged(LogReportConsts.RegisterAdmPractice, db.Inspectorate.Id));
            }
        }

        [Fact]
        public void PresentmentDeleteIsRefusedWhileAProtocolMadeFromItExists()
        {
            using (var uow = Db.New())
            {
                var db = new Db(uow);
                // The fixture person is placed in group 2 and the official in group 1; the group
                // change is stored by the next save.
                db.Person.PersonGroup_Id = 2;
                var official = Saved(uow, new Person { Name = "Руководитель", PersonNumber = Db.Unique(), PersonGroup_Id = 1 });
                // Presentments go through the DAO, while protocols are written directly, each
                // pointing back at its presentment.
                Func<long, long?, Presentment> presentment = (person, officialId) =>
                    Save(new PresentmentDAO(uow), db, new Presentment { OperationDate = new DateTime(2024, 7, 1), Person_Id = person, OfficialPerson_Id = officialId }, 0, null, null);
                Action<Presentment, long, long> protocol = (pr, person, typePerson) =>
                    Saved(uow, new Protocol { OperationDate = pr.OperationDate, Person_Id = person, TypePerson_Id = typePerson, Presentment_Id = pr.Id });

                // The refused cases are: the official's protocol with person type 1; the group 2
                // person's protocol with type 4 on a presentment without an official; and the
                // group 1 person's protocol with type 3.
                var forOfficial = presentment(db.Person.Id, official.Id);
                protocol(forOfficial, official.Id, 1);
                var forPayer = presentment(db.Person.Id, null);
                protocol(forPayer, db.Person.Id, 4);
                var forPayerOfGroup1 = presentment(official.Id, null);
                protocol(forPayerOfGroup1, official.Id, 3);
                // Neither the official's protocol of another person type nor the payer's type 1 protocol counts.
                var free = presentment(db.Person.Id, official.Id);
                protocol(free, official.Id, 3);
                protocol(free, db.Person.Id, 1);

                var view = new PresentmentViewDAO(uow);
                foreach (var refused in new[] { forOfficial, forPayer, forPayerOfGroup1 })
                    Assert.StartsWith("Невозможно удалить представление", Assert.ThrowsAny<Exception>(() => view.DeleteAndCommit(refused.Id)).Message);
                view.DeleteAndCommit(free.Id);
                // Only the free presentment is gone. forPayerOfGroup1 belongs to the official's
                // person number, so it is not listed here, yet it still exists.
                Assert.Equal(new[] { forOfficial.Id, forPayer.Id }, view.GetByPersonNumber(db.Person.PersonNumber).Select(x => x.Id).OrderBy(x => x));
                Assert.NotNull(view.GetById(forPayerOfGroup1.Id));
            }
        }

        [Fact]
        public void AdmonishmentIsSavedReadListedByCaseFileAndDeleted()
        {
            using (var uow = Db.New())
            {
                var db = new Db(uow);
                var n = Db.Unique().ToString();
                var dao = new AdminstrativeAdmonishmentDAO(uow);
                // The status and the equipment are new objects saved together with the
                // admonishment.
                var a = new AdministrativeAdmonishment { OperationDate = new DateTime(2024, 8, 5), AdmonishmentViolationStatus = new AdmonishmentViolationStatus { Name = "Статус " + n } };
                a.AdmonishmentObjectViolation.Add(new AdmonishmentObjectViolation { TypeMachinery_Id = 3, Equipment = new Equipment { Name = "Котёл " + n }, ViolationType = new ViolationType { Name = "Вид" } });
                Save(dao, db, a, Doc.AdministrativeAdmonishment, "ПРЕ", n);
                Assert.Equal("ПРЕ " + n, a.AdmonishmentSerie + " " + a.AdmonishmentNumber);
                // a2 carries stale serie and number values and a document of the presentment type
                // rather than the admonishment type, and the save is expected to clear both
                // fields.
                var a2 = Save(dao, db, new AdministrativeAdmonishment { OperationDate = new DateTime(2024, 8, 25), AdmonishmentSerie = "old", AdmonishmentNumber = "old" },
                    Doc.Presentment, "ПРД", n);
                Assert.Null(a2.AdmonishmentSerie ?? a2.AdmonishmentNumber);

                using (var read = Db.New())
                {
                    var got = new AdminstrativeAdmonishmentDAO(read).GetById(a.Id);
                    Assert.Equal("Статус " + n, got.AdmonishmentViolationStatus.Name);
                    var obj = Assert.Single(got.AdmonishmentObjectViolation);
                    Assert.Equal("Котёл " + n, obj.Equipment.Name);
                    Assert.Equal("Оборудование", obj.TypeMachinery.Name);
                    Assert.Equal(n, Assert.Single(got.OperationSpecialDocument).SpecialDocument.Number);
                    Assert.Throws<InvalidOperationException>(() => new AdminstrativeAdmonishmentDAO(read).GetById(-1));
                }

                var view = new AdministrativeAdmonishmentViewDAO(uow);
                var rows = view.GetByPersonNumber(db.Person.PersonNumber);
                Assert.Equal(new[] { a.Id, a2.Id }, rows.Select(x => x.Id));
                Assert.Equal("ПРЕ " + n, rows[0].AdmonishmentSerieNumber);
                Assert.Null(rows[1].AdmonishmentSerieNumber);
                Assert.Equal(new DateTime(2024, 8, 5), rows[0].ViolationDate);

                int count;
                // From 6 August onward, only a2 (25 August) matches.
                var page = new RegisterAdministrativeAdmonishmentViewWebDAO(uow).GetWithPaging(db.Inspectorate.Id, new DateTime(2024, 8, 6), null, 0, 10, null, "", out count);
                Assert.Equal(a2.Id, Assert.Single(page).Id);

                var web = new AdministrativeAdmonishmentViewWebDAO(uow);
                Assert.Equal(new[] { a.Id, a2.Id }, web.GetAll(new AdmonishmentQueryParam { PersonNumber = db.Person.PersonNumber }).Select(x => x.Id).OrderBy(x => x));
                // The wrong parameter type is named in the message; a person number of 0 is
                // refused as well.
                Assert.Contains("AdmonishmentQueryParam", Assert.ThrowsAny<Exception>(() => web.GetAll(new PrescriptionQueryParam { PersonNumber = 1 })).Message);
                Assert.Contains("номер", Assert.ThrowsAny<Exception>(() => web.GetAll(new AdmonishmentQueryParam { PersonNumber = 0 })).Message);

                view.DeleteAndCommit(a2.Id);
                Assert.Equal(a.Id, Assert.Single(view.GetByPersonNumber(db.Person.PersonNumber)).Id);
                // A fresh unit of work confirms the deleted admonishment is gone from the
                // database.
                using (var other = Db.New()) Assert.Null(other.DbSet<AdministrativeAdmonishment>().Find(a2.Id));
            }
        }
    }
}

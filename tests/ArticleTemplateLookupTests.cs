/*
 * Each fact writes its own rows, either through a unit of work's DbSet or through raw SQL, saves
 * them, then reads them back through the DAO under test. Assertions check the filters, the order,
 * the paging and the filled navigation properties. Most facts read through a second object from
 * Db.New, so the values compared are not simply the entity objects that were just added. The
 * assertions narrow results to the rows the fact wrote, by type.Id, inspectorate Id, person number
 * or name text. Rows from other facts can then share the tables without breaking the counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using IS.DaldeNia.Platform.DAL.Common;
using Xunit;

namespace IS.DaldeNia.DAL.AdministrativeViolation.Tests
{
    /// <summary>
    /// Articles, templates, reference lookups, consider/explanation records, a person's machinery
    /// for violation forms and the work-online register, each through its DAO on the stand-in.
    /// </summary>
    public class ArticleTemplateLookupTests
    {
        /// <summary>
        /// Builds an article with Name derived from the number, for example "A7" gives "Статья A7".
        /// The flags default to active and to neither taxi nor attraction, so each call sets only
        /// the flag it tests.
        /// </summary>
        private static ArticleViolations Article(TypePerson type, string number, int order, bool active = true, bool taxi = false, bool attraction = false)
        {
            return new ArticleViolations { Number = number, Name = "Статья " + number, TypePerson = type, OrderNumber = order, IsActive = active, IsTaxi = taxi, IsAttraction = attraction };
        }

        [Fact]
        public void ArticlesByPersonTypeForAllByNumberNewIdAndView()
        {
            var n = Db.Unique();
            var type = new TypePerson { Name = "Тип лица " + n };
            // Five articles share one TypePerson. The two "A" numbers differ only in OrderNumber
            // (2 and 5), so the number lookups below face a duplicate. The inactive one tests
            // whether a query drops IsActive = false.
            var plain = Article(type, "A" + n, 2);
            var taxi = Article(type, "T" + n, 1, taxi: true);
            var ride = Article(type, "R" + n, 3, attraction: true);
            var inactive = Article(type, "I" + n, 4, active: false);
            var sameLater = Article(type, "A" + n, 5);
            using (var uow = Db.New())
            {
                uow.DbSet<ArticleViolations>().AddRange(new[] { sameLater, plain, taxi, ride, inactive });
                uow.SaveChanges();
            }
            using (var uow = Db.New())
            {
                var dao = new ArticleViolationsDAO(uow);
                // Keeps only this fact's rows, by type.Id, and renders each as "number:order". One
                // array comparison then checks which rows came back and in what order.
                Func<System.Collections.IList, string[]> numbers = list => list.Cast<ArticleViolations>().Where(x => x.TypePerson_Id == type.Id).Select(x => x.Number + ":" + x.OrderNumber).ToArray();

                // With both flags false, only the active plain articles return, ordered by
                // OrderNumber: A:2 then A:5. The first flag adds the taxi article (T:1) and the
                // second the attraction article (R:3), each in its OrderNumber slot. The inactive
                // I:4 never appears in these three calls.
                Assert.Equal(new[] { "A" + n + ":2", "A" + n + ":5" }, numbers(dao.GetArticleViolationsByIDTypePerson(type.Id, false, false)));
                Assert.Equal(new[] { "T" + n + ":1", "A" + n + ":2", "A" + n + ":5" }, numbers(dao.GetArticleViolationsByIDTypePerson(type.Id, true, false)));
                Assert.Equal(new[] { "A" + n + ":2", "R" + n + ":3", "A" + n + ":5" }, numbers(dao.GetArticleViolationsByIDTypePerson(type.Id, false, true)));
                // The ForAll query with both flags true includes the inactive article as well, so
                // all five come back in OrderNumber sequence 1 to 5. With both flags false, I:4
                // still appears, but taxi and attraction rows do not.
                var all = dao.GetArticleViolationsForAll(true, true);
                Assert.Equal(new[] { "T" + n + ":1", "A" + n + ":2", "R" + n + ":3", "I" + n + ":4", "A" + n + ":5" }, numbers(all));
                Assert.Equal(type.Name, all.Cast<ArticleViolations>().First(x => x.Id == plain.Id).TypePerson.Name);
                Assert.Equal(new[] { "A" + n + ":2", "I" + n + ":4", "A" + n + ":5" }, numbers(dao.GetArticleViolationsForAll(false, false)));

                // Either of the two "A" rows is accepted here, because the number alone does not
                // single one out. The by-number lookup that follows is expected to give the one
                // with the lower OrderNumber (2), with its TypePerson filled in. Type Id 1 owns no
                // number containing n, so both lookups return null for it.
                Assert.Contains(dao.GetArticleViolationsByNumber(type.Id, "A" + n).Id, new[] { plain.Id, sameLater.Id });
                Assert.Null(dao.GetArticleViolationsByNumber(1, "A" + n));
                var first = dao.GetArticleViolationByNumber("A" + n, type.Id);
                Assert.Equal(plain.Id, first.Id);
                Assert.Equal(type.Name, first.TypePerson.Name);
                Assert.Null(dao.GetArticleViolationByNumber("A" + n, 1));

                // The new Id is only checked to be greater than the last saved article's Id.
                var newId = dao.GetNewId();
                Assert.True(newId > sameLater.Id);

                // The view row is taken for the inactive article, so the check shows the view
                // lists inactive rows and carries IsActive and the type's name flattened into
                // TypePersonName.
                var view = new ArticleViolationsViewNewDAO(uow).GetAll(new BaseQueryParam());
                var row = view.Single(x => x.Id == inactive.Id);
                Assert.Equal("I" + n, row.Number);
                Assert.Equal(inactive.Name, row.Name);
                Assert.Equal(type.Name, row.TypePersonName);
                Assert.False(row.IsActive);
                Assert.True(view.Single(x => x.Id == plain.Id).IsActive);
            }
        }

        [Fact]
        public void TemplatesByArticleAndSortedByArticleNumber()
        {
            var n = Db.Unique();
            var type = new TypePerson { Name = "Тип лица " + n };
            // B is created before A with equal OrderNumber. The sorted list below can then only
            // come out A-first if it orders by the article's number rather than by insert order or
            // OrderNumber.
            var articleB = Article(type, "B" + n, 1);
            var articleA = Article(type, "A" + n, 1);
            using (var uow = Db.New())
            {
                // The templates reach their articles and the shared TypePerson only through
                // navigation properties. A single SaveChanges inserts the whole graph and assigns
                // articleA.Id and articleB.Id used below.
                uow.DbSet<ViolationTemplate>().Add(new ViolationTemplate { Text = "ВБ" + n, ArticleViolations = articleB });
                uow.DbSet<ViolationTemplate>().Add(new ViolationTemplate { Text = "ВА" + n, ArticleViolations = articleA });
                uow.DbSet<EstablishedTemplate>().Add(new EstablishedTemplate { Text = "УБ" + n, ArticleViolations = articleB });
                uow.DbSet<EstablishedTemplate>().Add(new EstablishedTemplate { Text = "УА" + n, ArticleViolations = articleA });
                uow.SaveChanges();
            }
            using (var uow = Db.New())
            {
                var violation = new ViolationTemplateDAO(uow).ViolationTemplateByAdministrativeViolationId(articleB.Id).Cast<ViolationTemplate>().Single();
                Assert.Equal("ВБ" + n, violation.Text);
                Assert.Equal(type.Name, violation.ArticleViolations.TypePerson.Name);
                var established = new EstablishedTemplateDAO(uow).EstablishedTemplateByAdministrativeViolationId(articleA.Id).Cast<EstablishedTemplate>().Single();
                Assert.Equal("УА" + n, established.Text);
                Assert.Equal(type.Name, established.ArticleViolations.TypePerson.Name);

                var sorted = new ViolationTemplateDAO(uow).GetAll(new BaseQueryParam()).Where(x => x.ArticleViolations.TypePerson.Id == type.Id).Select(x => x.Text);
                Assert.Equal(new[] { "ВА" + n, "ВБ" + n }, sorted);
            }
        }

        [Fact]
        public void ProtocolSupplementTemplatesFilteredSortedPagedWithTotal()
        {
            var n = Db.Unique();
            // Names end in "-1" to "-5", so templates[k] holds suffix k+1 and sorts by Name in the
            // same order as by insert.
            var templates = Enumerable.Range(1, 5).Select(i => new ProtocolSupplementTemplate { Name = "Приложение " + n + "-" + i }).ToList();
            using (var uow = Db.New())
            {
                uow.DbSet<ProtocolSupplementTemplate>().AddRange(templates);
                uow.SaveChanges();
            }
            using (var uow = Db.New())
            {
                var dao = new ProtocolSupplementTemplateDAO(uow);
                // The search value is lower case while the names start with upper case, so a match
                // on all five rows shows the Name filter ignores case.
                var byName = new Dictionary<string, SearchItem> { { "Name", new SearchItem { Value = "приложение " + n + "-" } } };
                int count;
                // The expected rows fit the first number being a count of rows skipped. Name DESC
                // gives -5,-4,-3,-2,-1; skipping 1 and taking 2 leaves -4,-3, which are
                // templates[3] and templates[2]. The count out value is the total, 5, not the page
                // size.
                var page = dao.GetAllWithPaging(1, 2, "Name DESC", "Id", out count, byName, null);
                Assert.Equal(5, count);
                Assert.Equal(new[] { templates[3].Id, templates[2].Id }, page.Select(x => x.Id));

                // With no sort text, the "Id" argument orders the rows. Skipping 3 of the five and
                // taking up to 10 leaves templates[3] and templates[4].
                page = dao.GetAllWithPaging(3, 10, null, "Id", out count, byName, null);
                Assert.Equal(new[] { templates[3].Id, templates[4].Id }, page.Select(x => x.Id));

                // An Id filter together with an empty Name value is expected to narrow to one row.
                // The empty Name must not filter anything out, and count follows the filtered
                // total, 1.
                var byId = new Dictionary<string, SearchItem> { { "Id", new SearchItem { Value = templates[2].Id.ToString() } }, { "Name", new SearchItem { Value = "" } } };
                Assert.Equal(templates[2].Name, dao.GetAllWithPaging(0, 10, null, null, out count, byId, null).Single().Name);
                Assert.Equal(1, count);
            }
        }

        /// <summary>
        /// Saves entity through uow, then reads it by Id and in the full list through a second unit
        /// of work. The value selector picks the one property compared, such as Name or
        /// TypeMachinery_Id.
        /// </summary>
        private static void Lookup<T>(UnitOfWork uow, Func<UnitOfWork, AbstractDAO<T>> dao, T entity, Func<T, long> id, Func<T, object> value) where T : class
        {
            uow.DbSet<T>().Add(entity);
            uow.SaveChanges();
            using (var other = Db.New())
            {
                var read = dao(other).GetById(id(entity));
                Assert.NotNull(read);
                Assert.Equal(value(entity), value(read));
                // GetAll is unfiltered here, so the check only asks that the saved row be
                // somewhere in the list with the same value.
                Assert.Contains(dao(other).GetAll(new BaseQueryParam()), x => id(x) == id(entity) && Equals(value(x), value(entity)));
            }
        }

        [Fact]
        public void LookupsReadByIdAndListDeleteAndFindTypePersonByName()
        {
            var name = "Справочник " + Db.Unique();
            using (var uow = Db.New())
            {
                Lookup(uow, u => new ViolationTypeDAO(u), new ViolationType { Name = name }, x => x.Id, x => x.Name);
                Lookup(uow, u => new PresentmentTypeDAO(u), new PresentmentType { Name = name }, x => x.Id, x => x.Name);
                Lookup(uow, u => new TypeMachineryDAO(u), new TypeMachinery { Name = name }, x => x.Id, x => x.Name);
                Lookup(uow, u => new PunishmentTypeDAO(u), new PunishmentType { Name = name }, x => x.Id, x => x.Name);
                Lookup(uow, u => new PunishmentWordingTypeDAO(u), new PunishmentWordingType { Name = name }, x => x.Id, x => x.Name);
                Lookup(uow, u => new PunishmentAbolitionReasonDAO(u), new PunishmentAbolitionReason { Name = name }, x => x.Id, x => x.Name);
                Lookup(uow, u => new ProtocolSolutionDAO(u), new ProtocolSolution { Name = name }, x => x.Id, x => x.Name);
                Lookup(uow, u => new AdmonishmentViolationStatusDAO(u), new AdmonishmentViolationStatus { Name = name }, x => x.Id, x => x.Name);
                Lookup(uow, u => new AdministrativeAdmonishmentDispatchMethodDAO(u), new AdministrativeAdmonishmentDispatchMethod { Name = name }, x => x.Id, x => x.Name);
                Lookup(uow, u => new AdministrativeAdmonishmentStatementTemplateDAO(u), new AdministrativeAdmonishmentStatementTemplate { Name = name }, x => x.Id, x => x.Name);
                // The two object-violation lookups need an existing TypeMachinery, so the Id of
                // the machinery row saved just above is reused.
                var machinery = uow.DbSet<TypeMachinery>().Single(x => x.Name == name).Id;
                Lookup(uow, u => new AdmonishmentObjectViolationDAO(u), new AdmonishmentObjectViolation { TypeMachinery_Id = machinery }, x => x.Id, x => x.TypeMachinery_Id);
                Lookup(uow, u => new PrescriptionObjectViolationDAO(u), new PrescriptionObjectViolation { TypeMachinery_Id = machinery }, x => x.Id, x => x.TypeMachinery_Id);

                var type = new TypePerson { Name = name };
                var other = new TypePerson { Name = name + "-2" };
                uow.DbSet<TypePerson>().AddRange(new[] { type, other });
                uow.SaveChanges();
                var typeDao = new TypePersonDAO(uow);
                Assert.Equal(type.Id, typeDao.GetTypePersonByName(name).Id);
                // Asking for a name that was never saved is expected to throw
                // InvalidOperationException rather than return null.
                Assert.Throws<InvalidOperationException>(() => typeDao.GetTypePersonByName(name + "-3"));

                // Delete alone is followed by an explicit SaveChanges, while DeleteAndCommit is
                // called without one. The check in the fresh unit of work below therefore shows
                // DeleteAndCommit saves by itself.
                typeDao.Delete(type.Id);
                uow.SaveChanges();
                typeDao.DeleteAndCommit(other.Id);
            }
            using (var uow = Db.New())
            {
                // StartsWith(name) covers both rows, since the second one's name is name followed
                // by "-2".
                Assert.False(uow.DbSet<TypePerson>().Any(x => x.Name.StartsWith(name)));
            }
        }

        [Fact]
        public void ConsiderAndExplanationAllOrOneInspectoratesWithInspectorate()
        {
            using (var uow = Db.New())
            {
                var mine = new Db(uow);
                // Two Db objects built on one unit of work give two inspectorates. One Consider
                // and one Explanation row is saved for each.
                var theirs = new Db(uow);
                foreach (var db in new[] { mine, theirs })
                {
                    uow.DbSet<Consider>().Add(new Consider { Name = "Рассмотрение " + db.Inspectorate.Name, Inspectorate = db.Inspectorate });
                    uow.DbSet<Explanation>().Add(new Explanation { Name = "Объяснение " + db.Inspectorate.Name, Inspectorate = db.Inspectorate });
                }
                uow.SaveChanges();

                using (var other = Db.New())
                {
                    // Filtering by mine's inspectorate Id must leave exactly one row with its
                    // Inspectorate filled in. The unfiltered call is counted only over the two
                    // known inspectorates, since other facts' rows may also be present.
                    var own = new BaseQueryParam { inspectorate_Id = mine.Inspectorate.Id };
                    var ids = new[] { mine.Inspectorate.Id, theirs.Inspectorate.Id };
                    var consider = new ConsiderDAO(other);
                    var c = Assert.Single(consider.GetAll(own));
                    Assert.Equal(new[] { "Рассмотрение " + mine.Inspectorate.Name, mine.Inspectorate.Name }, new[] { c.Name, c.Inspectorate.Name });
                    Assert.Equal(2, consider.GetAll(new BaseQueryParam()).Count(x => ids.Contains(x.Inspectorate.Id)));
                    var explanation = new ExplanationDAO(other);
                    var e = Assert.Single(explanation.GetAll(own));
                    Assert.Equal(new[] { "Объяснение " + mine.Inspectorate.Name, mine.Inspectorate.Name }, new[] { e.Name, e.Inspectorate.Name });
                    Assert.Equal(2, explanation.GetAll(new BaseQueryParam()).Count(x => ids.Contains(x.Inspectorate.Id)));
                }
            }
        }

        [Fact]
        public void PersonsMachineryForViolationForms()
        {
            using (var uow = Db.New())
            {
                var db = new Db(uow);
                var person = db.Person.PersonNumber;
                // Cars "1" and "2" are active and "3" is archived. Every other column is derived
                // from the number, for example "1" gives engine "Д1", so each mapped column can be
                // checked against a known value.
                Func<string, bool, Car> car = (number, archive) => new Car
                {
                    Person_Id = db.Person.Id, Inspectorate_Id = db.Inspectorate.Id, Number = number, EngineNumber = "Д" + number, WorkNumber = "З" + number,
                    IssuedGrz = "Г" + number, Name = "Трактор " + number, Mark = "МТЗ", IsArchive = archive
                };
                // Archive dates are set relative to today's date: none, tomorrow, today at noon,
                // and three days ago. Only "never" and "tomorrow" are expected among the
                // non-archived rows. A date later today therefore already counts as archived.
                var today = DateTime.Now.Date;
                Func<string, DateTime?, Equipment> equipment = (number, archive) => new Equipment
                {
                    Person_Id = db.Person.Id, Inspectorate_Id = db.Inspectorate.Id, FactoryNumber = number, Name = "Котёл " + number, InstallationPosition = "Цех",
                    PassportSerie = "ПС", PassportNumber = "П" + number, IssueDate = new DateTime(2020, 1, 2), MarkName = "КВ", ArchiveDate = archive
                };
                uow.DbSet<Car>().AddRange(new[] { car("1", false), car("2", false), car("3", true) });
                uow.DbSet<Equipment>().AddRange(new[] { equipment("never", null), equipment("tomorrow", today.AddDays(1)), equipment("today", today.AddHours(12)), equipment("past", today.AddDays(-3)) });
                uow.SaveChanges();
                // Attraction rows go in through raw SQL on the lower-case table. The {n}
                // placeholders are passed as parameters, with row[1] as the isarchive flag.
                foreach (var row in new[] { new object[] { "А1", false }, new object[] { "А2", true } })
                {
                    uow.Database.ExecuteSqlCommand("insert into dbo.attractionset (person_id, inspectorate_id, mark, registrationnumber, worknumber, installationposition, passportserie, " +
                        "passportnumber, passportissuedate, potentialbiomechanicalrisk, isarchive) values ({0}, {1}, {2}, {3}, {4}, 'Парк', 'АС', {5}, {6}, 'Высокий', {7})",
                        db.Person.Id, db.Inspectorate.Id, "Колесо " + row[0], "Р" + row[0], "З" + row[0], "П" + row[0], new DateTime(2021, 3, 4), row[1]);
                }

                var cars = new ViolationCarViewDAO(uow);
                var active = cars.Get(person, false).OrderBy(x => x.Number).ToList();
                Assert.Equal(new[] { "1", "2" }, active.Select(x => x.Number));
                var c = active[0];
                // Car_Id repeats the row Id, and Violations comes back as an empty string for a
                // car without violations.
                Assert.Equal(new object[] { c.Id, db.Inspectorate.Id, "Д1", "З1", "Г1", "Трактор 1", "МТЗ", "" },
                    new object[] { c.Car_Id, c.Inspectorate_Id, c.EngineNumber, c.WorkNumber, c.IssuedGrz, c.CarName, c.Mark, c.Violations });
                Assert.Equal("3", Assert.Single(cars.Get(person, true)).Number);
                // With a fourth argument of 1, a single row returns with IssuedGrz set but Number
                // left null. Either active car is accepted, so no order is assumed.
                var top = Assert.Single(cars.Get(person, false, null, 1));
                Assert.Contains(top.IssuedGrz, new[] { "Г1", "Г2" });
                Assert.Equal(top.Id, top.Car_Id);
                Assert.Null(top.Number);
                Assert.Empty(cars.Get(person, true, null, 5).Where(x => x.IssuedGrz != "Г3"));

                var equipments = new ViolationEquipmentViewDAO(uow);
                var kept = equipments.Get(person, false).OrderBy(x => x.FactoryNumber).ToList();
                Assert.Equal(new[] { "never", "tomorrow" }, kept.Select(x => x.FactoryNumber));
                var e = kept[0];
                Assert.Equal(new object[] { db.Inspectorate.Id, "Котёл never", "Цех", "ПС", "Пnever", new DateTime(2020, 1, 2), "КВ", "" },
                    new object[] { e.Inspectorate_Id, e.EquipmentName, e.InstallationPosition, e.PassportSerie, e.PassportNumber, e.IssuePassportDate, e.Mark, e.Violations });
                Assert.True(e.Equipment_Id > 0);
                // The three-argument-plus-5 call is expected to give the two non-archived
                // equipment rows, with FactoryNumber null on each.
                var topEquipment = equipments.Get(person, true, null, 5);
                Assert.Equal(new[] { "Котёл never", "Котёл tomorrow" }, topEquipment.Select(x => x.EquipmentName).OrderBy(x => x));
                Assert.All(topEquipment, x => Assert.Null(x.FactoryNumber));
                Assert.Single(equipments.Get(person, false, null, 1));

                var attractions = new ViolationAttractionViewDAO(uow);
                var a = Assert.Single(attractions.Get(person, false));
                Assert.Equal(new object[] { db.Inspectorate.Id, "Колесо А1", "РА1", "ЗА1", "Парк", "АС", "ПА1", new DateTime(2021, 3, 4), "Высокий", "" },
                    new object[] { a.Inspectorate_Id, a.AttractionMark, a.RegistrationNumber, a.WorkNumber, a.InstallationPosition, a.PassportSerie, a.PassportNumber, a.PassportIssueDate, a.PotentialBiomechanicalRisk, a.Violations });
                // A2 was inserted after A1, so its Attraction_Id is the greater one. In this form
                // of the call, RegistrationNumber is left null.
                var topAttraction = Assert.Single(attractions.Get(person, true, null, 3));
                Assert.Equal("Колесо А2", topAttraction.AttractionMark);
                Assert.True(topAttraction.Attraction_Id > a.Attraction_Id);
                Assert.Null(topAttraction.RegistrationNumber);
            }
        }

        [Fact]
        public void WorkOnLineRegisterPagesPeriodOfInspectorateAndReadsById()
        {
            using (var uow = Db.New())
            {
                var db = new Db(uow);
                // Rows fall on days 3, 10, 20 and 28 of one month, each at 15:00. The later-hour
                // time tests whether the period's end bound keeps rows from later in its last day.
                foreach (var day in new[] { 3, 10, 20, 28 })
                {
                    uow.Database.ExecuteSqlCommand("insert into dbo.workonlineset (inspectorate_id, operationdate, name) values ({0}, {1}, {2})",
                        db.Inspectorate.Id, new DateTime(2024, 2, day, 15, 0, 0), "Выезд " + day);
                }
                var dao = new WorkOnLineViewRegisterDAO(uow);
                int count;
                // The period from day 10 to day 28 covers three rows, so count is 3 even though
                // only one row is taken. Date DESC gives 28, 20, 10; skipping 1 and taking 1
                // leaves day 20.
                var page = dao.GetWithPaging(db.Inspectorate.Id, new DateTime(2024, 2, 10), new DateTime(2024, 2, 28), 1, 1, "OperationDate DESC", "", out count);
                Assert.Equal(3, count);
                var row = Assert.Single(page);
                Assert.Equal("Выезд 20", row.Name);
                Assert.Equal(new DateTime(2024, 2, 20, 15, 0, 0), row.OperationDate);
                Assert.Equal(db.Inspectorate.Id, row.Inspectorate_Id);

                ITotalCounter total;
                // A null start keeps day 3, and the end on day 20 still keeps the 15:00 row. The
                // sort text is not a plain column order, and the expected order 3, 10, 20 is not a
                // sort by Name, which would put "Выезд 10" first. The total overload returns its
                // count through ITotalCounter.
                var byDefault = dao.GetWithPaging(db.Inspectorate.Id, null, new DateTime(2024, 2, 20), 0, 10, "Name; DELETE FROM WorkOnLineSet", null, out total);
                Assert.Equal(3, total.Count);
                Assert.Equal(new[] { "Выезд 3", "Выезд 10", "Выезд 20" }, byDefault.Select(x => x.Name));

                // Reads the day-20 row back by Id and compares it field by field with the paged
                // row.
                var read = dao.GetById(row.Id);
                Assert.Equal(new object[] { row.Name, row.OperationDate, row.Inspectorate_Id }, new object[] { read.Name, read.OperationDate, read.Inspectorate_Id });
            }
        }
    }
}

/*
 * Builds the fixture rows the tests work on: a unit of work per call, and per Db instance a fresh
 * inspectorate, inspector, person and article, with protocols and special documents built on top
 * of them. Unique hands out numbers from one shared counter, and the names, codes and document
 * numbers built here come from it, so rows from different tests don't collide. A Db must be
 * constructed on a unit of work before Protocol is called, because Protocol reads the Ids that the
 * constructor saved.
 */
using System;
using System.Threading;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Consts;
using PostgreSqlStandIn;

namespace IS.DaldeNia.DAL.AdministrativeViolation.Tests
{
    /// <summary>
    /// Records for tests. Every test makes its own inspectorate, person and documents, so tests
    /// running side by side on one database see only their own rows.
    /// </summary>
    public class Db
    {
        /// <summary>
        /// The start value is the UTC time in milliseconds (Ticks / 10000), taken modulo 10^8 and
        /// multiplied by 1000, so it lies below 10^11. For example, a millisecond count ending in
        /// 12345678 starts the counter at 12345678000, and runs started at different milliseconds
        /// begin from different points.
        /// </summary>
        private static long _next = DateTime.UtcNow.Ticks / 10000 % 100000000 * 1000;

        /// <summary>
        /// Runs once, before the first use of Db, so StandIn.Register is called ahead of any unit
        /// of work the tests open.
        /// </summary>
        static Db()
        {
            StandIn.Register();
        }

        public static long Unique()
        {
            // Interlocked.Increment keeps the values distinct even when tests run concurrently;
            // the first call returns the start value plus one.
            return Interlocked.Increment(ref _next);
        }

        public static UnitOfWork New()
        {
            return new UnitOfWork(false);
        }

        public Inspectorate Inspectorate;
        public Inspector Inspector;
        public Person Person;
        public ArticleViolations Article;

        /// <summary>
        /// An inspectorate with its inspector, a person (type 1, physical) and an article, saved.
        /// </summary>
        public Db(UnitOfWork uow)
        {
            var n = Unique();
            // Code stays in 1..1000000: n = 12345678001 gives 678001 + 1 = 678002, and the code is
            // never zero.
            Inspectorate = new Inspectorate { Name = "Инспекция " + n, Code = (int)(n % 1000000) + 1 };
            Inspector = new Inspector { Name = "Инспектор " + n, Inspectorate = Inspectorate };
            Person = new Person { Name = "Иванов Иван " + n, PersonNumber = n, BirthDate = new DateTime(1980, 5, 17) };
            Article = new ArticleViolations { Number = "ст." + n, Name = "Статья " + n, TypePerson_Id = 1, IsActive = true, OrderNumber = 1 };
            // The inspectorate is not added on its own; it is reached through
            // Inspector.Inspectorate, which Entity Framework adds together with the inspector.
            uow.DbSet<Inspector>().Add(Inspector);
            uow.DbSet<Person>().Add(Person);
            uow.DbSet<ArticleViolations>().Add(Article);
            uow.SaveChanges();
            // Inspectorate.Id is read only after the first SaveChanges has stored the
            // inspectorate, so the person is linked by a second save.
            Person.Inspectorate_Id = Inspectorate.Id;
            uow.SaveChanges();
        }

        public static OperationSpecialDocument Document(long type, string serie, string number)
        {
            return new OperationSpecialDocument
            {
                SpecialDocumentType_Id = type,
                SpecialDocument = new SpecialDocument { Number = number, SpecialDocumentBlock = new SpecialDocumentBlock { Serie = serie } }
            };
        }

        /// <summary>
        /// A protocol of the person with a physical-person protocol document; with a fine, also a
        /// decision, its resolution document and a charge of that sum.
        /// </summary>
        public Core.Data.AdministrativeViolation Protocol(UnitOfWork uow, DateTime date, decimal? fine = null, decimal paid = 0)
        {
            var protocol = new Core.Data.AdministrativeViolation
            {
                OperationDate = date, ProtocolCreatingDateTime = date, Person_Id = Person.Id, TypePerson_Id = 1, ArticleViolations_Id = Article.Id
            };
            // The document number comes from Unique, so two protocols of the same fixture never
            // share a number.
            protocol.OperationSpecialDocument.Add(Document(PlatformSpecialDocumentTypeConsts.ProtocolPhysical, "АА", Unique().ToString()));
            if (fine.HasValue)
            {
                // With a fine, the decision's deadline is 60 days after the date: 5 March 2024
                // gives 4 May 2024.
                protocol.AdministrationViolationDecision = new AdministrationViolationDecision
                {
                    FineSum = fine, ResolutionCreatingDateTime = date, MaxPerfomanceDate = date.AddDays(60), ArticleViolations_Id = Article.Id, Inspector_Id = Inspector.Id
                };
                protocol.OperationSpecialDocument.Add(Document(PlatformSpecialDocumentTypeConsts.Resolution, "ПН", Unique().ToString()));
                var charge = new PaidAction { Price = fine.Value };
                // A payment is attached only for a positive paid sum; the default of 0 leaves the
                // charge unpaid.
                if (paid > 0) charge.Payment.Add(new Payment { Price = paid });
                protocol.PaidAction.Add(charge);
            }
            string error;
            new AdministrativeViolationDAO(uow).SaveWithoutPayment(protocol, Inspector.Id, false, out error);
            // Any error text reported by the save is raised as an exception, so callers never
            // receive a protocol whose save reported an error.
            if (error != null) throw new Exception(error);
            return protocol;
        }
    }
}

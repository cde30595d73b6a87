/*
 * Checks the unit of work against the database. Entity graphs written by a DAO are read back
 * through a second unit of work with Include, raw SQL is mapped onto a class or a scalar, and
 * query text is built with literals in place of placeholders.
 */
using System;
using System.Data.Entity;
using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.Core.Data;
using Xunit;

namespace IS.DaldeNia.DAL.AdministrativeViolation.Tests
{
    /// <summary>
    /// The unit of work on the stand-in: EF writes and reads, raw queries and their row mapping.
    /// </summary>
    public class PlatformTests
    {
        [Fact]
        public void SavesReadsBackWithIncludeAndRunsGivenRawQuery()
        {
            using (var uow = Db.New())
            {
                var db = new Db(uow);
                var saved = db.Protocol(uow, new DateTime(2024, 3, 5), 3000);

                // A second unit of work has its own tracked set, so the decision, inspectorate and
                // documents checked below must be loaded by the Include paths.
                using (var other = Db.New())
                {
                    var read = other.DbSet<Core.Data.AdministrativeViolation>()
                        .Include(x => x.AdministrationViolationDecision).Include(x => x.Inspector.Inspectorate).Include(x => x.OperationSpecialDocument)
                        .Single(x => x.Id == saved.Id);
                    Assert.Equal(3000m, read.AdministrationViolationDecision.FineSum);
                    Assert.Equal(db.Inspectorate.Name, read.Inspector.Inspectorate.Name);
                    // Two documents are expected: the protocol document and the resolution
                    // document that Protocol adds because a fine was given.
                    Assert.Equal(2, read.OperationSpecialDocument.Count);
                }

                var maxId = uow.DbSet<ArticleViolations>().Max(x => x.Id);
                // GetNewId must return a value above every stored article Id.
                Assert.True(new ArticleViolationsDAO(uow).GetNewId() > maxId);
            }
        }

        /// <summary>
        /// Missing has no column in the query, and the query's Extra column has no property; the
        /// test expects both to be skipped, and the column ID to fill Id regardless of case.
        /// </summary>
        private class Row
        {
            public long Id { get; set; }
            public string Name { get; set; }
            public int? Missing { get; set; }
            public DateTime? BirthDate { get; set; }
        }

        [Fact]
        public void ExecuteQueryMapsColumnsByNameAndScalarsFromColumnZero()
        {
            using (var uow = Db.New())
            {
                var db = new Db(uow);
                var rows = uow.ExecuteQuery<Row>("SELECT id AS ID, name, 7 AS Extra, NULL AS BirthDate FROM PersonSet WHERE PersonNumber = {0}", db.Person.PersonNumber);
                Assert.Equal(db.Person.Id, Assert.Single(rows).Id);
                Assert.Equal(db.Person.Name, rows[0].Name);
                Assert.Null(rows[0].Missing);
                Assert.Null(rows[0].BirthDate);

                Assert.Equal(1, uow.ExecuteQuery<int>("SELECT COUNT(*) FROM PersonSet WHERE PersonNumber = {0}", db.Person.PersonNumber).Single());
                // Placeholders may appear out of order, and a null argument is accepted: {0} is
                // null here, so the condition holds and {1} picks the person.
                Assert.Equal(db.Person.Name, uow.ExecuteQuery<string>("SELECT Name FROM PersonSet WHERE Id = {1} AND {0} IS NULL", null, db.Person.Id).Single());
            }
        }

        [Fact]
        public void BuildQueryStringWritesLiterals()
        {
            using (var uow = Db.New())
            {
                // Expected forms: NULL for null, N-prefixed quoted text with the inner quote
                // doubled, the date as ISO text with milliseconds, and a long as a bare number.
                Assert.Equal("f(NULL, N'O''Brien', '2024-01-31T23:59:59.000', 5)",
                    uow.BuildQueryString("f({0}, {1}, {2}, {3})", null, "O'Brien", new DateTime(2024, 1, 31, 23, 59, 59), 5L));
            }
        }
    }
}

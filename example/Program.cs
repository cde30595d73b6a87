/*
 * Saves a new inspector with its inspectorate, a person and an article, then saves a protocol with
 * its decision and two special documents through AdministrativeViolationDAO.SaveWithoutPayment in
 * the same unit of work. A second unit of work reads the protocol back by id and prints it. It
 * then lists the AdministrativeViolationViewDAO rows for the person's number. The order matters:
 * the first SaveChanges produces the keys that the protocol and its decision point to.
 */
using System;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.AdministrativeViolation;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Consts;

namespace Example
{
    /// <summary>
    /// Saves a protocol with its decision through the product's DAOs and prints it read back.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Both units of work are built with lazy loading and proxies off. The navigations printed
        /// below are therefore only filled if GetById loads them itself.
        /// </summary>
        public static void Main()
        {
            PostgreSqlStandIn.StandIn.Register();
            long id;
            using (var uow = new UnitOfWork(false))
            {
                // Remainder of the clock ticks, from 0 to 999999. It is used as the person number
                // and inside both document numbers.
                var number = DateTime.Now.Ticks % 1000000;
                var inspector = new Inspector { Name = "Петров П.П.", Inspectorate = new Inspectorate { Name = "Инспекция Гостехнадзора", Code = 1 } };
                var person = new Person { Name = "Иванов Иван Иванович", PersonNumber = number, BirthDate = new DateTime(1980, 5, 17) };
                var article = new ArticleViolations { Number = "ч.1 ст. 19.22", Name = "Нарушение правил регистрации", TypePerson_Id = 1, IsActive = true };
                uow.DbSet<Inspector>().Add(inspector);
                uow.DbSet<Person>().Add(person);
                uow.DbSet<ArticleViolations>().Add(article);
                // Saving here gives person.Id and article.Id their stored values. The protocol and
                // decision below copy those values, and inspector.Id is passed to the DAO.
                uow.SaveChanges();

                // The decision is attached only by navigation. UnitOfWork maps it to the protocol
                // through the AdministrativeViolation_Id column, so no key is set on it here.
                var protocol = new IS.DaldeNia.Core.Data.AdministrativeViolation
                {
                    OperationDate = DateTime.Today, ProtocolCreatingDateTime = DateTime.Today, Person_Id = person.Id, TypePerson_Id = 1, ArticleViolations_Id = article.Id,
                    AdministrationViolationDecision = new AdministrationViolationDecision { FineSum = 3000, ArticleViolations_Id = article.Id, ResolutionCreatingDateTime = DateTime.Today, MaxPerfomanceDate = DateTime.Today.AddDays(60) }
                };
                // With number 123456 the protocol document gets number "000123456" and the
                // resolution document gets "100123456".
                protocol.OperationSpecialDocument.Add(Document(PlatformSpecialDocumentTypeConsts.ProtocolPhysical, "АА", "000" + number));
                protocol.OperationSpecialDocument.Add(Document(PlatformSpecialDocumentTypeConsts.Resolution, "ПН", "100" + number));
                string error;
                new AdministrativeViolationDAO(uow).SaveWithoutPayment(protocol, inspector.Id, false, out error);
                // A non-null error stops the run before id is taken, and the using block still
                // disposes the unit of work.
                if (error != null) throw new Exception(error);
                id = protocol.Id;
            }

            // A fresh unit of work tracks nothing from the first one, so the protocol is read from
            // storage.
            using (var uow = new UnitOfWork(false))
            {
                var read = new AdministrativeViolationDAO(uow).GetById(id);
                Console.WriteLine("Протокол {0} {1} от {2:dd.MM.yyyy}: {3}, статья {4}, инспектор {5} ({6}), постановление {7} {8}, штраф {9:0.00} руб.",
                    read.ProtocolSerie, read.ProtocolNumber, read.OperationDate, read.Person.Name, read.ArticleViolations.Number, read.Inspector.Name, read.Inspector.Inspectorate.Name,
                    read.AdministrationViolationDecision.ResolutionSerie, read.AdministrationViolationDecision.ResolutionNumber, read.AdministrationViolationDecision.FineSum);
                // The view is filtered by the person number set above. Any earlier person with the
                // same remainder is listed too.
                foreach (var row in new AdministrativeViolationViewDAO(uow).GetByPersonNumber(read.Person.PersonNumber))
                {
                    Console.WriteLine("Реестр: {0}, постановление {1}, {2}, статья {3}, штраф {4:0.00}, оплачено {5:0.00}, срок оплаты {6:dd.MM.yyyy}",
                        row.ProtocolSerieNumber, row.ResolutionSerieNumber, row.PersonName, row.ArticleViolationsNumberProtocol, row.FineSum, row.Paid, row.MaxPerfomanceDate);
                }
            }
        }

        /// <summary>
        /// Wraps a special document of the given type id in an operation link. The serie goes on
        /// the document's block and the number on the document itself.
        /// </summary>
        private static OperationSpecialDocument Document(long type, string serie, string number)
        {
            return new OperationSpecialDocument { SpecialDocumentType_Id = type, SpecialDocument = new SpecialDocument { Number = number, SpecialDocumentBlock = new SpecialDocumentBlock { Serie = serie } } };
        }
    }
}

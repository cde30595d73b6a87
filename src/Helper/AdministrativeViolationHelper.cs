/*
 * Checks whether a person, matched by normalized full name and birth date, is currently deprived
 * of a certificate under an administrative case. The lookup, the person's deprivation flag and the
 * person's violations are all read through one unit of work. The response carries code 3 and the
 * violation id when a deprivation is found, otherwise code 2 and no id.
 */
using System;
using System.Linq;

using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Core.Data.Domain.EPGU.Arguments;
using IS.DaldeNia.Core.Data.Domain.EPGU.Web;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.DAL.NSI;
using IS.DaldeNia.DAL.AdministrativeViolation;

namespace IS.DaldeNia.DAL.AdministrativeViolation.Helper
{
    public static class AdministrativeViolationHelper
    {
        #region Методы хелпера

        public static CheckBaseResponse CheckDeprivationByAdminPractice(CheckDeprivationEPGUArgument argument)
        {
            // The name is built the same way the SQL builds NameNew: spaces and the characters "
            // ' * ( ) - _ # are removed, then it is upper-cased. Change both together or no row
            // will match. A null surname gives a null name, and then no person is found.
            string newName = argument.Surname == null ? null : (argument.Surname + ' ' + argument.FirstName + ' ' + argument.MiddleName).Replace("\"", "").Replace("'", "").Replace("*", "").Replace("(", "").Replace(")", "").Replace("-", "").Replace("_", "").Replace("#", "").Replace(" ", "").ToUpper();

            using (UnitOfWork uow = new UnitOfWork(false))
            {
                // The second argument is null, so ISNULL keeps every inspectorate and the search
                // covers all of them. The SQL filters on the name only; birth date is checked
                // afterwards in memory.
                var foundPersons = uow.ExecuteQuery<FoundPerson>(@"Select Id, NameNew, BirthDate from (
                    Select
                    id,UPPER(
                    REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(Name,' ',''),'#',''),'_',''),'-',''),')',''),'(',''),'*',''),'""',''),'''','')) as NameNew,
                    BirthDate
                from vwPersonCommon where Inspectorate_Id=ISNULL({1},Inspectorate_Id)) p
                where p.NameNew={0}", newName, null);
                // Both name and birth date must match, and with several matches the first row's Id
                // is used. No match gives null, because FirstOrDefault over long? yields null, and
                // that leads to code 2.
                long? personId = foundPersons.Where(x => x.NameNew == newName && x.BirthDate == argument.BirthDate).Select(x => x.Id).FirstOrDefault();
                if (personId.HasValue)
                {
                    var person = new PersonViewDAO(uow).GetById(personId.Value);
                    // Only an explicit true counts; false or null returns code 2 without reading
                    // violations.
                    if (person.IsDeprivation == true)
                    {
                        // A violation qualifies when the certificate was confiscated, has both a
                        // number and a series, and has no decision, a decision without a return
                        // date, or a return date later than now. For example, a return date next
                        // week still counts as a deprivation.
                        var violation = new AdministrativeViolationDAO(uow).AdministrativeViolationViolationByPersonId(person.Id)
                            .Where(x => x.CertificateIsConfiscation == true
                                && x.CertificateNumber.HasValue
                                && x.CertificateSerie != null
                                && (x.AdministrationViolationDecision == null || !x.AdministrationViolationDecision.ReturnDate.HasValue
                                    || x.AdministrationViolationDecision.ReturnDate > DateTime.Now))
                            .FirstOrDefault();
                        if (violation != null)
                        {
                            return new CheckBaseResponse(violation.Id, "Есть лишение по адм. практике", 3);
                        }
                        return new CheckBaseResponse(default(long?), "Отсутствуют лишения по адм. практике", 2);
                    }
                    else
                    {
                        return new CheckBaseResponse(default(long?), "Отсутствуют лишения по адм. практике", 2);
                    }
                }
                else
                {
                    return new CheckBaseResponse(default(long?), "Отсутствуют лишения по адм. практике", 2);
                }
            }
        }

        #endregion

        #region private class FoundPerson

        /// <summary>
        /// Row shape for the person query, with properties named after the selected columns.
        /// </summary>
        private class FoundPerson
        {
            public long? Id { get; set; }
            public string NameNew { get; set; }
            public DateTime? BirthDate { get; set; }
        }

        #endregion

    }
}

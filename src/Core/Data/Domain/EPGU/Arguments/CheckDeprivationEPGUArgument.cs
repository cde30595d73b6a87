using System;

namespace IS.DaldeNia.Core.Data.Domain.EPGU.Arguments
{
    /// <summary>
    /// Запрос ЕПГУ о лишении: ФИО и дата рождения
    /// </summary>
    public class CheckDeprivationEPGUArgument
    {
        public string Surname { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public DateTime? BirthDate { get; set; }
    }
}

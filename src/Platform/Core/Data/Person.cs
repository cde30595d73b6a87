using System;

namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Лицо (физическое или юридическое) с номером личного дела
    /// </summary>
    public class Person
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public long PersonNumber { get; set; }
        public DateTime? BirthDate { get; set; }
        public long? Inspectorate_Id { get; set; }
        public bool? IsDeprivation { get; set; }
        public long? PersonGroup_Id { get; set; }
    }
}

using System.Linq;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    /// <summary>
    /// Data access for protocol supplement templates with dynamic filtering, sorting and paging.
    /// </summary>
    public class ProtocolSupplementTemplateDAO : AbstractDAO<ProtocolSupplementTemplate>
    {
        public ProtocolSupplementTemplateDAO(UnitOfWorkBase context) : base(context) { }

        /// <summary>
        /// Метод для получения шаблонов с возможностью фильтрации по атрибутам, сортировкой по необходимым атрибутам и постраничной 
        /// выборкой. Если нужно получить все элементы выборки, необходимо во входном параметре фильтрации передать null
        /// </summary>
        /// <param name="start">Стартовая позиция, с которой необходимо получить элементы выборки</param>
        /// <param name="limit">Максимальное количество элементов, которое необходимо получить</param>
        /// <param name="sortBy">Имя атрибута, по которому необходимо выполнить сортировку. Если параметр не задан, то выполняется сортировка по умолчанию</param>
        /// <param name="count">Общее количество элементов выборки</param>
        /// <param name="searchBy">Фильтр</param>
        ///  <param name="searchByType">Словарь, соответствия свойства и типа коллекции его свойства.<br /> Является вспомогательным для фильтрации по свойствам сложных объектов</param>
        /// <param name="defaultSortBy">Имя свойства для сортировки, которое задается по умолчанию</param>
        /// <returns>Коллекцию объектов, удовлетворяющих условию в методе</returns>
        public System.Collections.Generic.List<ProtocolSupplementTemplate> GetAllWithPaging(int start, int limit, string sortBy, string defaultSortBy, out int count, System.Collections.Generic.IDictionary<string, Platform.Core.Data.Infrastructure.ParamQuery.SearchItem> searchBy, System.Collections.Generic.IDictionary<string, string> searchByType)
        {
            // Filtering and sorting come before counting and paging. count is the total matched
            // before Skip/Take: with 35 matches, start 20 and limit 10 return items 21 to 30 with
            // count 35. Counting and fetching run as two separate queries.
            var iQueryAll = DbSetView.WhereDynamic(searchBy, searchByType).OrderDynamic(sortBy, defaultSortBy);
            count = iQueryAll.Count();
            return iQueryAll.Skip(start).Take(limit).ToList();
        }
    }
}

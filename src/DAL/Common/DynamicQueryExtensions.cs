/*
 * Builds LINQ expression trees from property paths sent by the client, so a query can be filtered
 * and sorted by names known only at run time. WhereDynamic adds one Where per filled condition,
 * and OrderDynamic adds one OrderBy or OrderByDescending call. Both resolve dotted paths through
 * Property, and the query provider translates the trees they produce.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;

namespace IS.DaldeNia.DAL.Common
{
    /// <summary>
    /// Фильтр и сортировка по именам свойств, заданным клиентом.
    /// </summary>
    public static class DynamicQueryExtensions
    {
        /// <summary>
        /// Отбор по каждому условию searchBy: ключ - путь к свойству ("Inspector.Name"); строки
        /// ищутся по вхождению, прочие значения - на равенство. searchByType задаёт для свойства
        /// сложного типа имя его свойства, по которому идёт отбор. null - без отбора.
        /// </summary>
        public static IQueryable<T> WhereDynamic<T>(this IQueryable<T> source, IDictionary<string, SearchItem> searchBy, IDictionary<string, string> searchByType)
        {
            // A null searchBy leaves the query as it is. Entries whose item is null or whose Value
            // is empty are skipped.
            if (searchBy == null) return source;
            foreach (var search in searchBy.Where(x => x.Value != null && !string.IsNullOrEmpty(x.Value.Value)))
            {
                string subProperty;
                // For example, key "Inspector" with searchByType["Inspector"] = "Name" gives the
                // path "Inspector.Name".
                var path = searchByType != null && searchByType.TryGetValue(search.Key, out subProperty) ? search.Key + "." + subProperty : search.Key;
                var parameter = Expression.Parameter(typeof(T), "x");
                var member = Property(parameter, path);
                Expression condition;
                if (member.Type == typeof(string))
                {
                    condition = Expression.Call(member, typeof(string).GetMethod("Contains", new[] { typeof(string) }), Expression.Constant(search.Value.Value));
                }
                else
                {
                    // Nullable is unwrapped so that the text "5" converts to long for a long?
                    // property. ChangeType throws if the text does not parse as that type.
                    var type = Nullable.GetUnderlyingType(member.Type) ?? member.Type;
                    var value = Convert.ChangeType(search.Value.Value, type, CultureInfo.InvariantCulture);
                    // The constant is converted back to the member's own type because
                    // Expression.Equal needs both sides to have the same type.
                    condition = Expression.Equal(member, Expression.Convert(Expression.Constant(value), member.Type));
                }
                // Each condition adds its own Where, so the conditions combine with AND.
                source = source.Where(Expression.Lambda<Func<T, bool>>(condition, parameter));
            }
            return source;
        }

        /// <summary>
        /// Сортировка "Свойство [ASC|DESC]"; без sortBy - по defaultSortBy, без обоих - по Id.
        /// </summary>
        public static IQueryable<T> OrderDynamic<T>(this IQueryable<T> source, string sortBy, string defaultSortBy)
        {
            // For example, "Name DESC" splits into ["Name", "DESC"]. The first token names the
            // property, and only a last token of DESC, in any case, sorts descending.
            var sort = (string.IsNullOrWhiteSpace(sortBy) ? (string.IsNullOrWhiteSpace(defaultSortBy) ? "Id" : defaultSortBy) : sortBy).Trim().Split(' ');
            var parameter = Expression.Parameter(typeof(T), "x");
            var member = Property(parameter, sort[0]);
            var descending = sort.Length > 1 && sort[sort.Length - 1].Equals("DESC", StringComparison.OrdinalIgnoreCase);
            // The method is called by name because the key type is known only from member.Type.
            var call = Expression.Call(typeof(Queryable), descending ? "OrderByDescending" : "OrderBy", new[] { typeof(T), member.Type },
                source.Expression, Expression.Quote(Expression.Lambda(member, parameter)));
            return source.Provider.CreateQuery<T>(call);
        }

        private static Expression Property(Expression instance, string path)
        {
            // Each dot-separated segment becomes a property access on the previous expression. An
            // unknown name throws.
            return path.Split('.').Aggregate(instance, Expression.Property);
        }
    }
}

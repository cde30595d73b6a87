/*
 * Wraps an EF6 DbContext that owns one connection, keeps it open, and builds it from environment
 * variables, and adds raw SQL helpers. ExecuteQuery turns {n} placeholders into command
 * parameters, runs the command through EF's interception dispatcher inside any current context
 * transaction, and maps the rows onto T. BuildQueryString instead writes the values into the SQL
 * text as literals, and both helpers use the same placeholder pattern.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.Interception;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace IS.DaldeNia.Platform.DAL.Common
{
    /// <summary>
    /// Единица работы: один контекст EF6 над моделью. Соединение открыто всё время жизни единицы
    /// работы, так что TransactionScope вокруг нескольких вызовов обходится одним соединением.
    /// </summary>
    public abstract class UnitOfWorkBase : DbContext
    {
        private static readonly Regex Placeholder = new Regex(@"\{(\d+)\}");

        /// <summary>
        /// Passing true makes the context own the connection and dispose of it along with itself.
        /// Opening it here lets ExecuteQuery create and run commands on Database.Connection
        /// directly.
        /// </summary>
        protected UnitOfWorkBase(DbConnection connection, DbCompiledModel model)
            : base(connection, model, true)
        {
            Database.Connection.Open();
        }

        /// <summary>
        /// Соединение из настроек DALDENIA_PROVIDER (по умолчанию System.Data.SqlClient) и
        /// DALDENIA_CONNECTION.
        /// </summary>
        protected static DbConnection CreateConnection()
        {
            var provider = Environment.GetEnvironmentVariable("DALDENIA_PROVIDER");
            // DbProviderFactories.GetFactory throws if the named provider is not registered.
            var connection = DbProviderFactories.GetFactory(string.IsNullOrEmpty(provider) ? "System.Data.SqlClient" : provider).CreateConnection();
            connection.ConnectionString = Environment.GetEnvironmentVariable("DALDENIA_CONNECTION");
            return connection;
        }

        public System.Data.Entity.DbSet<T> DbSet<T>() where T : class
        {
            return Set<T>();
        }

        /// <summary>
        /// Runs the SQL with {0}..{n} as command parameters, through EF's dispatcher so that
        /// interceptors see it, and maps the rows onto T by column name, ignoring case. A scalar T
        /// reads column 0.
        /// </summary>
        public List<T> ExecuteQuery<T>(string sql, params object[] values)
        {
            // A single null argument arrives as a null array. Treating it as one null value makes
            // {0} bind SQL NULL.
            values = values ?? new object[] { null };
            var command = Database.Connection.CreateCommand();
            // Enlists the command in a transaction begun on this context, if there is one.
            command.Transaction = Database.CurrentTransaction?.UnderlyingTransaction;
            // Only indexes that have a value become parameters. With one value, {0} becomes @p0
            // and {1} stays as written.
            command.CommandText = Placeholder.Replace(sql, m => int.Parse(m.Groups[1].Value) < values.Length ? "@p" + m.Groups[1].Value : m.Value);
            // Distinct gives a repeated placeholder, such as {0} in the register filter, a single
            // parameter.
            foreach (var i in Placeholder.Matches(sql).Select(m => int.Parse(m.Groups[1].Value)).Where(i => i < values.Length).Distinct())
            {
                var parameter = command.CreateParameter();
                parameter.ParameterName = "@p" + i;
                // ADO.NET treats a parameter with a null Value as not supplied, while DBNull.Value
                // sends SQL NULL.
                parameter.Value = values[i] ?? DBNull.Value;
                command.Parameters.Add(parameter);
            }

            var result = new List<T>();
            var type = typeof(T);
            // A Nullable of any struct counts as scalar, so results typed as int? are read from
            // column 0.
            var scalar = type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || Nullable.GetUnderlyingType(type) != null;
            using (var reader = DbInterception.Dispatch.Command.Reader(command, new DbCommandInterceptionContext()))
            {
                // The column-to-property map is built once per query. Columns with no writable
                // property are skipped, and properties with no column keep their defaults.
                var properties = new Dictionary<int, PropertyInfo>();
                if (!scalar)
                {
                    for (var i = 0; i < reader.FieldCount; i++)
                    {
                        var property = type.GetProperty(reader.GetName(i), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                        if (property != null && property.CanWrite) properties[i] = property;
                    }
                }
                while (reader.Read())
                {
                    if (scalar)
                    {
                        result.Add((T)ConvertValue(reader.GetValue(0), type));
                        continue;
                    }
                    // Passing true allows a non-public parameterless constructor.
                    var item = (T)Activator.CreateInstance(type, true);
                    foreach (var pair in properties)
                    {
                        pair.Value.SetValue(item, ConvertValue(reader.GetValue(pair.Key), pair.Value.PropertyType));
                    }
                    result.Add(item);
                }
            }
            return result;
        }

        private static object ConvertValue(object value, Type type)
        {
            // NULL gives the type's default: 0 for int, and null for int? and for reference types.
            if (value == null || value is DBNull) return type.IsValueType ? Activator.CreateInstance(type) : null;
            var target = Nullable.GetUnderlyingType(type) ?? type;
            // An int column read into a long property is converted, while values that already
            // match are returned as they are.
            return target.IsInstanceOfType(value) ? value : Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The SQL with each {n} replaced by its value as a SQL literal; the caller runs it without
        /// parameters.
        /// </summary>
        public string BuildQueryString(string sql, params object[] values)
        {
            values = values ?? new object[] { null };
            return Placeholder.Replace(sql, m =>
            {
                // Unlike ExecuteQuery, an index beyond the values throws IndexOutOfRangeException.
                var value = values[int.Parse(m.Groups[1].Value)];
                if (value == null) return "NULL";
                // Quotes are doubled, so a'b becomes N'a''b'.
                if (value is string) return "N'" + ((string)value).Replace("'", "''") + "'";
                if (value is DateTime) return "'" + ((DateTime)value).ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";
                if (value is bool) return (bool)value ? "1" : "0";
                // Invariant culture keeps 1.5 as 1.5 rather than 1,5.
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            });
        }
    }
}

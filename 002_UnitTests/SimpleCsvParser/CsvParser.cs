using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace SimpleCsvParser
{
    public class CsvParser
    {
        /// <summary>
        /// Parses CSV text whose first line is the header into one T for each further line.
        /// </summary>
        public List<T> Parse<T>(string data, string delimiter) where T : IPopulatedFromCsv, new()
        {
            var lines = GetLines(data).ToList();
            if (lines.Count == 0)
            {
                return new List<T>();
            }

            var fields = MapHeaderToProperties<T>(GetFieldsFromHeader(lines[0], delimiter));
            return lines.Skip(1).Select(line => Populate<T>(line, delimiter, fields)).ToList();
        }

        /// <summary>
        /// Splits the text on CR, LF or CRLF and drops blank and white-space-only lines.
        /// </summary>
        protected IEnumerable<string> GetLines(string data)
        {
            return data.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None)
                .Where(line => !string.IsNullOrWhiteSpace(line));
        }

        protected string[] GetFieldsFromHeader(string header, string delimiter)
        {
            return header.Length == 0
                ? new string[0]
                : header.Split(delimiter).Select(field => field.Trim()).ToArray();
        }

        /// <summary>
        /// Gives one slot per header column, in header order: the property of that name, else the
        /// property aliased to it, else null.
        /// </summary>
        protected PropertyInfo[] MapHeaderToProperties<T>(IEnumerable<string> header) where T : IPopulatedFromCsv
        {
            var properties = typeof(T).GetProperties();
            return header
                .Select(name => properties.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))
                    ?? AliasedProperty(typeof(T), name))
                .ToArray();
        }

        protected PropertyInfo AliasedProperty(Type type, string alias)
        {
            var aliased = type.GetProperties()
                .Where(p => string.Equals(p.GetCustomAttribute<ColumnMapAttribute>()?.Header, alias, StringComparison.OrdinalIgnoreCase))
                .ToList();
            if (aliased.Count > 1)
            {
                throw new CsvParserDuplicateAliasException(alias);
            }

            return aliased.FirstOrDefault();
        }

        protected T Populate<T>(string line, string delimiter, PropertyInfo[] fields) where T : IPopulatedFromCsv, new()
        {
            var values = line.Split(delimiter);
            var item = new T();
            for (var i = 0; i < fields.Length; i++)
            {
                fields[i]?.SetValue(item, values[i].Trim());
            }

            return item;
        }
    }
}

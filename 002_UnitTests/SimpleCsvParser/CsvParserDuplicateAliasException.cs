/*
 * Thrown when two or more properties alias the same header column, case-insensitively.
 */
using System;

namespace SimpleCsvParser
{
    public class CsvParserDuplicateAliasException : Exception
    {
        public CsvParserDuplicateAliasException(string alias)
            : base($"{alias} is aliased more than once.")
        {
        }
    }
}

using System;

namespace SimpleCsvParser
{
    /// <summary>
    /// Maps a property to the header column named by Header, when the property's own name does not match.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnMapAttribute : Attribute
    {
        public string Header { get; set; }
    }
}

namespace SimpleCsvParser
{
    /// <summary>
    /// Marks a type whose properties CsvParser fills from the columns of a CSV row.
    /// </summary>
    public interface IPopulatedFromCsv
    {
    }
}

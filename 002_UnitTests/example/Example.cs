#:project ../SimpleCsvParser/SimpleCsvParser.csproj
using SimpleCsvParser;

// Parses the CSV file named on the command line and prints one line per row.
var people = new CsvParser().Parse<Person>(File.ReadAllText(args[0]), ",");
foreach (var person in people)
{
    Console.WriteLine($"{person.Name}, {person.Age}, lives in {person.City}");
}

public class Person : IPopulatedFromCsv
{
    public string? Name { get; set; }

    public string? Age { get; set; }

    [ColumnMap(Header = "Home town")]
    public string? City { get; set; }
}

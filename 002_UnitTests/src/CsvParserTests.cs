/*
 * Tests a CSV parser that turns delimited text into objects. Each test calls one stage directly:
 * splitting text into lines, splitting the header into trimmed fields, matching each header field
 * to a property by name or ColumnMap alias, and filling an instance from a data row. The sample
 * classes give property layouts with exact names, aliases, a duplicate alias, extra or missing
 * properties, and reversed declaration order. The header-to-property array is positional, and
 * Populate reads it slot by slot against the row's values.
 */
using System.Linq;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using SimpleCsvParser;

namespace UnitTests
{
    /// <summary>
    /// Every property name matches a header exactly, so this class shows plain name matching with
    /// no aliases.
    /// </summary>
    public class NoAliases : IPopulatedFromCsv
    {
        public string A { get; set; }

        public string B { get; set; }

        public string C { get; set; }
    }

    public class WithAlias : IPopulatedFromCsv
    {
        public string A { get; set; }

        public string B { get; set; }

        /// <summary>
        /// TheCField can only receive column C through this attribute, because its own name matches
        /// no header.
        /// </summary>
        [ColumnMap(Header = "C")]
        public string TheCField { get; set; }
    }

    /// <summary>
    /// Two properties claim header C, so looking up C has no single answer and AliasedProperty
    /// throws.
    /// </summary>
    public class WithDuplicateAlias : IPopulatedFromCsv
    {
        public string A { get; set; }

        public string B { get; set; }

        [ColumnMap(Header = "C")]
        public string TheCField { get; set; }

        [ColumnMap(Header = "C")]
        public string Oops { get; set; }
    }

    /// <summary>
    /// D has no column, which shows that an extra property does not add a slot to the mapping.
    /// </summary>
    public class NoMatchingField : IPopulatedFromCsv
    {
        public string A { get; set; }

        public string B { get; set; }

        public string C { get; set; }

        public string D { get; set; }
    }

    /// <summary>
    /// With no B, header B finds no property, and its slot in the mapping is null.
    /// </summary>
    public class NoMatchingProperty : IPopulatedFromCsv
    {
        public string A { get; set; }

        public string C { get; set; }
    }

    /// <summary>
    /// The properties are declared as C, B, A, the reverse of the header order used in the tests.
    /// </summary>
    public class Disordered : IPopulatedFromCsv
    {
        public string C { get; set; }

        public string B { get; set; }

        public string A { get; set; }
    }

    [TestClass]
    public class CsvParserTests : CsvParser
    {
        [TestMethod]
        public void BlankAndWhitespaceLinesAreSkippedTest()
        {
            // Each input holds no non-whitespace text, so GetLines returns nothing; a line of
            // spaces counts as blank.
            GetLines("").Count().Should().Be(0);
            GetLines(" ").Count().Should().Be(0);
            GetLines("\r").Count().Should().Be(0);
            GetLines("\n").Count().Should().Be(0);
            GetLines("\r\n").Count().Should().Be(0);
        }

        [TestMethod]
        public void CRLFBothCreateNewLineTest()
        {
            // A lone \r, a lone \n and \r\n each separate "a" from "b".
            GetLines("a\rb").Count().Should().Be(2);
            GetLines("a\nb").Count().Should().Be(2);
            GetLines("a\r\nb").Count().Should().Be(2);
        }

        [TestMethod]
        public void HeaderSplitByDelimiterTest()
        {
            GetFieldsFromHeader("a,b,c", ",").Count().Should().Be(3);
        }

        [TestMethod]
        public void SingleHeaderTest()
        {
            GetFieldsFromHeader("a", ",").Count().Should().Be(1);
        }

        [TestMethod]
        public void NoHeaderTest()
        {
            // An empty header gives zero fields, while ",," gives three empty ones.
            GetFieldsFromHeader("", ",").Count().Should().Be(0);
        }

        [TestMethod]
        public void EmptyHeaderFieldIsAllowedTest()
        {
            GetFieldsFromHeader("a,,c", ",").Count().Should().Be(3);
        }

        [TestMethod]
        public void BlankHeaderFieldsAreAllowedTest()
        {
            // Two delimiters make three fields: one before the first comma, one between the commas
            // and one after the last.
            GetFieldsFromHeader(",,", ",").Count().Should().Be(3);
        }

        [TestMethod]
        public void HeaderIsTrimmedTest()
        {
            GetFieldsFromHeader("a ", ",")[0].Should().Be("a");
            GetFieldsFromHeader(" a", ",")[0].Should().Be("a");
        }

        [TestMethod]
        public void DirectMappingTest()
        {
            MapHeaderToProperties<NoAliases>(new [] { "A", "B", "C" }).Count().Should().Be(3);
        }

        [TestMethod]
        public void AliasTest()
        {
            MapHeaderToProperties<WithAlias>(new [] { "A", "B", "C" }).Count().Should().Be(3);
        }

        [TestMethod]
        public void CaseInsensitiveTest()
        {
            MapHeaderToProperties<NoAliases>(new [] { "a", "b", "c" }).Count().Should().Be(3);
        }

        [TestMethod]
        public void AdditionalPropertyTest()
        {
            // The result size comes from the header, not the class: three headers and four
            // properties give 3.
            MapHeaderToProperties<NoMatchingField>(new[] { "A", "B", "C" }).Count().Should().Be(3);
        }

        [TestMethod]
        public void MissingPropertyTest()
        {
            // The result is still 3 with only two properties, because a header with no match keeps
            // its slot.
            MapHeaderToProperties<NoMatchingProperty>(new[] { "A", "B", "C" }).Count().Should().Be(3);
        }

        [TestMethod]
        public void FieldNotMappedTest()
        {
            // Slots follow header order, so index 1 belongs to "B", which this class lacks.
            var fields = MapHeaderToProperties<NoMatchingProperty>(new[] { "A", "B", "C" });
            fields.Count().Should().Be(3);
            fields[0].Should().NotBeNull();
            fields[1].Should().BeNull();
            fields[2].Should().NotBeNull();
        }

        [TestMethod]
        public void CaseInsensitiveAliasTest()
        {
            AliasedProperty(typeof(WithAlias), "c").Should().NotBeNull();
        }

        [TestMethod]
        public void PropertyNotFoundTest()
        {
            AliasedProperty(typeof(NoAliases), "D").Should().BeNull();
        }

        [TestMethod]
        public void DuplicateAliasTest()
        {
            // Invoking wraps the call, so the test checks the thrown exception instead of failing
            // on it.
            this.Invoking(_ => AliasedProperty(typeof(WithDuplicateAlias), "C"))
                .Should()
                .Throw<CsvParserDuplicateAliasException>()
                .WithMessage("C is aliased more than once.");
        }

        [TestMethod]
        public void PopulateFieldsTest()
        {
            var fields = MapHeaderToProperties<NoAliases>(new[] { "a", "b", "c" });
            // Value i of the split row goes to the property in fields[i], and the lowercase
            // headers still matched A, B and C.
            var pop = Populate<NoAliases>("1,2,3", ",", fields);
            pop.A.Should().Be("1");
            pop.B.Should().Be("2");
            pop.C.Should().Be("3");
        }

        [TestMethod]
        public void PopulatedFieldsAreTrimmedTest()
        {
            var fields = MapHeaderToProperties<NoAliases>(new[] { "a", "b", "c" });
            // Each value is trimmed after the split, so "1 ", " 2" and " 3 " become 1, 2 and 3.
            var pop = Populate<NoAliases>("1 , 2, 3 ", ",", fields);
            pop.A.Should().Be("1");
            pop.B.Should().Be("2");
            pop.C.Should().Be("3");
        }

        [TestMethod]
        public void PopulateFieldNotMappedTest()
        {
            var fields = MapHeaderToProperties<NoMatchingProperty>(new[] { "a", "b", "c" });
            // The "2" lines up with the null slot for header b, so no property receives it.
            var pop = Populate<NoMatchingProperty>("1,2,3", ",", fields);
            pop.A.Should().Be("1");
            pop.C.Should().Be("3");
        }

        [TestMethod]
        public void OrderedTest()
        {
            var fields = MapHeaderToProperties<NoAliases>(new[] { "A", "B", "C" });
            fields[0].Name.Should().Be("A");
            fields[1].Name.Should().Be("B");
            fields[2].Name.Should().Be("C");
        }

        [TestMethod]
        public void DisorderedTest()
        {
            // The mapping follows the header order A, B, C, not the class's declared order C, B,
            // A.
            var fields = MapHeaderToProperties<Disordered>(new[] {"A", "B", "C"});
            fields[0].Name.Should().Be("A");
            fields[1].Name.Should().Be("B");
            fields[2].Name.Should().Be("C");
        }

        [TestMethod]
        public void ParseTest()
        {
            // The header's "c" is the alias of TheCField, and the blank line gives no object.
            var rows = Parse<WithAlias>("a,b,c\n1,2,3\n\n4,5,6", ",");
            // Equal also checks order, so objects come out in line order: "1"+"2"+"3" gives "123",
            // then "456".
            rows.Select(r => r.A + r.B + r.TheCField).Should().Equal("123", "456");
        }
    }
}

/*
 * Checks that Filters.Program.Main copies console input to output, dropping empty and
 * white-space-only lines.
 */
using System;
using System.IO;
using FluentAssertions;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace UnitTests
{
    [TestClass]
    public class FiltersTests
    {
        [TestMethod]
        public void MainWritesOnlyLinesWithTextTest()
        {
            var output = new StringWriter();
            // The empty line and the spaces-only line must both vanish from output.
            Console.SetIn(new StringReader("a\n\n  \nb c\n"));
            Console.SetOut(output);
            Filters.Program.Main();
            output.ToString().Should().Be("a" + Environment.NewLine + "b c" + Environment.NewLine);
        }
    }
}

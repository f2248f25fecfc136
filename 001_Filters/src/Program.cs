using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Filters
{
  internal class Program
  {
    // Copies each line of standard input for which StringFilters.Filter holds to standard output.
    internal static void Main()
    {
      string line;
      while ((line = Console.ReadLine()) != null)
      {
        if (StringFilters.Filter.Invoke(line))
        {
          Console.WriteLine(line);
        }
      }
    }

    internal static class String
    {
      // True when the string is null, empty or white space only.
      internal sealed class StringTest : FSharpFunc<string, bool>
      {
        public override bool Invoke(string value) => string.IsNullOrWhiteSpace(value);
      }

      internal sealed class BoolMapper : FSharpFunc<bool, bool>
      {
        public override bool Invoke(bool value) => !value;
      }

      // Applies the test to the string, then the mapper to that result.
      internal sealed class CombinedStringFilter : FSharpFunc<string, bool>
      {
        private readonly FSharpFunc<bool, bool> mapper;
        private readonly FSharpFunc<string, bool> test;

        internal CombinedStringFilter(FSharpFunc<bool, bool> mapper, FSharpFunc<string, bool> test)
        {
          this.mapper = mapper;
          this.test = test;
        }

        public override bool Invoke(string value) => mapper.Invoke(test.Invoke(value));
      }
    }
  }

  internal static class StringFilters
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly FSharpFunc<string, bool> Filter;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static int Counter;

    static StringFilters()
    {
      // Static constructor runs once before first access to Filter, so every caller shares this
      // single composed instance.
      Filter = new Program.String.CombinedStringFilter(new Program.String.BoolMapper(), new Program.String.StringTest());
    }
  }
}

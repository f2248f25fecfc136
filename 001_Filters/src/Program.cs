using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Filters
{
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

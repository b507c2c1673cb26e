/*
 * Node change kinds: add, remove, reset, and changes of name or value.
 */
using System.Runtime;
using System.Diagnostics.CodeAnalysis;

namespace C1.LiveLinq.LiveViews.Xml
{
    internal enum NodeChangeType
    {
        Add,
        Name,
        Value,
        Remove,
        Reset
    }
}

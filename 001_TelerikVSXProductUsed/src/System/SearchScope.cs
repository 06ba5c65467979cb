/*
 * Flags that choose which directories a file search covers; values can be combined bitwise.
 */
using System;

namespace Telerik.VSX.ProductUsed.System
{
    [Flags]
    public enum SearchScope
    {
        Root = 1 << 0, /* 1 */
        ParentsRoot = 1 << 1 /* 2 */
    }
}

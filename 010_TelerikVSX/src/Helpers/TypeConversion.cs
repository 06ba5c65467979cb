/*
 * Wraps Enum.Parse with a cast; matching is case-sensitive, and unknown names throw
 * ArgumentException.
 */
using System;

namespace Telerik.VSX.Helpers
{
    internal class TypeConversion
    {
        public static TEnumType ParseEnum<TEnumType>(string value)
        {
            return (TEnumType)Enum.Parse(typeof(TEnumType), value);
        }
    }
}

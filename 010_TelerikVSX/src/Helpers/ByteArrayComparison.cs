/*
 * Compares two byte arrays by value. Two nulls count as equal and a single null as unequal.
 * Otherwise the arrays match only when they have the same length and equal bytes at every index.
 */
namespace Telerik.VSX.Helpers
{
    internal static class ByteArrayComparison
    {
        public static bool CheckByteArraysEqual(byte[] a, byte[] b)
        {
            if (a == null && b != null)
            {
                return false;
            }

            if (a != null && b == null)
            {
                return false;
            }

            if (a == null && b == null)
            {
                return true;
            }

            // This is reached only when both arrays are non-null, so reading Length cannot fail.
            if (a.Length != b.Length)
            {
                return false;
            }

            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                {
                    return false;
                }
            }

            return true;
        }
    }
}

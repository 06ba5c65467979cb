/*
 * Exposes the current local and UTC clock times through IDateTimeProvider, reading DateTime afresh
 * on every access.
 */
using System;

namespace Telerik.VSX.SystemWrappers
{
    public class DateTimeProvider : IDateTimeProvider
    {
        public DateTime Now
        {
            get
            {
                return DateTime.Now;
            }
        }

        public DateTime UtcNow
        {
            get
            {
                return DateTime.UtcNow;
            }
        }
    }
}

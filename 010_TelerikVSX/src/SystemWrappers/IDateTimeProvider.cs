using System;

namespace Telerik.VSX.SystemWrappers
{
    /// <summary>
    /// The current time, so callers can be given another clock.
    /// </summary>
    public interface IDateTimeProvider
    {
        DateTime Now { get; }

        DateTime UtcNow { get; }
    }
}

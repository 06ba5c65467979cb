/*
 * Error logger with an exception handler that does nothing, used as the default.
 */
namespace Telerik.NuGet.Logging
{
    public class BaseErrorLogger : ErrorLogger
    {
        public BaseErrorLogger() : base((e, pc, ec) => { })
        {
        }
    }
}

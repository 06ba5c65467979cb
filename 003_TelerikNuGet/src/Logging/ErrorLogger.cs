/*
 * Logger that sends each exception, with a product code and a category, to a handler the caller
 * supplies. It also passes the exception message to the NuGet LoggerBase error path. Its own Log
 * override ignores every message.
 */
using System;
using System.Threading.Tasks;
using NuGet.Common;

namespace Telerik.NuGet.Logging
{
    public class ErrorLogger : LoggerBase, ILogger, IExceptionLogger
    {
        private readonly Action<Exception, string, string> exceptionHandler;

        public ErrorLogger(Action<Exception, string, string> exceptionHandler)
        {
            this.exceptionHandler = exceptionHandler;
        }

        public void LogError(Exception ex, string productCode, string errorCategory)
        {
            // The handler runs first, so an exception thrown by the handler stops the base logging
            // call.
            this.exceptionHandler(ex, productCode, errorCategory);
            base.LogError(ex.Message);
        }

        public override void Log(ILogMessage message)
        {
        }

        public override Task LogAsync(ILogMessage message)
        {
            // Runs the empty Log on the thread pool.
            return Task.Run(() => Log(message));
        }
    }
}

/*
 * Restarts Visual Studio through the shell service, trying elevated restarts first and falling
 * back to a normal restart. IVsShell3.RestartElevated runs first; a non-zero HRESULT leads to
 * IVsShell4.Restart, first elevated and then normal. Any remaining failure or exception is traced
 * and raised as an ApplicationException with a fixed message.
 */
using System;
using System.Diagnostics;
using Microsoft.VisualStudio.Shell.Interop;

namespace Telerik.VSX.Helpers
{
    public static class VisualStudioRestarter
    {
        public static void RestartVSIDE(IServiceProvider serviceProvider)
        {
            try
            {
                var returnValue = 0;

                Trace.WriteLine("Attempting to restart the IDE");

                // A cast failure here is caught below and reported as the same restart failure.
                var vsShell = (IVsShell3)serviceProvider.GetService(typeof(SVsShell));

                returnValue = vsShell.RestartElevated();

                if (returnValue != 0)
                {
                    var vsShell4 = (IVsShell4)vsShell;

                    returnValue = vsShell4.Restart((uint)__VSRESTARTTYPE.RESTART_Elevated);

                    //--If the elevated restart fails for any reason, attempt a normal restart
                    if (returnValue != 0)
                    {
                        returnValue = vsShell4.Restart((uint)__VSRESTARTTYPE.RESTART_Normal);
                    }
                }
                    
                // The traced value comes from whichever call ran last, not necessarily from
                // RestartElevated.
                Trace.WriteLine(string.Format("RestartElevated method call result: {0}", returnValue));

                if (returnValue != 0)
                {
                    // This throw is inside the try, so the catch below traces it and throws a new
                    // ApplicationException in its place.
                    ThrowFailedRestartException();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("Exception while attempting to restart Visual Studio; Exception: {0}", ex.ToString()));
                // The original exception is only traced; the thrown exception carries no inner
                // exception.
                ThrowFailedRestartException();
            }
        }

        private static void ThrowFailedRestartException()
        {
            ThrowFailedRestartException(null);
        }

        /// <summary>
        /// A null inner exception gives the message-only form.
        /// </summary>
        private static void ThrowFailedRestartException(Exception ex)
        {
            string message = "Failed to restart Visual Studio";
            if (ex == null)
            {
                throw new ApplicationException(message);
            }

            throw new ApplicationException(message, ex);
        }
    }
}

using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Telerik.VSX.Internal.VisualStudio
{
    /// <summary>
    /// Writes entries to the activity log of Visual Studio; without an activity log nothing is
    /// written.
    /// </summary>
    public static class VsActivityLogLogger
    {
        public static void LogWarning(string source, string message)
        {
            VsActivityLogLogger.Log(__ACTIVITYLOG_ENTRYTYPE.ALE_WARNING, source, message);
        }

        public static void LogError(string source, string message)
        {
            VsActivityLogLogger.Log(__ACTIVITYLOG_ENTRYTYPE.ALE_ERROR, source, message);
        }

        private static void Log(__ACTIVITYLOG_ENTRYTYPE entryType, string source, string message)
        {
            var log = Package.GetGlobalService(typeof(SVsActivityLog)) as IVsActivityLog;
            if (log != null)
            {
                log.LogEntry((uint)entryType, source, message);
            }
        }
    }
}

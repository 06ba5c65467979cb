// Stands in for Visual Studio's activity log (SVsActivityLog): entries go to standard error.
namespace DevEnv
{
    using System;
    using System.Collections.Generic;
    using Microsoft.VisualStudio.Shell.Interop;

    public class ActivityLog : IVsActivityLog
    {
        public ActivityLog()
        {
            this.Entries = new List<string>();
        }

        /// <summary>
        /// Every entry written, as "type source: text".
        /// </summary>
        public List<string> Entries { get; private set; }

        public int LogEntry(uint actType, string pszSource, string pszDescription)
        {
            var entry = string.Format("{0} {1}: {2}", (__ACTIVITYLOG_ENTRYTYPE)actType, pszSource, pszDescription);
            lock (this.Entries)
            {
                this.Entries.Add(entry);
            }
            // Entries go to standard error and to Entries; Visual Studio writes its activity log
            // to an XML file.
            Console.Error.WriteLine("[activity log] " + entry);
            return 0;
        }

        public int LogEntryGuid(uint actType, string pszSource, string pszDescription, Guid guid)
        {
            // The GUID joins the description text; Visual Studio keeps GUID, result code and path
            // as separate entry fields.
            return this.LogEntry(actType, pszSource, pszDescription + " " + guid.ToString("B"));
        }

        public int LogEntryHr(uint actType, string pszSource, string pszDescription, int hr)
        {
            return this.LogEntry(actType, pszSource, pszDescription + string.Format(" (hr 0x{0:X8})", hr));
        }

        public int LogEntryGuidHr(uint actType, string pszSource, string pszDescription, Guid guid, int hr)
        {
            return this.LogEntryHr(actType, pszSource, pszDescription + " " + guid.ToString("B"), hr);
        }

        public int LogEntryPath(uint actType, string pszSource, string pszDescription, string pszPath)
        {
            return this.LogEntry(actType, pszSource, pszDescription + " " + pszPath);
        }

        public int LogEntryGuidPath(uint actType, string pszSource, string pszDescription, Guid guid, string pszPath)
        {
            return this.LogEntryPath(actType, pszSource, pszDescription + " " + guid.ToString("B"), pszPath);
        }

        public int LogEntryHrPath(uint actType, string pszSource, string pszDescription, int hr, string pszPath)
        {
            return this.LogEntryHr(actType, pszSource, pszDescription + " " + pszPath, hr);
        }

        public int LogEntryGuidHrPath(uint actType, string pszSource, string pszDescription, Guid guid, int hr, string pszPath)
        {
            return this.LogEntryGuidHr(actType, pszSource, pszDescription + " " + pszPath, guid, hr);
        }
    }
}

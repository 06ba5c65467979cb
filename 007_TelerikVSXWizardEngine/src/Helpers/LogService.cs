/*
 * Records wizard log entries in a list, in the order they are made. Each of the four ILogService
 * methods wraps its arguments into a LogItem of the matching kind through the overridable
 * CreateLogItem. GetMainLogData tallies that list by kind, and Reset empties it. The DTE is only
 * stored for subclasses; nothing here reads it.
 */
using System.Collections.Generic;
using System.Linq;
using EnvDTE;

namespace Telerik.VSX.WizardEngine.Helpers
{
    /// <summary>
    /// Keeps the log entries of a wizard run in order, with their counts, until Reset.
    /// </summary>
    public class LogService : ILogService
    {
        /// <summary>
        /// The only state of the log; every entry method appends here and Reset clears it.
        /// </summary>
        private readonly List<LogItem> logItems = new List<LogItem>();

        public LogService(DTE dte)
        {
            this.DTE = dte;
        }

        /// <summary>
        /// Returns the live list rather than a copy, so a caller sees later entries, and anything
        /// it removes also changes the counts.
        /// </summary>
        public List<LogItem> LogItems
        {
            get { return this.logItems; }
        }

        protected DTE DTE { get; private set; }

        public void Info(string title, string subTitle, string details)
        {
            this.Add(LogItemType.Info, title, subTitle, details);
        }

        public void Success(string title, string subTitle, string details)
        {
            this.Add(LogItemType.Success, title, subTitle, details);
        }

        public void Warning(string title, string subTitle, string details)
        {
            this.Add(LogItemType.Warning, title, subTitle, details);
        }

        public void Error(string title, string subTitle, string details)
        {
            this.Add(LogItemType.Error, title, subTitle, details);
        }

        public void Reset()
        {
            this.logItems.Clear();
        }

        /// <summary>
        /// Counts the entries by kind; Processed counts them all.
        /// </summary>
        public MainLogData GetMainLogData()
        {
            // For example, after Info, Success and Error calls, Processed is 3, Succeeded 1,
            // Failed 1, Info 1 and Warnings 0.
            return new MainLogData
            {
                Processed = this.logItems.Count,
                Succeeded = this.Count(LogItemType.Success),
                Warnings = this.Count(LogItemType.Warning),
                Failed = this.Count(LogItemType.Error),
                Info = this.Count(LogItemType.Info)
            };
        }

        /// <summary>
        /// A subclass can return a derived LogItem here; Add stores whatever comes back.
        /// </summary>
        protected virtual LogItem CreateLogItem(LogItemType logItemType, string title, string subTitle, string details)
        {
            return new LogItem(logItemType, title, subTitle, details);
        }

        private void Add(LogItemType logItemType, string title, string subTitle, string details)
        {
            this.logItems.Add(this.CreateLogItem(logItemType, title, subTitle, details));
        }

        private int Count(LogItemType logItemType)
        {
            // Walks the whole list on each call, so GetMainLogData makes four passes over it.
            return this.logItems.Count(item => item.LogItemType == logItemType);
        }

        /// <summary>
        /// The entry counts of a log.
        /// </summary>
        public class MainLogData
        {
            public int Processed { get; set; }

            public int Succeeded { get; set; }

            public int Warnings { get; set; }

            public int Failed { get; set; }

            public int Info { get; set; }
        }
    }
}

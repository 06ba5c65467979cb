namespace Telerik.VSX.WizardEngine.Helpers
{
    /// <summary>
    /// One entry of the wizard log: what it concerns (Title, usually the project), the step
    /// (SubTitle) and the details.
    /// </summary>
    public class LogItem
    {
        public LogItem(LogItemType logItemType, string title, string subTitle, string details)
        {
            this.LogItemType = logItemType;
            this.Title = title;
            this.SubTitle = subTitle;
            this.Details = details;
        }

        public LogItemType LogItemType { get; private set; }

        public string Title { get; private set; }

        public string SubTitle { get; private set; }

        public string Details { get; private set; }
    }
}

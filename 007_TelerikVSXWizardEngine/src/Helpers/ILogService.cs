namespace Telerik.VSX.WizardEngine.Helpers
{
    /// <summary>
    /// Collects what the actions of a wizard did, entry by entry.
    /// </summary>
    public interface ILogService
    {
        void Info(string title, string subTitle, string details);

        void Success(string title, string subTitle, string details);

        void Warning(string title, string subTitle, string details);

        void Error(string title, string subTitle, string details);

        /// <summary>
        /// Drops the entries collected so far.
        /// </summary>
        void Reset();
    }
}

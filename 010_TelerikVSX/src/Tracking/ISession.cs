namespace Telerik.VSX.Tracking
{
    /// <summary>
    /// The span between a solution being opened and the package being closed; trackers report at
    /// most once per session.
    /// </summary>
    public interface ISession
    {
        bool IsStarted { get; }

        void Start();

        void Stop();

        /// <summary>
        /// True the first time a key is marked in the current session, false afterwards.
        /// </summary>
        bool TryMark(string key);
    }
}

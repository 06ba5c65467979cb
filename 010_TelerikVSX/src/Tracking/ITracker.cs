namespace Telerik.VSX.Tracking
{
    /// <summary>
    /// Finds one kind of usage and reports it.
    /// </summary>
    public interface ITracker
    {
        void Track();
    }
}

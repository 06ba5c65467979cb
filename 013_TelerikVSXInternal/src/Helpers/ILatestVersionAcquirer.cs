namespace Telerik.VSX.Internal.Helpers
{
    /// <summary>
    /// Gets the latest release of a product: asks whether it can be had, or fetches it in the
    /// background.
    /// </summary>
    public interface ILatestVersionAcquirer
    {
        bool TryGetLatestRelease();

        void GetLatestReleaseAsync();
    }
}

namespace Telerik.VSX.Helpers
{
    /// <summary>
    /// Tells whether this machine reaches the internet.
    /// </summary>
    public interface IInternetConnectionChecker
    {
        bool CheckIsConnectedToInternet();
    }
}

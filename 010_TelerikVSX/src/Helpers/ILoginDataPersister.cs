using Telerik.WebSite.DataContracts;

namespace Telerik.VSX.Helpers
{
    /// <summary>
    /// Keeps the user's sign-in data between sessions.
    /// </summary>
    public interface ILoginDataPersister
    {
        void SaveLoginData(string username, string password);

        UserCredential ReadLoginData();

        void ClearLoginData();
    }
}

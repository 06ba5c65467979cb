using System.Runtime.InteropServices;

namespace Telerik.VSX.Helpers
{
    /// <summary>
    /// Asks wininet whether the machine has a connection. The connection-type flags it also returns
    /// are thrown away.
    /// </summary>
    internal class InternetConnectionChecker : IInternetConnectionChecker
    {
        /// <summary>
        /// Gets the connected state.
        /// </summary>
        /// <param name="description">The description.</param>
        /// <param name="reservedValue">The reserved value.</param>
        [DllImport("wininet.dll")]
        static extern bool InternetGetConnectedState(out int description, int reservedValue);

        /// <summary>
        /// Checks the connection.
        /// </summary>
        public bool CheckIsConnectedToInternet()
        {
            int intDescription;
            return InternetGetConnectedState(out intDescription, 0);
        }
    }
}

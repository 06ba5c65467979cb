/*
 * Checks whether a URL answers a web request, through one shared instance that is created on first
 * access. A WebException counts as no connection.
 */
using System.Net;

namespace Telerik.VSX.Helpers
{
    internal class ConnectionTester
    {
        private static ConnectionTester instance;

        public static ConnectionTester Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ConnectionTester();
                }

                return instance;
            }
        }

        /// <summary>
        /// Virtual, so a subclass can replace the network check.
        /// </summary>
        public virtual bool TestConnection(string testUrl)
        {
            var myWebRequest = WebRequest.Create(testUrl);

            try
            {
                using (var myWebResponse = myWebRequest.GetResponse())
                {
                    if (myWebResponse != null)
                    {
                        return true;
                    }
                }
            }
            catch (WebException)
            {
            }

            // Reached when GetResponse throws a WebException. Other exception types propagate to
            // the caller, including any from WebRequest.Create, which sits outside the try.
            return false;
        }
    }
}

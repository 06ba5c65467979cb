/*
 * Opens a URL through an inner link starter and turns any exception it throws into an information
 * message box, so a failed launch never reaches the caller.
 */
using Telerik.VSX.Helpers;

namespace Telerik.VSX.Tracking
{
    internal class NotifiableLinkStarter : URL.ILinkStarter
    {
        private readonly URL.ILinkStarter linkStarter;
        private readonly MessageBoxHelper messageBoxHelper;

        /// <summary>
        /// Default wiring uses a new URL.LinkStarter and a new MessageBoxHelper.
        /// </summary>
        public NotifiableLinkStarter()
            : this(new URL.LinkStarter(), new MessageBoxHelper())
        {
        }

        public NotifiableLinkStarter(URL.ILinkStarter linkStarter, MessageBoxHelper messageBoxHelper)
        {
            this.linkStarter = linkStarter;
            this.messageBoxHelper = messageBoxHelper;
        }

        public void Start(string url)
        {
            try
            {
                linkStarter.Start(url);
            }
            catch (System.Exception e)
            {
                // The exception's message becomes the box text under the title "Unable to open
                // resource", and the method returns normally.
                messageBoxHelper.ShowInformation(e.Message, "Unable to open resource");
            }
        }
    }
}

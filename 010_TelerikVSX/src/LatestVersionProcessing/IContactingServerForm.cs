using System;
using System.Windows;

namespace Telerik.VSX.LatestVersionProcessing
{
    /// <summary>
    /// The form shown while the server is contacted; the user may cancel from it.
    /// </summary>
    internal interface IContactingServerForm
    {
        event EventHandler CancelClicked;

        event EventHandler Closed;

        event RoutedEventHandler Loaded;

        void ShowDialog();

        void Close();

        void SetMessage(string message);
    }
}

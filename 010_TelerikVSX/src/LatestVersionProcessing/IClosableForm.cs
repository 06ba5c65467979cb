using System.Windows;

namespace Telerik.VSX.LatestVersionProcessing
{
    /// <summary>
    /// A modal form shown while work runs in the background; it can be closed from any thread.
    /// </summary>
    internal interface IClosableForm
    {
        event RoutedEventHandler Shown;

        void ShowModal();

        void InvokeClose();
    }
}

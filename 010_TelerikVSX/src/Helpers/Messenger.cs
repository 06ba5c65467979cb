/*
 * Shows IMessenger warnings in a plain Windows Forms message box that has no caption or icon.
 */
using System.Windows.Forms;

namespace Telerik.VSX.Helpers
{
    internal class Messenger : IMessenger
    {
        #region IMessenger Members

        public void ShowWarning(string message)
        {
            MessageBox.Show(message);
        }
        #endregion
    }
}

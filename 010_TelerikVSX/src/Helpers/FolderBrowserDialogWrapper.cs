/*
 * Adapts a WinForms FolderBrowserDialog to IFolderSelector. One dialog instance is kept, so a
 * preselected path or the last chosen folder carries over between calls. Cancelling returns an
 * empty string rather than null.
 */
using System.Windows.Forms;

namespace Telerik.VSX.Helpers
{
    public class FolderBrowserDialogWrapper : IFolderSelector
    {
        FolderBrowserDialog dialog = new FolderBrowserDialog();

        public void SetPreselectedPath(string preselectedPath)
        {
            if (!string.IsNullOrEmpty(preselectedPath))
            {
                this.dialog.SelectedPath = preselectedPath;
            }
        }

        public string SelectFolder()
        {
            if (this.dialog.ShowDialog() == DialogResult.OK)
            {
                return this.dialog.SelectedPath;
            }

            return string.Empty;
        }
    }
}

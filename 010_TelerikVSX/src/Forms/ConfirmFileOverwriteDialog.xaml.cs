/*
 * Asks the user to confirm overwriting an existing file. Both public constructors first run
 * InitializeComponent through the private constructor, then fill in the message label and the
 * title. A Yes click is reported through DialogResult, and the state of the apply-to-all checkbox
 * is exposed through ApplySameActionForAll.
 */
using System;
using System.Windows;
using Telerik.VSX.Shell;

namespace Telerik.VSX.Forms
{
    partial class ConfirmFileOverwriteDialog : VSWindow, IConfirmFileOverwriteDialog
    {
        /// <summary>
        /// {0} is the relative path passed to the constructors, shown after the ~\ prefix.
        /// </summary>
        private const string OverwritePromptFormatString = "The file ~\\{0} already exists.";

        public ConfirmFileOverwriteDialog(string fileRelativePath) : this()
        {
            this.radLabelInfoMessage.Text = string.Format(OverwritePromptFormatString, fileRelativePath);
            Title = string.Format("Confirm file overwrite");
        }

        public ConfirmFileOverwriteDialog(string fileRelativePath, string projectName) : this()
        {
            this.radLabelInfoMessage.Text = string.Format(OverwritePromptFormatString, fileRelativePath);
            Title = string.Format("Confirm file overwrite in {0}", projectName);
        }

        private ConfirmFileOverwriteDialog()
        {
            InitializeComponent();
        }

        public bool ApplySameActionForAll { get; set; }

        private void RadButtonYes_Click(object sender, EventArgs e)
        {
            this.DialogResult = true;
        }

        private void ApplyActionForAll_Checked(object sender, RoutedEventArgs e)
        {
            this.ApplySameActionForAll = this.radCheckBoxApplyActionForAll.IsChecked.Value;
        }
    }
}

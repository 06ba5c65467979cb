/*
 * Lets the user pick a folder either by typing a path or through a Windows Forms folder browser,
 * and reports each change of the text as a FileChanged event carrying the current text. Handlers
 * are stored in the inherited Events list under a private key object, which is also exposed
 * through IEventRaiser so a shared helper can raise the event. SetLabel, SetPath and
 * SetEnabledState let the hosting wizard drive the page.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Windows.Forms;
using Telerik.VSX.WizardEngine.Helpers;

namespace Telerik.VSX.Controls.UI
{
    /// <summary>
    /// Interaction logic for FolderSelectorUI.xaml
    /// </summary>
    public partial class FolderSelectorUI : WizardEngine.Controls.UI.ScenarioWizardControl, IFolderSelectorUI
    {
        public FolderSelectorUI()
        {
            InitializeComponent();
        }

        #region FileChanged Event
        /// <summary>
        /// This object is only a key that identifies this event's handlers inside the Events list.
        /// </summary>
        object fileChangedEvent = new object();
        public event EventHandler<FileChangedEventArgs> FileChanged
        {
            add { Events.AddHandler(this.fileChangedEvent, value); }
            remove { Events.RemoveHandler(this.fileChangedEvent, value); }
        }
        /// <summary>
        /// Explicit interface implementation that hands out the same Events list, so
        /// EventHelper.RaiseEvent can find handlers by key.
        /// </summary>
        System.ComponentModel.EventHandlerList Telerik.WizardFramework.IEventRaiser.Events
        {
            get { return Events; }
        }
        #endregion

        public void SetLabel(string label)
        {
            radLabel1.Text = label;
        }

        public void SetPath(string path)
        {
            txtFolderSelector.Text = path;
        }

        public void SetEnabledState(bool enabledState)
        {

            lblTitle.IsEnabled = enabledState;
            txtFolderSelector.IsEnabled = enabledState;
            btnBrowse.IsEnabled = enabledState;
        }


        public void SetDisabledStateMessage(string message)
        {
        }

        /// <summary>
        /// One dialog instance is reused for every click, so it keeps its last state between uses.
        /// </summary>
        System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
        void BtnBrowse_Click(object sender, System.EventArgs e)
        {
            // The dialog starts at the typed path only when that folder exists; otherwise it keeps
            // whatever path it already had.
            if (Directory.Exists(txtFolderSelector.Text))
            {
             
                folderBrowserDialog1.SelectedPath = txtFolderSelector.Text;
            }
            System.Windows.Forms.DialogResult s = folderBrowserDialog1.ShowDialog();
            if (s == System.Windows.Forms.DialogResult.OK)
            {
                // A cancelled dialog leaves the text unchanged, so no FileChanged event is raised.
                this.txtFolderSelector.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        private void TxtFolderSelector_TextChanged(object sender, EventArgs e)
        {
            // Every text change, including one made by the browse button, raises FileChanged with
            // the full current path.
            Telerik.WizardEngine.Helpers.EventHelper.RaiseEvent(this, this.fileChangedEvent, new FileChangedEventArgs(txtFolderSelector.Text));

        }
    }
}

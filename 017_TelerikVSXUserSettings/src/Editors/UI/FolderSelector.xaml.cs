/*
 * A folder-path editor where the text box and a WinForms folder browser both supply the path.
 * PathValidator recomputes validity whenever SelectedDirectory changes, and a warning shows while
 * the text differs from the initial value.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.VSX.UserSettings.Validation;

namespace Telerik.VSX.UserSettings.Editors.UI
{
    using WinForms = System.Windows.Forms;

    /// <summary>
    /// Interaction logic for FolderSelector.xaml
    /// </summary>
    public partial class FolderSelector : EditorBase
    {
        /// <summary>
        /// Fallback returned by Value when the selected path fails validation, and the baseline for
        /// the warning.
        /// </summary>
        private string initialValue;
        private WinForms.FolderBrowserDialog folderBrowserDialog;
        private string selectedDirectory;
        private bool isSelectedDirectoryValid;

        public FolderSelector()
        {
            this.InitializeComponent();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            // Hidden at start; OnTextChanged toggles it afterwards.
            this.warning.Visibility = Visibility.Collapsed;
        }

        public FolderSelector(string name, string initialValue) : this()
        {
            this.expander.Header = name;
            this.initialValue = initialValue;
            // Goes through the setter so IsValid is computed for the initial path.
            this.SelectedDirectory = initialValue;
            this.textBox.DataContext = this;
        }

        public override object Value
        {
            get
            {
                // An invalid entry never leaks out: if the user types a path that fails
                // validation, Value still returns the initial path.
                return PathValidator.IsPathValid(this.SelectedDirectory) ? this.SelectedDirectory : this.initialValue;
            }
        }

        public string SelectedDirectory
        {
            get
            {
                return this.selectedDirectory;
            }
            set
            {
                // Equal values skip revalidation.
                if (this.selectedDirectory != value)
                {
                    this.selectedDirectory = value;
                    this.IsValid = PathValidator.IsPathValid(this.selectedDirectory);
                }
            }
        }

        public override object UI
        {
            get
            {
                return this;
            }
        }

        private void BtnBrowse_Click(object sender, System.EventArgs e)
        {
            // Only a valid path seeds the dialog; otherwise it keeps its previous selection.
            if (PathValidator.IsPathValid(this.SelectedDirectory))
            {
                this.folderBrowserDialog.SelectedPath = this.SelectedDirectory;
            }

            if (this.folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Writes to the text box rather than SelectedDirectory, so OnTextChanged also runs
                // for browsed paths.
                this.textBox.Text = this.folderBrowserDialog.SelectedPath;
            }
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Compares raw text, so the warning clears once the text matches the initial value
            // again.
            if (this.initialValue != this.textBox.Text)
            {
                this.warning.Visibility = Visibility.Visible;
            }
            else
            {
                this.warning.Visibility = Visibility.Collapsed;
            }
        }
    }
}

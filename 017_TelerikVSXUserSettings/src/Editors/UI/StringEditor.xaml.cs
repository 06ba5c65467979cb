/*
 * Edits a text setting, showing its name in a label and its value in a text box.
 */
using System.Windows.Controls;

namespace Telerik.VSX.UserSettings.Editors.UI
{
    /// <summary>
    /// Interaction logic for StringEditor.xaml
    /// </summary>
    public partial class StringEditor : EditorBase
    {
        public StringEditor()
        {
            InitializeComponent();
        }

        public StringEditor(string name, object initialValue)
        {
            InitializeComponent();
            this.textBoxLabel.Text = name;
            // A non-string initial value throws an InvalidCastException here.
            this.textBox.Text = (string) initialValue;
        }

        public override object Value
        {
            get
            {
                // Read from the text box each time, so it returns the current edited text.
                return this.textBox.Text;
            }
        }

        /// <summary>
        /// The editor is its own visual, so the host places this instance directly.
        /// </summary>
        public override object UI
        {
            get
            {
                return this;
            }
        }
    }
}

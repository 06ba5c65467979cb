/*
 * Edits a whole-number setting, showing its name in a text box and its value in a numeric up-down
 * control.
 */
using Telerik.Windows.Controls;

namespace Telerik.VSX.UserSettings.Editors.UI
{
    /// <summary>
    /// Interaction logic for IntEditor.xaml
    /// </summary>
    public partial class IntEditor : EditorBase
    {
        public IntEditor()
        {
            InitializeComponent();
        }

        public IntEditor(string name, object initialValue)
        {
            InitializeComponent();

            this.textBox.Text = name;
            // The value goes through its string form, so 5 becomes "5" and then 5.0. A null
            // initialValue throws here.
            this.numericUpDown.Value = double.Parse(initialValue.ToString());
        }

        public override object Value
        {
            get
            {
                // The cast drops the fraction, so 3.7 gives 3. An empty control throws when read.
                return (int) this.numericUpDown.Value.Value;
            }
        }

        public override object UI
        {
            get
            {
                return this;
            }
        }
    }
}

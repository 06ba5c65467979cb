using System.Windows.Controls;

namespace Telerik.VSX.UserSettings.Editors.UI
{
    /// <summary>
    /// A check box for a yes/no setting, labelled with the setting's name.
    /// </summary>
    public class BoolEditor : EditorBase
    {
        private readonly CheckBox checkBox;

        public BoolEditor(string name, object initialValue)
        {
            this.checkBox = new CheckBox
            {
                Content = name,
                IsChecked = (bool)initialValue,
            };
            this.Content = this.checkBox;
        }

        public override object Value
        {
            get
            {
                return this.checkBox.IsChecked == true;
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

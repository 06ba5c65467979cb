using Telerik.VSX.UserSettings.Editors.UI;
using Telerik.UserSettings.Information;
using Telerik.VSX.UserSettings.Editors;

namespace Telerik.VSX.UserSettings.Editors
{
    /// <summary>
    /// Provides functionality needed to create editor instances.
    /// </summary>
    public class EditorHelper
    {
        /// <summary>
        /// Factory method for creating editor controls.
        /// </summary>
        /// <param name="setting">The UserSetting that the editor is going to be used for.</param>
        /// <param name="settingValue">The current value for the given setting.</param>
        /// <returns>An instance of the editor control.</returns>
        public static IEditor GetEditorForSetting(UserSettingInfo setting, object settingValue)
        {
            // The folder editor is checked first, so the value's type does not matter for that
            // setting, as long as it casts to string.
            if (setting.SpecialEditor == SpecialEditor.FolderSelector)
            {
                return new FolderSelector(setting.Name, (string)settingValue);
            }

            // The editor is chosen from the runtime type of the current value, not from any
            // declared type of the setting.
            var type = settingValue.GetType();

            if (type == typeof(string))
            {
                return new StringEditor(setting.Name, settingValue);
            }
            else if (type == typeof(int))
            {
                return new IntEditor(setting.Name, settingValue);
            }
            else if (type == typeof(bool))
            {
                return new BoolEditor(setting.Name, settingValue);
            }
            else
            {
                // Any type other than string, int or bool has no editor, and the exception ends
                // dialog setup.
                throw new UnsupportedEditorTypeException();
            }
        }
    }
}

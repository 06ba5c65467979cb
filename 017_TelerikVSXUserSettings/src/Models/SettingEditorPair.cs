using Telerik.VSX.UserSettings.Editors;

namespace Telerik.VSX.UserSettings.Models
{
    /// <summary>
    /// Links a setting Id to its editor so the edited value can be written back under that Id.
    /// </summary>
    public class SettingEditorPair
    {
        public SettingEditorPair(string settingId, IEditor editor)
        {
            this.Editor = editor;
            this.SettingId = settingId;
        }

        /// <summary>
        /// Gets a reference to editor.
        /// </summary>
        public IEditor Editor { get; private set; }

        /// <summary>
        /// Gets the setting id the editor is related for.
        /// </summary>
        public string SettingId { get; private set; }
    }
}

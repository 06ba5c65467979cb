using System.Collections.Generic;

namespace Telerik.VSX.UserSettings.Models
{
    /// <summary>
    /// Holds the dialog state: categories, editors and the values that will be saved.
    /// </summary>
    public class OptionsDialogModel
    {
        /// <summary>
        /// Initializes a new instance of the OptionsDialogModel class.
        /// </summary>
        public OptionsDialogModel()
        {
            this.EditorsIndex = new List<SettingEditorPair>();
            this.Categories = new List<UserSettingsCategoryModel>();
        }

        /// <summary>
        /// Gets or sets a value indicating whether there is anything to show in the dialog.
        /// </summary>
        public bool CanOfferUI { get; set; }

        /// <summary>
        /// Gets list of items, pairing a setting id with a reference to its editor control instance.
        /// </summary>
        public List<SettingEditorPair> EditorsIndex { get; private set; }

        /// <summary>
        /// Gets or sets dictionary, containing the setting ids and the values persisted for them.
        /// </summary>
        public UserSettingsDictionary PersistedSettings { get; set; }

        /// <summary>
        /// Gets settings categories
        /// </summary>
        public List<UserSettingsCategoryModel> Categories { get; private set; }
    }
}

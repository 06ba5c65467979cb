using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.VisualStudio.Shell.Interop;

using Telerik.UserSettings.Data;
using Telerik.UserSettings.Information;

using Telerik.VSX.UserSettings.Editors;
using Telerik.VSX.UserSettings.Editors.UI;
using Telerik.VSX.UserSettings.Models;
using Telerik.VSX.UserSettings.UI;
using Telerik.VSX.UserSettings.Tracking;

namespace Telerik.VSX.UserSettings
{
    /// <summary>
    /// The main class that contains logic pertinent to the UI components of the Options Dialog.
    /// </summary>
    public class OptionsDialog
    {
        private const char CategorySeparator = '\\';
        private IVsShell visualStudioShell;
        private bool initialized = false;

        /// <summary>
        /// Initializes a new instance of the OptionsDialog class.
        /// </summary>
        /// <param name="visualStudioShell">VS Shell used to retrieve the available packages.</param>
        public OptionsDialog(IVsShell visualStudioShell)
        {
            this.visualStudioShell = visualStudioShell;
            this.Model = new OptionsDialogModel();
            this.UI = this.CreateUI();
        }

        /// <summary>
        /// Gets an abstraction of the dialog's UI that can be used by inheritors of this class.
        /// </summary>
        protected IOptionsDialogUI UI { get; private set; }
        /// <summary>
        /// Gets an abstraction of the dialog's model that can be used by inheritors of this class.
        /// </summary>
        protected OptionsDialogModel Model { get; private set; }

        /// <summary>
        /// Runs the options dialog proper. Displays UI and persists the submitted settings.
        /// </summary>
        public void Run()
        {
            // Initialization runs once per instance, so a second Run reuses the model, editors and
            // categories built the first time.
            this.EnsureInitialized();

            // CanOfferUI is set only when at least one category was built, so an extension set
            // with no groups never opens the dialog.
            if (!this.Model.CanOfferUI)
            {
                // There are no available options, no need to show the UI.
                return;
            }

            var submitted = this.UI.Show();
            // Usage is tracked for both outcomes, before anything is saved.
            TrackUsage(submitted);

            // Editor values are copied into PersistedSettings only on submit; on cancel the stored
            // settings are left as they were.
            if (submitted)
            {
                this.PopulateSettings();
                this.PersistSettings();
            }
        }

        protected void EnsureInitialized()
        {
            if (this.initialized)
            {
                return;
            }

            // The flag is set before the model is built, so an exception in InitModel or InitUI is
            // not retried on the next call.
            this.initialized = true;

            // The model must be built first, because InitUI reads CanOfferUI and Categories from
            // it.
            this.InitModel();
            this.InitUI();
        }

        /// <summary>
        /// This method should persist the given user settings.
        /// </summary>
        protected virtual void PersistSettings(UserSettingCollection settings)
        {
            var settingsRepository = UserSettingsRepository.GetInstance();
            settingsRepository.SaveUserSettings(settings);
        }

        /// <summary>
        /// This method should retrieve all of the currently persisted user settings.
        /// </summary>
        /// <returns>A dictionary containing all of the user settings, indexed with their ids.</returns>
        protected virtual UserSettingsDictionary RetrieveUserSettings()
        {
            var userSettings = UserSettingsRepository.GetInstance().LoadUserSettings();
            return new UserSettingsDictionary(userSettings);
        }

        /// <summary>
        /// This method should retrieve a composite list of user settings information, that come from both packages and the Options Dialog Framework itself
        /// </summary>
        /// <returns>A composite list of available user settings information.</returns>
        protected virtual UserSettingsInfo RetrieveUserSettingsInfo()
        {
            var userSettingsInfoCollector = new UserSettingsInfoCollector(this.visualStudioShell);
            return userSettingsInfoCollector.Collect();
        }

        /// <summary>
        /// This method should retrieve an abstraction of the UI for the concrete implementation of the Options Dialog UI.
        /// </summary>
        /// <returns>An abstraction of the dialog UI.</returns>
        protected virtual IOptionsDialogUI CreateUI()
        {
            return new OptionsDialogUI();
        }

        /// <summary>
        /// This method should retrieve the editor (a control implementing the IEditor interface) for a given user setting.
        /// </summary>
        /// <param name="setting">Setting we want an editor for.</param>
        /// <returns>The editor control for the given setting.</returns>
        protected virtual IEditor GetEditorForSetting(UserSettingInfo setting)
        {
            // PopulateCategoryModel fills in a default before this call, so the lookup finds the
            // key for every collected setting.
            return EditorHelper.GetEditorForSetting(setting, this.Model.PersistedSettings[setting.Id]);
        }

        /// <summary>
        /// Called after the dialog closes, with true when the user submitted and false when the
        /// user canceled.
        /// </summary>
        protected virtual void TrackUsage(bool submitted)
        {
            var tracker = new OptionsDialogTracker();
            tracker.Track(submitted);
        }

        /// <summary>
        /// Builds categories and editors from the collected setting descriptions, seeding missing
        /// or null stored values with each setting's default.
        /// </summary>
        private void InitModel()
        {
            // We want to reload the options each time the dialog runs, so that we expose the
            // editable options from installed packages before the last time dialog invocation.
            var userSettingsInfo = this.RetrieveUserSettingsInfo();
            this.Model.PersistedSettings = this.RetrieveUserSettings();

            foreach (var group in userSettingsInfo.UserSettingsGroups)
            {
                // Sorting happens before editors are created, so editors appear in the sorted
                // order of the settings.
                group.UserSettings.Sort();

                var categoryModel = this.CreateCategoryModel(group.Name);
                this.PopulateCategoryModel(group, categoryModel);
            }

            if (this.Model.Categories.Count > 0)
            {
                // Order the categories so that the General category comes first.
                this.OrderCategories();
                this.Model.CanOfferUI = true;
            }
        }

        /// <summary>
        /// Moves the category named exactly "General" to the front and keeps the relative order of
        /// the rest.
        /// </summary>
        private void OrderCategories()
        {
            var generalCategory = this.Model.Categories.FirstOrDefault(c => c.Name == "General");
            if(generalCategory != null)
            {
                this.Model.Categories.Remove(generalCategory);
                this.Model.Categories.Insert(0, generalCategory);
            }
        }

        /// <summary>
        /// Creates one editor per setting and files it either directly under the category or under
        /// its sub-group.
        /// </summary>
        private void PopulateCategoryModel(UserSettingsGroupInfo group, UserSettingsCategoryModel categoryModel)
        {
            foreach (var setting in group.UserSettings)
            {
                // A stored null counts as missing, so the editor factory always receives the
                // default instead of null.
                if(!this.Model.PersistedSettings.ContainsKey(setting.Id) ||
                    this.Model.PersistedSettings[setting.Id] == null)
                {
                    this.Model.PersistedSettings[setting.Id] = setting.DefaultValue;
                }

                var editor = this.GetEditorForSetting(setting);
                // Editors report validity changes through PropertyChanged, which recomputes the
                // dialog-wide validity.
                editor.PropertyChanged += this.OnPropertyChanged;

                // Validity is combined across every editor of every group, so one invalid starting
                // value marks the whole dialog invalid.
                this.UI.IsValid = this.UI.IsValid && editor.IsValid;

                // Every editor is indexed, whether or not it has a sub-group, so PopulateSettings
                // can read back all values.
                this.Model.EditorsIndex.Add(new SettingEditorPair(setting.Id, editor));

                if (string.IsNullOrEmpty(setting.SubGroup))
                {
                    categoryModel.Editors.Add(editor);
                }
                else
                {
                    // A sub-group list is created the first time one of its settings is seen and
                    // reused for later settings with the same name.
                    if (!categoryModel.GroupedEditors.ContainsKey(setting.SubGroup))
                    {
                        categoryModel.GroupedEditors.Add(setting.SubGroup, new List<IEditor>());
                    }

                    categoryModel.GroupedEditors[setting.SubGroup].Add(editor);
                }
            }
        }

        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsValid")
            {
                // Validity is recomputed across all editors, not just the sender, so it becomes
                // true only when every editor is valid.
                this.UI.IsValid = this.Model.EditorsIndex.All(pair => pair.Editor.IsValid);
            }
        }

        /// <summary>
        /// Splits the group name on backslashes and finds or creates a category for each part; the
        /// category for the last part is returned.
        /// </summary>
        private UserSettingsCategoryModel CreateCategoryModel(string category)
        {
            // For example, "Tools\Build" yields the parts "Tools" and "Build".
            var names = category.Split(OptionsDialog.CategorySeparator);

            UserSettingsCategoryModel currentCategory = null;
            for(int i = 0; i < names.Length; i++)
            {
                currentCategory = GetExistingCategoryModel(names[i]);
            }

            return currentCategory;
        }

        /// <summary>
        /// Category names are compared exactly, with case sensitivity, unlike the group merge,
        /// which ignores case.
        /// </summary>
        private UserSettingsCategoryModel GetExistingCategoryModel(string categoryName)
        {
            var category = this.Model.Categories.Find(c => c.Name == categoryName);
            if(category == null)
            {
                category = new UserSettingsCategoryModel(categoryName);
                this.Model.Categories.Add(category);
            }

            return category;
        }

        private void InitUI()
        {
            if (this.Model.CanOfferUI)
            {
                this.UI.SetCategories(this.Model.Categories);
            }
        }

        /// <summary>
        /// Overwrites each indexed setting with its editor's current value; stored settings without
        /// an editor keep their values.
        /// </summary>
        private void PopulateSettings()
        {
            foreach (var pair in this.Model.EditorsIndex)
            {
                this.Model.PersistedSettings[pair.SettingId] = pair.Editor.Value;
            }
        }

        /// <summary>
        /// Every entry in PersistedSettings is written, including those loaded from storage that no
        /// collected setting describes.
        /// </summary>
        private void PersistSettings()
        {
            var userSettings = new UserSettingCollection();
            foreach (var setting in this.Model.PersistedSettings)
            {
                var userSetting = new UserSetting()
                {
                    Id = setting.Key,
                    Value = setting.Value
                };

                userSettings.UserSettings.Add(userSetting);
            }

            this.PersistSettings(userSettings);
        }
    }
}

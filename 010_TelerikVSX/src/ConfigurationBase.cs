/*
 * Abstract base for an extension's configuration. It resolves folder paths from the location of
 * the concrete subclass's assembly and lazily builds user settings through a subclass factory. The
 * constructor runs Initialize, which builds the project-management folder layout from
 * InstallFolderPath, so path lookups already happen during construction. Each path is cached after
 * its first non-empty computation.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows;
using Telerik.VSX.ConfigurationRelated;
using Telerik.VSX.UserSettings;

namespace Telerik.VSX
{
    public abstract class ConfigurationBase
    {
        /// <summary>
        /// Initialize is virtual and runs from this constructor, so an override executes before the
        /// derived constructor's body has run.
        /// </summary>
        protected ConfigurationBase()
        {
            this.Initialize();
        }

        public string LastSelectedMiscAssembly
        {
            get
            {
                return this.UserSettings.LastSelectedMiscAssembly;
            }
            set
            {
                // Assigns only when the value differs, so an unchanged value never reaches the
                // settings setter.
                if (this.UserSettings.LastSelectedMiscAssembly != value)
                {
                    this.UserSettings.LastSelectedMiscAssembly = value;
                }
            }
        }
        private string installFolderPath;
        private string fullControlScenariosFolderPath;
        private GeneralUserSettings userSettings;

        protected abstract GeneralUserSettings CreateUserSettings();

        public virtual GeneralUserSettings UserSettings
        {
            get
            {
                if (this.userSettings == null)
                {
                    this.userSettings = this.CreateUserSettings();
                }

                return this.userSettings;
            }
        }

        public string InstallFolderPath
        {
            get
            {
                if (string.IsNullOrEmpty(this.installFolderPath))
                {
                    // GetType() is the runtime subclass, so this is the folder of the assembly
                    // that defines that subclass; for example, a subclass in Ext\Ext.dll gives
                    // Ext.
                    this.installFolderPath = Path.GetDirectoryName(this.GetType().Assembly.Location);
                }

                return this.installFolderPath;
            }
        }

        public string ControlScenariosFolderPath
        {
            get
            {
                if (string.IsNullOrEmpty(this.fullControlScenariosFolderPath))
                {
                    this.fullControlScenariosFolderPath = Path.Combine(this.InstallFolderPath, "ControlScenarios");
                }

                return this.fullControlScenariosFolderPath;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "Internal property.")]
        protected internal virtual ProjectManagementFolders ProjectManagementFolders { get; protected set; }

        protected virtual void Initialize()
        {
            this.ProjectManagementFolders = new ProjectManagementFolders(this.InstallFolderPath);
        }
    }
}

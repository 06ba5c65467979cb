/*
 * Rewrites the Visual Studio toolbox registration for a fixed set of assemblies and then restarts
 * the IDE. UpgradeToolbox runs the steps in a set order. It first probes write access to machine
 * keys, then deletes the existing entries for each assembly name. It then writes a fresh key per
 * assembly holding the tab, target framework, code base and per-type categories. Finally it
 * optionally re-points the product's AssemblyFoldersEx entry and restarts. Subclasses supply the
 * product key name and the AssemblyFoldersEx switch, and can override the registry operators, key
 * paths, categories lister and hooks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using EnvDTE;
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal;
using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.Internal.Registry;
using Telerik.VSX.Shell;

namespace Telerik.VSX.Update
{
    abstract class ToolboxInstaller
    {
        /// <summary>
        /// Maps each supported framework version to the TargetFramework string stored on every
        /// assembly key; a version missing here makes GetTargetFrameworkValue throw.
        /// </summary>
        private static readonly Dictionary<Version, string>
            TargetFrameworkFullNamesMapping = new Dictionary<Version, string>
            {
                {TargetFrameworkConstants.Net20Version, ".NETFramework,Version=v2.0"},
                {TargetFrameworkConstants.Net35Version, ".NETFramework,Version=v3.5"},
                {TargetFrameworkConstants.Net40Version, ".NETFramework,Version=v4.0"},
                {TargetFrameworkConstants.Net45Version, ".NETFramework,Version=v4.5"}
            };

        /// <summary>
        /// Per-framework AssemblyFoldersEx key paths, written through the current-user operator;
        /// CleanAssemblyFoldersEx walks every entry here, not only the target framework's.
        /// </summary>
        private static readonly Dictionary<Version, string>
            TargetFrameworkAssemblyFolderExMapping = new Dictionary<Version, string>
            {
                {TargetFrameworkConstants.Net20Version, @"SOFTWARE\Microsoft\.NETFramework\v2.0.50727\AssemblyFoldersEx"},
                {TargetFrameworkConstants.Net35Version, @"Software\Microsoft\.NETFramework\v3.5\AssemblyFoldersEx"},
                {TargetFrameworkConstants.Net40Version, @"SOFTWARE\Microsoft\.NETFramework\v4.0.30319\AssemblyFoldersEx"},
                {TargetFrameworkConstants.Net45Version, @"SOFTWARE\Microsoft\.NETFramework\v4.5.50709\AssemblyFoldersEx"}
            };
        private const string RestarteFailed = "Please, restart Visual Studio manually in order to complete toolbox configuration.";
        private const string RestarteFailedTitle = "Failed to restart Visual Studio";
        const string TargetFrameworkValueName = "TargetFramework";
        const string CodeBaseValueName = "CodeBase";
        const string ItemCategoriesKeyName = "ItemCategories";

        /// <summary>
        /// registryCU backs both RegistryToolBoxHive and RegistryCurrentUser, so toolbox keys and
        /// AssemblyFoldersEx keys go through the same operator; within this class registryLM is
        /// used only by CheckForPermissions.
        /// </summary>
        private readonly IRegistryOperator registryCU;
        private readonly IRegistryOperator registryLM;
        private readonly IServiceProvider serviceProvider;
        private readonly DTE dte;
        private readonly IList<AssemblyWrap> assemblies;
        private readonly Version targetFramework;
        private readonly string packageRegistryKeyPath;
        private readonly string defaultTabName;
        private readonly string categoriesFormatString;
        private readonly string toolboxInstallerKeyPath;
        private readonly string distributionFolder;
        private readonly bool shouldAddTargetFrameworkRegistry;
        
        protected IRegistryOperator RegistryToolBoxHive
        {
            get
            {
                return this.registryCU;
            }
        }

        protected IRegistryOperator RegistryLocalMachine
        {
            get
            {
                return this.registryLM;
            }
        }

        protected IRegistryOperator RegistryCurrentUser
        {
            get
            {
                return this.registryCU;
            }
        }

        protected DTE Dte
        {
            get
            {
                return this.dte;
            }
        }

        protected abstract bool ShouldRegisterAssemblyFoldersEx
        {
            get;
        }

        protected abstract string ProductRegistryKeyName
        {
            get;
        }
        #region Constructor
        public ToolboxInstaller(DTE dte,
            string defaultTabName,
            string categoriesFormatString,
            Version targetFramework,
            IList<AssemblyWrap> assemblies,
            IServiceProvider serviceProvider,
            string distributionFolder,
            bool shouldAddTargetFrameworkRegistry = true)
        {
            this.assemblies = assemblies;
            this.defaultTabName = defaultTabName;
            this.categoriesFormatString = categoriesFormatString;
            this.targetFramework = targetFramework;
            this.dte = dte;
            this.serviceProvider = serviceProvider;
            this.distributionFolder = distributionFolder;
            this.shouldAddTargetFrameworkRegistry = shouldAddTargetFrameworkRegistry;

            // These virtual calls run before any subclass constructor body, so an override can use
            // the fields assigned above, such as dte, but not fields the subclass sets itself.
            this.toolboxInstallerKeyPath = GetToolboxInstallerKeyPath();
            this.packageRegistryKeyPath = GetPackageRegistryKey();
            this.registryCU = this.CreateCurrentUserRegistryOperator();
            this.registryLM = this.CreateLocalMachineRegistryOperator();
        }

        protected virtual IRegistryOperator CreateLocalMachineRegistryOperator()
        {
            return RegistryOperator.LocalMachine;
        }

        protected virtual IRegistryOperator CreateCurrentUserRegistryOperator()
        {
            return RegistryOperator.CurrentUser;
        }

        protected virtual string GetPackageRegistryKey()
        {
            return Telerik.VSX.Helpers.Registry.GetToolboxPackageRegistryKey(this.dte);
        }

        protected virtual string GetToolboxInstallerKeyPath()
        {
            return Telerik.VSX.Helpers.Registry.GetToolboxInstallerKeyPath(this.dte.Version);
        }
        #endregion

        #region Template Methods
        /// <summary>
        /// Deletion must come before registration: RemoveAllRegisteredToolboxItems removes every
        /// key sharing a configured assembly's simple name, so running it afterwards would also
        /// remove the freshly written keys. The restart comes last, after all registry writes.
        /// </summary>
        public void UpgradeToolbox()
        {
            try
            {
                this.CheckForPermissions();
                this.RemoveAllRegisteredToolboxItems();
                this.RegisterToolboxItems();
                this.HandleAssemblyFoldersExRegistration();
                this.EnsureToolboxUpgradeCalled();
            }
            catch (Exception ex)
            {
                // Every failure is reported here and then rethrown to the caller; a failed restart
                // therefore shows RestartVsIde's own box followed by this one.
                MessageBox.Show(ex.Message, String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw;
            }
        }

        /// <summary>
        /// Cleaning runs before registering, so the product key is removed under every framework
        /// and then recreated only under the target framework's key.
        /// </summary>
        protected virtual void HandleAssemblyFoldersExRegistration()
        {
            if (this.ShouldRegisterAssemblyFoldersEx)
            {
                this.CleanAssemblyFoldersEx();
                this.RegisterAssemblyFoldersEx();
            }
        }

        protected virtual void RegisterAssemblyFoldersEx()
        {
            // A target framework missing from the mapping leaves no product key at all, because
            // CleanAssemblyFoldersEx has already removed the old ones.
            var assemblyFolderExRegistryKey = GetAssemblyFoldersExRegistryKeyName(this.targetFramework);
            if (assemblyFolderExRegistryKey == null)
                return;
            // Path.Combine joins with a backslash, which fits registry syntax, e.g.
            // SOFTWARE\Microsoft\.NETFramework\v4.0.30319\AssemblyFoldersEx followed by the
            // product key name.
            var productKey = Path.Combine(assemblyFolderExRegistryKey, this.ProductRegistryKeyName);

            this.RegistryCurrentUser.CreateSubKey(productKey);
            // An empty value name sets the key's default value to the distribution folder.
            this.RegistryCurrentUser.SetValue(productKey, string.Empty, this.distributionFolder);
        }

        protected virtual void CleanAssemblyFoldersEx()
        {
            foreach (Version targetFrameworkVer in TargetFrameworkAssemblyFolderExMapping.Keys)
            {
                var keyName = GetAssemblyFoldersExRegistryKeyName(targetFrameworkVer);

                if (keyName == null)
                    continue;

                // Only direct subkeys whose name equals ProductRegistryKeyName are deleted; other
                // entries under the same AssemblyFoldersEx key stay.
                var subKeys = this.RegistryCurrentUser.GetSubKeyNames(keyName);

                foreach (var subKey in subKeys)
                    if (this.ShouldDeleteAssemblyFoldersExSubKey(subKey))
                        this.RegistryCurrentUser.DeleteSubKey(subKey, keyName);
            }
        }

        /// <summary>
        /// Exact, case-sensitive string comparison, so a key that differs only in letter case is
        /// kept.
        /// </summary>
        protected bool ShouldDeleteAssemblyFoldersExSubKey(string subKey)
        {
            return subKey == this.ProductRegistryKeyName;
        }

        protected void RegisterToolboxItems()
        {
            foreach (var assemblyWrap in this.assemblies)
            {
                string assemblyNodePath = Path.Combine(this.toolboxInstallerKeyPath,
                    assemblyWrap.AssemblyName.FullName);

                this.RegistryToolBoxHive.CreateSubKey(assemblyNodePath);

                this.RegisterTargetFramework(assemblyNodePath);
                switch (assemblyWrap.Type)
                {
                    case AssemblyWrapType.CodeBase:
                        // Code-base assemblies store the tab and the file location, and their
                        // categories are read from that file path.
                        this.RegisterToolboxItemsForCodeBase(assemblyNodePath,
                            assemblyWrap.LoadInformation);
                        this.AddItemCategories(assemblyNodePath, assemblyWrap.LoadInformation, true);
                        break;

                    case AssemblyWrapType.FullAssemblyName:
                        // Full-name assemblies store only the default tab, and their categories
                        // are read by resolving the name.
                        this.RegisterToolboxItemsFromGac(assemblyNodePath);
                        this.AddItemCategories(assemblyNodePath, assemblyWrap.LoadInformation, false);
                        break;
                }

                AfterRegisterAssembly(assemblyNodePath);
            }
        }

        /// <summary>
        /// The default lets every matching key be deleted; an override can keep a key by inspecting
        /// its full registry path.
        /// </summary>
        protected virtual bool UnregisterAssemblyCondition(string registrationKeyPath)
        {
            return true;
        }

        protected virtual void AfterRegisterAssembly(string registrationKey)
        { }


        #endregion


        #region Private Methods
        void CheckForPermissions()
        {
            // Opening both machine keys for writing comes first, so any exception raised here
            // stops UpgradeToolbox before any entry is removed.
            this.RegistryLocalMachine.OpenSubKey(this.packageRegistryKeyPath, true);
            this.RegistryLocalMachine.OpenSubKey(this.toolboxInstallerKeyPath, true);
        }

        /// <summary>
        /// Writes one value per categorized type under an ItemCategories subkey. Each value is
        /// named by the type's full name and holds categoriesFormatString filled with the category,
        /// e.g. format "Tools - {0}" and category "Grid" give "Tools - Grid". No subkey is created
        /// when no type has a category, and a failure to read the assembly aborts the upgrade.
        /// </summary>
        void AddItemCategories(string keyPath, string loadInformation, bool loadInfoIsPath)
        {
            var categoriesLister = this.GetToolboxCategoriesLister();
            var typesCategories = categoriesLister.ListItemCategories(loadInformation, loadInfoIsPath);

            if (typesCategories == null || typesCategories.Count == 0)
                return;

            var categoriesKeyPath = Path.Combine(keyPath, ItemCategoriesKeyName);

            this.RegistryToolBoxHive.CreateSubKey(categoriesKeyPath);

            foreach (var typeCategory in typesCategories)
            {
                var registryValue = string.Format(this.categoriesFormatString, typeCategory.Value);
                this.RegistryToolBoxHive.SetValue(categoriesKeyPath, typeCategory.Key, registryValue);
            }
        }

        void RegisterToolboxItemsFromGac(string keyPath)
        {
            //Sets the doefault category for all toolbox items in the assembly - e.g. "Telerik WPF Controls"
            this.RegistryToolBoxHive.SetValue(keyPath, String.Empty, this.defaultTabName);
        }

        void RegisterToolboxItemsForCodeBase(string keyPath, string codeBase)
        {
            // Same default-tab value as RegisterToolboxItemsFromGac, plus a CodeBase value holding
            // the assembly's load path.
            this.RegistryToolBoxHive.SetValue(keyPath, String.Empty, this.defaultTabName);
            this.RegistryToolBoxHive.SetValue(keyPath, CodeBaseValueName, codeBase);
        }

        /// <summary>
        /// Deletes entries that have the same simple name, version and public key token as the
        /// given name.
        /// </summary>
        protected void DeleteMatchingAssemblyEntries(AssemblyName match)
        {
            foreach (var subKeyName in this.RegistryToolBoxHive.GetSubKeyNames(this.toolboxInstallerKeyPath))
            {
                // Each subkey name is parsed back into an AssemblyName; a name that is not a valid
                // assembly name makes the AssemblyName constructor throw and stops the loop.
                var installedAssemblyName = new AssemblyName(subKeyName);

                // Version operators compare by value; a key without a version has a null Version
                // and matches only a name that also has none.
                if (match.Version != installedAssemblyName.Version || match.Name != installedAssemblyName.Name)
                    continue;

                // A differing public key token leaves the key in place, even when the name and
                // version match.
                bool shouldDelete = ByteArrayComparison.CheckByteArraysEqual(match.GetPublicKeyToken(), installedAssemblyName.GetPublicKeyToken());

                string registrationKeyPath = Path.Combine(toolboxInstallerKeyPath, subKeyName);

                // DeleteSubKey takes the child name first and the parent path second, the same
                // order CleanAssemblyFoldersEx uses.
                if (shouldDelete && UnregisterAssemblyCondition(registrationKeyPath))
                    this.RegistryToolBoxHive.DeleteSubKey(subKeyName, toolboxInstallerKeyPath);
            }
        }

        /// <summary>
        /// Matches on simple name only, so every installed version or token of the same assembly is
        /// returned for RemoveAllRegisteredToolboxItems to delete by full identity.
        /// </summary>
        protected List<AssemblyName> GetMatchingAssemblyNames(AssemblyName assembly)
        {
            var matchingAssemblies = new List<AssemblyName>();

            foreach (var subKeyName in this.RegistryToolBoxHive.GetSubKeyNames(this.toolboxInstallerKeyPath))
            {
                var installedAssemblyName = new AssemblyName(subKeyName);
                if (installedAssemblyName.Name == assembly.Name)
                {
                    matchingAssemblies.Add(installedAssemblyName);
                }
            }

            return matchingAssemblies;
        }

        protected void EnsureToolboxUpgradeCalled()
        {
            // The upgrade ends by restarting the IDE, so overriding RestartVsIde changes this
            // final step.
            this.RestartVsIde();
        }

        protected virtual ToolboxCategoriesLister GetToolboxCategoriesLister()
        {
            return new ToolboxCategoriesLister();
        }

        protected virtual void SetTargetFrameworkValue(string keyPath)
        {
            RegistryToolBoxHive.SetValue(keyPath, TargetFrameworkValueName, GetTargetFrameworkValue(this.targetFramework));
        }

        protected virtual void RestartVsIde()
        {
            // On failure the user is told to restart manually, and the exception still reaches
            // UpgradeToolbox, which shows its message as well.
            try
            {
                VisualStudioRestarter.RestartVSIDE(serviceProvider);
            }
            catch (Exception ex)
            {
                MessageBox.Show(RestarteFailed, RestarteFailedTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw ex;
            }
        }

        /// <summary>
        /// A version outside the mapping throws, which stops the current assembly's registration
        /// and the rest of the upgrade.
        /// </summary>
        private static string GetTargetFrameworkValue(Version targetFramework)
        {
            if (TargetFrameworkFullNamesMapping.ContainsKey(targetFramework))
            {
                return TargetFrameworkFullNamesMapping[targetFramework];
            }
            else
            {
                throw new ArgumentOutOfRangeException("TargetFramework not supported: " + targetFramework.ToString());
            }
        }

        protected virtual void RegisterTargetFramework(string keyPath)
        {
            // When the constructor flag is false, assembly keys get no TargetFramework value, and
            // unmapped framework versions never reach the throwing lookup.
            if (this.shouldAddTargetFrameworkRegistry)
            {
                this.SetTargetFrameworkValue(keyPath);
            }
        }

        /// <summary>
        /// Null is the signal for an unsupported framework; both callers skip on it rather than
        /// throw.
        /// </summary>
        private static string GetAssemblyFoldersExRegistryKeyName(Version targetFramework)
        {
            if (TargetFrameworkAssemblyFolderExMapping.ContainsKey(targetFramework))
            {
                return TargetFrameworkAssemblyFolderExMapping[targetFramework];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Every installed key with the same simple name as a configured assembly is deleted, e.g.
        /// configuring version 2 also removes a key left for version 1, but only where
        /// UnregisterAssemblyCondition agrees.
        /// </summary>
        private void RemoveAllRegisteredToolboxItems()
        {
            foreach (var assemblyWrap in this.assemblies)
            {
                var assemblysToRemove = this.GetMatchingAssemblyNames(assemblyWrap.AssemblyName);
                foreach (var assemblyToRemove in assemblysToRemove)
                {
                    this.DeleteMatchingAssemblyEntries(assemblyToRemove);
                }
            }
        }

        #endregion
    }
}

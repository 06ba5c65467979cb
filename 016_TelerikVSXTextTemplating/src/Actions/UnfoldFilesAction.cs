/*
 * Runs a configured wizard step that expands template files into the current project. Execute
 * checks an optional switch. UnfoldFiles then reads the file list from the action's custom
 * configuration and resolves the project, language, target folder and item name. It writes derived
 * values back into the shared arguments dictionary, points each file at the template folder,
 * unfolds the templates and hands the results to a project file creator. Values added to arguments
 * during Init are seen by the template unfolder created afterwards, and subclasses can replace the
 * folder, language, namespace, unfolder and creator steps through the virtual methods.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.TextTemplating.Configuration;
using Telerik.VSX.TextTemplating.Helpers;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Actions;
using Telerik.WizardFramework;
using FileInfo = Telerik.VSX.TextTemplating.Configuration.FileInfo;

namespace Telerik.VSX.TextTemplating.Actions
{
    public class UnfoldFilesAction : ConfiguredActionBase
    {
        private const string ShouldUnfoldKey = "ShouldUnfold";
        /// <summary>
        /// Only the presence of this key matters: Init then uses the project root as the target
        /// folder and never reads the value.
        /// </summary>
        private const string UseProjectFolderAsSelectedFolderKey = "UseProjectFolderAsSelectedFolder";

        /// <summary>
        /// Filled from the action's Files configuration element by InitializeFiles.
        /// </summary>
        public IList<FileInfo> Files { get; private set; }

        protected IProjectWrap ProjectWrap { get; private set; }

        /// <summary>
        /// Item name converted by ClassNameGenerator for the selected language; stays unset when
        /// ValidItemName is empty.
        /// </summary>
        protected string SafeItemName { get; private set; }

        /// <summary>
        /// Requested item name with invalid file name characters removed and a number added where
        /// needed to avoid existing files; empty when no ItemName argument was supplied.
        /// </summary>
        protected string ValidItemName { get; private set; }

        protected ProjectLanguage SelectedLanguage { get; private set; }

        /// <summary>
        /// Absolute folder receiving the files, chosen in Init before the item name is checked
        /// against it.
        /// </summary>
        protected string SelectedFolder { get; private set; }

        public override void Execute(WizardContext wizardContext, IPropertyDataDictionary arguments)
        {
            // Unfolding is skipped only when ShouldUnfold is present and false; when the key is
            // absent, unfolding runs.
            if (arguments.ContainsKey(ShouldUnfoldKey) && !(bool)arguments[ShouldUnfoldKey].Value)
            {
                return;
            }

            this.UnfoldFiles(wizardContext, arguments);
        }

        protected virtual void UnfoldFiles(WizardContext wizardContext, IPropertyDataDictionary arguments)
        {
            if (this.ActionInfo == null)
            {
                throw new InvalidOperationException(string.Format("Action {0} not initialized.", this.ToString()));
            }

            // Files must be loaded before Init, because GetValidItemName checks every configured
            // target path for name collisions.
            this.InitializeFiles();

            // Init may write RootNamespace, Language, TargetFramework, ItemName and SafeItemName
            // into arguments, and the unfolder receives those same arguments below.
            this.Init(wizardContext, arguments);

            string templateFolder = (string)arguments["TemplateFolder"].Value;

            foreach (FileInfo fileInfo in this.Files)
            {
                fileInfo.SetBaseFolder(templateFolder);
            }

            TemplateUnfolder templateUnfolder = this.CreateTemplateUnfolder(this.Files, arguments);

            var processedTemplates = templateUnfolder.UnfoldTemplateFiles();

            // The result maps each FileInfo to its unfolded output, and the creator places those
            // outputs under SelectedFolder.
            this.UpdateVSProject(wizardContext, processedTemplates);
        }

        protected virtual TemplateUnfolder CreateTemplateUnfolder(IList<FileInfo> files, IPropertyDataDictionary arguments)
        {
            return new TemplateUnfolder(files, arguments);
        }

        protected virtual ProjectLanguage GetSelectedLanguage(IPropertyDataDictionary actionData)
        {
            return this.ProjectWrap.ProjectLanguage;
        }

        protected virtual void PopulateActionData(IPropertyDataDictionary actionData, WizardContext wizardContext)
        {
            string language = ProjectWrapBase.GetProjectLanguageAsString(this.SelectedLanguage);
            string rootNamespace = this.GetRootNamespace(wizardContext);
            // RootNamespace is always overwritten, while Language and TargetFramework below keep
            // any value the caller already supplied.
            actionData["RootNamespace"] = PropertyData.Create(rootNamespace);

            if (!actionData.ContainsKey("Language"))
            {
                actionData["Language"] = PropertyData.Create(language);
            }

            if (!actionData.ContainsKey("TargetFramework"))
            {
                actionData["TargetFramework"] = PropertyData.Create(wizardContext.GetTargetFramework().ToString());
            }

            if (!string.IsNullOrEmpty(this.ValidItemName))
            {
                // Replaces the raw ItemName argument with the validated one, so templates use the
                // name that is actually written to disk.
                actionData["ItemName"] = PropertyData.Create(this.ValidItemName);
            }

            if (!string.IsNullOrEmpty(this.SafeItemName))
            {
                actionData["SafeItemName"] = PropertyData.Create(this.SafeItemName);
            }
        }

        protected virtual string GetRootNamespace(WizardContext wizardContext)
        {
            // The namespace follows the chosen folder: the project default for the root or for
            // outside folders, otherwise the folder item's own default namespace.
            var t = new ItemTemplateNamespaceGetter(wizardContext.Project);
            return t.GetDefaultNamespaceForFolder(this.SelectedFolder);
        }

        protected virtual void Init(WizardContext wizardContext, IPropertyDataDictionary arguments)
        {
            this.ProjectWrap = wizardContext.Project;
            // Language and folder are set before the item name because GetValidItemName reads
            // both.
            this.SelectedLanguage = this.GetSelectedLanguage(arguments);

            if (arguments.ContainsKey(UseProjectFolderAsSelectedFolderKey))
            {
                this.SelectedFolder = this.ProjectWrap.ProjectFolderPath;
            }
            else
            {
                this.SelectedFolder = this.GetSelectedFolder(wizardContext);
            }

            this.ValidItemName = this.GetValidItemName(arguments, wizardContext);

            if (!string.IsNullOrEmpty(this.ValidItemName))
            {
                this.SafeItemName = ClassNameGenerator.GetSafeClassName(this.ValidItemName, this.SelectedLanguage);
            }

            // Runs last because it reads SelectedLanguage, SelectedFolder and both item names set
            // above.
            this.PopulateActionData(arguments, wizardContext);
        }

        protected virtual string GetSelectedFolder(WizardContext wizardContext)
        {
            var selectedFolder = wizardContext.GetSelectedFolder();

            // Folders outside the project are used as given.
            if (!selectedFolder.StartsWith(wizardContext.Project.ProjectFolderPath))
            {
                return selectedFolder;
            }
            else
            {
                // Strips the project path and takes the first segment; for example, with project
                // C:\P, C:\P\Properties\Sub gives Properties, which is not permitted, so the
                // project root is used, while C:\P\Views gives Views and is kept.
                var folderName = selectedFolder.Remove(0, wizardContext.Project.ProjectFolderPath.Length);

                folderName = folderName.TrimStart(Path.DirectorySeparatorChar);

                string projectSubfolder = string.Empty;

                if (folderName.Contains(Path.DirectorySeparatorChar.ToString()))
                {
                    projectSubfolder = folderName.Substring(0, folderName.IndexOf(Path.DirectorySeparatorChar));
                }
                else
                {
                    // Covers a direct child folder and also the project folder itself, which
                    // yields the empty string and is permitted.
                    projectSubfolder = folderName;
                }

                if (this.CheckUnfoldingPermitted(projectSubfolder))
                {
                    return selectedFolder;
                }
                else
                {
                    return wizardContext.Project.ProjectFolderPath;
                }
            }
        }

        protected virtual bool CheckUnfoldingPermitted(string projectSubfolder)
        {
            return ValidUnfoldProjectFolders.IsValidFolder(projectSubfolder);
        }

        protected virtual ProjectFileCreator CreateProjectFileCreator(WizardContext wizardContext, string selectedFolder)
        {
            return new ProjectFileCreator(wizardContext, selectedFolder);
        }

        /// <summary>
        /// Takes the Files array from the configuration infromation and parses the file associations from it. 
        /// </summary>
        private void InitializeFiles()
        {
            // When several Files elements exist, the last one wins; when there are none, Files
            // keeps its previous value.
            foreach (XmlElement element in this.ActionInfo.CustomElements)
            {
                if (element.Name == "Files")
                {
                    this.Files = FileInfoDeserializer.Deserialize(element);
                }
            }
        }

        private string GetValidItemName(IPropertyDataDictionary actionData, WizardContext wizardContext)
        {
            if (!actionData.ContainsKey("ItemName"))
            {
                // With no ItemName argument no name is generated, so SafeItemName stays unset and
                // FileNameBuilder replaces $ItemName$ with an empty string.
                return string.Empty;
            }

            string itemName = (string)actionData["ItemName"].Value;        

            var itemNameGenerator = new ItemNameGenerator(this.SelectedFolder, this.SelectedLanguage, this.Files);

            return itemNameGenerator.GetValidItemName(itemName);
        }

        private void UpdateVSProject(WizardContext wizardContext, IDictionary<FileInfo, IUnfoldedFile> processedTemplates)
        {
            ProjectFileCreator fileCreator = this.CreateProjectFileCreator(wizardContext, this.SelectedFolder);
            // Uses the same name and language as ItemNameGenerator, so the names created match the
            // ones checked for collisions.
            fileCreator.FileNameBuilder = new FileNameBuilder(this.ValidItemName, this.SelectedLanguage);
            fileCreator.CreateFiles(processedTemplates);
        }

        private class ValidUnfoldProjectFolders
        {
            /// <summary>
            /// Matching is exact and case-sensitive, and only the first path segment below the
            /// project folder is compared.
            /// </summary>
            private static IList<string> invalidFolders = new string[] { "Properties", "My Project" };

            public static IList<string> InvalidFolders
            {
                get
                {
                    return invalidFolders;
                }
            }

            public static bool IsValidFolder(string folderName)
            {
                return !InvalidFolders.Contains(folderName);
            }
        }
    }
}

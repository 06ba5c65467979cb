/*
 * Declares the view of one Visual Studio project that the wizard code reads: its names and
 * folders, identity, kind, language, target framework and output type, and its assembly references
 * as ProjectAssemblyReferenceBase objects.
 */
using System;
using System.Collections.Generic;
using VSLangProj;

namespace Telerik.VSX.Internal.ProjectManagement
{
    /// <summary>
    /// A Visual Studio project as the wizards see it: its paths, kind, language, framework and
    /// assembly references.
    /// </summary>
    public interface IProjectWrap
    {
        bool IsSupportedProject { get; }

        string ProjectName { get; }

        string FullName { get; }

        string ProjectFolderPath { get; }

        Guid ProjectGuid { get; }

        string ProjectBinFolderPath { get; }

        string ProjectOutputFolderPath { get; }

        /// <summary>
        /// ProjectGuidMatcher accepts null here and then relies on GetProjectTypeGuids alone.
        /// </summary>
        EnvDTE.Project DteProject { get; }

        ProjectKind ProjectKind { get; }

        ProjectLanguage ProjectLanguage { get; }

        string ProjectLanguageAsString { get; }

        Version TargetFramework { get; }

        SelectedProjectItemType SelectedItemType { get; }

        prjOutputType ProjectOutputType { get; }

        ProjectAssemblyReferenceBase GetAssemblyReference(string assemblyShortName);

        IList<ProjectAssemblyReferenceBase> GetAssemblyReferences();

        ProjectAssemblyReferenceBase CreateAssemblyReference();

        ProjectAssemblyReferenceBase GetMainAssemblyReference();

        string GetProjectGlobalProperty(string propertyName);

        /// <summary>
        /// ProjectGuidMatcher parses each entry as a GUID, so entries can differ in case or braces,
        /// and entries that do not parse simply never match.
        /// </summary>
        string[] GetProjectTypeGuids();

        bool CheckIsProjectOfType(string typeGuid);

        void Refresh();

        void ResetReferenceDependencies();
    }
}

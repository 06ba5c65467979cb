/*
 * Reports the outcome of adding an assembly reference by comparing the reference the project ended
 * up with against the one requested. Missing values log an error and a version mismatch logs a
 * warning. A location problem logs an informational note when location checking is enabled, and
 * anything else logs a success.
 */
using System;
using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.Internal.FileSystem;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.WizardEngine.Helpers;

namespace Telerik.VSX.ProjectConfiguration
{
	internal class ReferenceAdditionLogger
	{
		private const string AssemblyReferenceLogTitle = "Assembly Reference";

		private const string GeneralErrorMessage = @"Assembly Reference could not be updated.";
		private const string AssemblyVersionErrorMessageFormatString = "Assembly Reference \"{0}\" could not be updated.\r\n                This usually happens when the project has an assembly with the same name added.\r\n                Please, exclude the reference from the project to have the reference updated properly, or manually update the assembly contained in the project";
		private const string AssemblyLocationErrorMessageFormatString = "Assembly Reference \"{0}\" was updated from a different source.\r\n                This usually happens when an assembly exists both in the GAC and in a local folder.\r\n                It is recomeneded not to use the GAC reference.";

		private readonly ILogService logService;
		private readonly bool validateReferencesLocation;

		public ReferenceAdditionLogger(ILogService logService, bool validateReferencesLocation)
		{
			this.logService = logService;
			this.validateReferencesLocation = validateReferencesLocation;
		}

		/// <summary>
		/// The location note is logged when checking is on and either the new reference does not
		/// match the requested one and the assembly is not in the project, or the new reference
		/// loads from localReferencePath. E.g. same version, different path, not in the project:
		/// CompareReferences is false, so the note is written instead of the success.
		/// </summary>
		public void LogAddition(IProjectWrap project, AssemblyWrap newAssemblyReference, AssemblyWrap assemblyReference, string localReferencePath, bool isAssemblyReferenceInProject)
		{
			if (newAssemblyReference == null || assemblyReference == null)
			{
				logService.Error(project.ProjectName, AssemblyReferenceLogTitle, GeneralErrorMessage);
			}
			else if (newAssemblyReference.AssemblyName.Version != assemblyReference.AssemblyName.Version)
			{
				string warning = String.Format(AssemblyVersionErrorMessageFormatString, assemblyReference.LoadInformation);
				logService.Warning(project.ProjectName, AssemblyReferenceLogTitle, warning);
			}
			else if (validateReferencesLocation && (!(CompareReferences(newAssemblyReference, assemblyReference) || isAssemblyReferenceInProject) || CheckArePathsEqual(newAssemblyReference.LoadInformation, localReferencePath)))
			{
				string warning = String.Format(AssemblyLocationErrorMessageFormatString, assemblyReference.LoadInformation);
				logService.Info(project.ProjectName, AssemblyReferenceLogTitle, warning);
			}
			else
			{
				logService.Success(project.ProjectName, AssemblyReferenceLogTitle, assemblyReference.LoadInformation);
			}
		}

		/// <summary>
		/// Different types never match. Path references compare by normalized path, ignoring case,
		/// and the others compare by name and version.
		/// </summary>
		internal bool CompareReferences(AssemblyWrap reference1, AssemblyWrap reference2)
		{
			if (reference1.Type != reference2.Type)
			{
				return false;
			}
			else if (reference1.Type == AssemblyWrapType.Path)
			{
				return CheckArePathsEqual(reference1.LoadInformation, reference2.LoadInformation);
			}
			else
			{
				return
					reference1.AssemblyName.Name == reference2.AssemblyName.Name &&
					reference1.AssemblyName.Version == reference2.AssemblyName.Version;
			}
		}

		/// <summary>
		/// Case-insensitive, so C:\Lib\A.dll and c:\lib\a.dll count as equal.
		/// </summary>
		private bool CheckArePathsEqual(string path1, string path2)
		{
			string normalizedPath1 = TryNormalizePath(path1);
			string normalizedPath2 = TryNormalizePath(path2);

			bool result = String.Equals(normalizedPath1, normalizedPath2, StringComparison.InvariantCultureIgnoreCase);

			return result;
		}

		/// <summary>
		/// Any normalization failure falls back to the raw path, so the comparison still runs on
		/// the text as given.
		/// </summary>
		private string TryNormalizePath(string path)
		{
			try
			{
				return PathNormalizer.NormalizeLocalPath(path);
			}
			catch
			{
				return path;
			}
		}
	}
}

/*
 * Replaces assembly references in a project. AddAssemblyReference first removes an existing
 * reference with the same short name unless it equals the requested assembly. It cleans the
 * solution once when the build output already holds a same-version file of that name, then creates
 * the new reference and adds it. Two virtual hooks run around the addition for subclasses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EnvDTE;
using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.Internal.FileSystem;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.WizardEngine.Helpers;

namespace Telerik.VSX.ProjectConfiguration
{
	internal class ProjectReferenceManager
	{
		private IProjectWrap wizardProject;
		IProjectItemSccOperator sccOperator;
		IFileOperator fileOperator;
		bool solutionCleaned = false;

		public ProjectReferenceManager(IProjectWrap wizardProject)
		{
			this.wizardProject = wizardProject;
		}

		/// <summary>
		/// Not created lazily, unlike FileOperator; it stays null until assigned.
		/// </summary>
		public virtual IProjectItemSccOperator SccOperator
		{
			get
			{
				return this.sccOperator;
			}

			set
			{
				sccOperator = value;
			}
		}

		public virtual IFileOperator FileOperator
		{
			get
			{
				if (fileOperator == null)
				{
					fileOperator = new FileOperator();
				}
				return fileOperator;
			}

			set
			{
				fileOperator = value;
			}
		}

		protected virtual IProjectWrap ProjectWrap
		{
			get
			{
				return this.wizardProject;
			}

			set
			{
				wizardProject = value;
			}
		}

		/// <summary>
		/// Builds &lt;name&gt;.dll under the project's bin folder, so an assembly named Foo maps to
		/// ProjectBinFolderPath\Foo.dll. The name comes from the assembly name, not from the file
		/// the reference loads from.
		/// </summary>
		public string GetLocalReferencePath(AssemblyWrap assemblyReference)
		{
			string fileName = String.Format("{0}.dll", assemblyReference.AssemblyName.Name);

			return Path.Combine(ProjectWrap.ProjectBinFolderPath, fileName);
		}

		public string GetReferenceOutputPath(AssemblyWrap assemblyReference)
		{
			string fileName = String.Format("{0}.dll", assemblyReference.AssemblyName.Name);

			return Path.Combine(ProjectWrap.ProjectOutputFolderPath, fileName);
		}

		/// <summary>
		/// A reference equal to the requested assembly is kept, so adding the same assembly again
		/// does not remove and re-add it.
		/// </summary>
		public virtual void EnsureDifferentExistingReferenceRemoved(AssemblyWrap assemblyReference)
		{
			ProjectAssemblyReferenceBase existingReference = ProjectWrap.GetAssemblyReference(assemblyReference.AssemblyName.Name);

			if (existingReference != null)
			{
				if (existingReference.Equals(assemblyReference))
				{
					return;
				}

				existingReference.Remove();
			}
		}

		/// <summary>
		/// Reads the version from the output file. When it equals the requested version, the
		/// solution is cleaned, at most once per manager.
		/// </summary>
		public virtual void EnsurePhysicalAssemblyRemoved(AssemblyWrap assemblyReference)
		{
			string outputPath = GetReferenceOutputPath(assemblyReference);

			if (FileOperator.CheckExists(outputPath))
			{
				AssemblyWrap outAssemblyWrap = new AssemblyWrap(outputPath);
				if (outAssemblyWrap.AssemblyName.Version == assemblyReference.AssemblyName.Version)
				{
					CleanSolution();
				}
			}
		}

		/// <summary>
		/// Ensure that the reference to the desired assembly does not exist in the project.
		/// That is useful if we need remove the reference to an assembly so we can update this assembly in 
		/// the project (and vice versa).
		/// </summary>
		/// <param name="assemblyShortName">Short name of the assembly whose reference is to be removed.</param>
		public virtual void EnsureExistingReferenceRemoved(string assemblyShortName)
		{
			ProjectAssemblyReferenceBase existingReference = ProjectWrap.GetAssemblyReference(assemblyShortName);

			if (existingReference != null)
			{
				existingReference.Remove();
			}
		}

		protected virtual void OnNewReferenceCreated(ProjectAssemblyReferenceBase newReference, AssemblyWrap assemblyReference)
		{
		}

		protected virtual void OnReferenceAdded(ProjectAssemblyReferenceBase newReference, AssemblyWrap assemblyReference)
		{
		}

		/// <summary>
		/// The hooks run before and after AddToProject, and both do nothing by default.
		/// </summary>
		protected void AddAssemblyReference(AssemblyWrap assemblyReference)
		{
			EnsureDifferentExistingReferenceRemoved(assemblyReference);
			EnsurePhysicalAssemblyRemoved(assemblyReference);

			ProjectAssemblyReferenceBase newReference = ProjectWrap.CreateAssemblyReference();
			OnNewReferenceCreated(newReference, assemblyReference);

			newReference.AddToProject(assemblyReference);

			OnReferenceAdded(newReference, assemblyReference);
		}

		private void CleanSolution()
		{
			// solutionCleaned limits the clean, which waits for completion, to a single run per
			// instance.
			if (!solutionCleaned)
			{
				ProjectWrap.DteProject.DTE.Solution.SolutionBuild.Clean(true);
				this.solutionCleaned = true;
			}
		}
	}
}

using System;
using System.IO;
using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.Internal.FileSystem;

namespace Telerik.VSX.Internal.ProjectManagement
{
    /// <summary>
    /// One assembly reference of a project. A wrapper made with no reference is bound to one by
    /// AddToProject.
    /// </summary>
    public abstract class ProjectAssemblyReferenceBase
    {
        protected ProjectAssemblyReferenceBase(EnvDTE.Project project)
        {
            this.Project = project;
        }

        /// <summary>
        /// The short name of the referenced assembly.
        /// </summary>
        public abstract string Name
        {
            get;
        }

        /// <summary>
        /// The file path of the referenced assembly, or its full name when it is resolved from the
        /// global assembly cache; empty when the reference is not resolved.
        /// </summary>
        public abstract string LoadInformation
        {
            get;
        }

        public virtual System.Reflection.AssemblyName AssemblyName
        {
            get
            {
                var assembly = this.GetAssemblyReference();
                return assembly != null ? assembly.AssemblyName : null;
            }
        }

        /// <summary>
        /// The version of the referenced assembly as text (e.g. "2013.1.1020.40"); null when it
        /// is not known.
        /// </summary>
        public virtual string Version
        {
            get
            {
                var assemblyName = this.AssemblyName;
                return assemblyName != null && assemblyName.Version != null ? assemblyName.Version.ToString() : null;
            }
        }

        protected EnvDTE.Project Project
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns null when the reference is not resolved.
        /// </summary>
        public virtual AssemblyWrap GetAssemblyReference()
        {
            var loadInformation = this.LoadInformation;
            if (string.IsNullOrEmpty(loadInformation))
            {
                return null;
            }

            return AssemblyWrapFactory.Instance.GetAssembly(loadInformation);
        }

        public abstract void Remove();

        public abstract void AddToProject(AssemblyWrap assembly);

        /// <summary>
        /// Two file references are equal when they point at the same file; otherwise the full
        /// assembly names (name, version, culture, key) must be equal.
        /// </summary>
        public virtual bool Equals(AssemblyWrap assembly)
        {
            var current = this.GetAssemblyReference();
            if (current == null || assembly == null)
            {
                return false;
            }

            if (current.Type == AssemblyWrapType.Path && assembly.Type == AssemblyWrapType.Path)
            {
                return string.Equals(
                    ProjectAssemblyReferenceBase.GetFullPath(current.LoadInformation),
                    ProjectAssemblyReferenceBase.GetFullPath(assembly.LoadInformation),
                    StringComparison.OrdinalIgnoreCase);
            }

            if (current.AssemblyName == null || assembly.AssemblyName == null)
            {
                return false;
            }

            return current.AssemblyName.FullName == assembly.AssemblyName.FullName;
        }

        private static string GetFullPath(string path)
        {
            return Path.GetFullPath(PathNormalizer.NormalizeLocalPath(path));
        }
    }
}

/*
 * Wraps an EnvDTE project and exposes its paths, identity, language, target framework, output type
 * and assembly references. Most properties compute on first access and store the result in a
 * field. Paths are kept once non-null and ProjectGuid once non-empty, while ProjectLanguage and
 * TargetFramework are guarded by their own flags, so each of those two is attempted at most once
 * per wrap. Values come from DTE properties, the code model, or shell services fetched through
 * GetService, which treats the DTE object as an OLE service provider. Subclasses supply
 * IsSupportedProject and MainAssemblyName and may override how references are created and
 * ResetReferenceDependencies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.ExceptionServices;
using EnvDTE;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using VSLangProj;
using Telerik.VSX.Internal.Helpers;

namespace Telerik.VSX.Internal.ProjectManagement
{
    internal abstract class ProjectWrapBase : IProjectWrap
    {
        private const string BinFolderName = "Bin";
        private const string FSharpProjectExtension = "fsproj";

        private readonly ProjectGuidMatcher projectGuidMatcher;
        private EnvDTE.Project dteProject;
        private string projectBinFolderPath;
        private string projectOutputFolderPath;
        private string projectFolderPath;
        private string projectLanguageAsString;
        private ProjectLanguage projectLanguage;
        private Version targetFramework;
        private Guid projectGuid;

        private object configurationWizardMainAssemblyReference;
        
        /// <summary>
        /// Determines whether the ProjectWrap type corresponds to a project of a supported type.
        /// </summary>
        public abstract bool IsSupportedProject
        {
            get;
        }
        
        protected abstract string MainAssemblyName
        {
            get;
        }

        /// <summary>
        /// These flags, not the cached values, decide whether ProjectLanguage and TargetFramework
        /// still need computing, so a stored Unsupported or default result is not recomputed.
        /// </summary>
        private bool projectLanguageDetermined = false;
        private bool targetFrameworkDetermined = false;
        public ProjectWrapBase(EnvDTE.Project dteProject)
        {
            this.dteProject = dteProject;
            this.projectGuidMatcher = new ProjectGuidMatcher(this);
        }

        public virtual string ProjectName
        {
            get
            {
                return this.dteProject.Name;
            }
        }

        public virtual string FullName
        {
            get
            {
                return this.dteProject.FullName;
            }
        }

        public virtual string ProjectFolderPath
        {
            get
            {
                // Read once from the DTE FullPath property and reused by ProjectBinFolderPath.
                if (this.projectFolderPath == null)
                {
                    this.projectFolderPath = GetProjectProperty(this.DteProject, "FullPath").ToString();
                }

                return this.projectFolderPath;
            }
        }

        public virtual Guid ProjectGuid
        {
            get
            {
                // Guid.Empty doubles as the not-yet-read marker, so a project whose lookup returns
                // Guid.Empty queries the solution again on every read.
                if (this.projectGuid == Guid.Empty)
                {
                    this.projectGuid = this.GetProjectGuid();
                }

                return this.projectGuid;
            }
        }

        public virtual string ProjectBinFolderPath
        {
            get
            {
                if (this.projectBinFolderPath == null)
                {
                    // Always the fixed Bin subfolder of ProjectFolderPath, for example folder X
                    // gives X\Bin, independent of the build OutputPath.
                    this.projectBinFolderPath = Path.Combine(this.ProjectFolderPath, ProjectWrapBase.BinFolderName);
                }

                return this.projectBinFolderPath;
            }
        }

        public virtual string ProjectOutputFolderPath
        {
            get
            {
                if (this.projectOutputFolderPath == null)
                {
                    // Combines FullPath with the active configuration's OutputPath, and
                    // Path.Combine returns OutputPath unchanged when it is rooted. The result is
                    // cached, so a later switch of active configuration does not change it.
                    var outputDirectoryPath = this.dteProject.Properties.Item("FullPath").Value.ToString();
                    this.projectOutputFolderPath = Path.Combine(outputDirectoryPath, this.OutputPath);
                }

                return this.projectOutputFolderPath;
            }
        }

        public virtual EnvDTE.Project DteProject
        {
            get
            {
                return this.dteProject;
            }
        }

        public virtual ProjectKind ProjectKind
        {
            get
            {
                return ProjectKind.Undetermined;
            }
        }

        public virtual ProjectLanguage ProjectLanguage
        {
            get
            {
                if (!this.projectLanguageDetermined)
                {
                    // The flag and the Unsupported default are set before detection, so if
                    // detection throws, later reads return Unsupported instead of retrying.
                    this.projectLanguageDetermined = true;
                    this.projectLanguage = ProjectLanguage.Unsupported;
                   
                    // If CodeModel.Language can be read, the language comes from the code model;
                    // otherwise only the project file extension is examined.
                    var isDynamicProject = this.CheckCodeModelLanguageAvailable();
                    if (isDynamicProject)
                    {
                        this.projectLanguage = this.GetLanguageFromCodeModel();
                    }
                    else
                    {
                        this.projectLanguage = this.GetLanguageFromProjFile();
                    }                    
                }
                
                return this.projectLanguage;
            }
        }

        public virtual string ProjectLanguageAsString
        {
            get
            {
                if (string.IsNullOrEmpty(this.projectLanguageAsString))
                {
                    // An empty cache triggers the computation, but GetProjectLanguageAsString
                    // never returns an empty string, so this runs once per wrap.
                    this.projectLanguageAsString = GetProjectLanguageAsString(this.ProjectLanguage);
                }

                return this.projectLanguageAsString;
            }
        }

        public virtual Version TargetFramework
        {
            get
            {
                if (!this.targetFrameworkDetermined)
                {
                    // The flag is set before computing, as in ProjectLanguage, so a throwing
                    // computation is not retried.
                    this.targetFrameworkDetermined = true;
                    this.targetFramework = this.GetTargetFramework();
                }

                return this.targetFramework;
            }
        }
        
        public virtual SelectedProjectItemType SelectedItemType
        {
            get
            {
                // Looks at the first entry of the DTE selection, whose index is 1-based. A
                // selected project item gives Item, and otherwise the result is Project.
                if (this.DteProject.DTE.SelectedItems.Item(1).ProjectItem != null)
                {
                    return SelectedProjectItemType.Item;
                }
                else
                {
                    return SelectedProjectItemType.Project;
                }
            }
        }

        public virtual prjOutputType ProjectOutputType
        {
            get
            {
                // The raw OutputType property value is unboxed straight into prjOutputType.
                var projectOutputType = ProjectWrapBase.GetProjectProperty(this.DteProject, "OutputType");
                return (prjOutputType)projectOutputType;
            }
        }

        protected virtual string OutputPath
        {
            get
            {
                return this.dteProject.ConfigurationManager.ActiveConfiguration.Properties.Item("OutputPath").Value.ToString();
            }
        }

        protected virtual string BinFolder
        {
            get
            {
                return ProjectWrapBase.BinFolderName;
            }
        }

        /// <summary>
        /// Scans Properties by exact name instead of calling Item, so a missing property yields
        /// null rather than an exception. A null project or a null collection also yields null.
        /// </summary>
        public static object GetProjectProperty(EnvDTE.Project project, string propertyName)
        {
            if (project == null)
            {
                return null;
            }

            if (project.Properties == null)
            {
                return null;
            }

            foreach (EnvDTE.Property property in project.Properties)
            {
                if (property.Name == propertyName)
                {
                    return property.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Only VisualBasic maps to "VisualBasic"; every other value, including FSharp and
        /// Unsupported, maps to "CSharp".
        /// </summary>
        public static string GetProjectLanguageAsString(ProjectLanguage projectLanguage)
        {
            var projectLanguageAsString = "CSharp";
            if (projectLanguage == ProjectLanguage.VisualBasic)
            {
                projectLanguageAsString = "VisualBasic";
            }

            return projectLanguageAsString;
        }

        public virtual ProjectAssemblyReferenceBase GetAssemblyReference(string assemblyShortName)
        {
            return ApplicationProjectAssemblyReference.Retrieve(this.DteProject, assemblyShortName);
        }

        /// <summary>
        /// Returns null, not an empty list, when the DTE object is not a VSProject. Otherwise it
        /// returns one wrapper per reference, each built through the overridable
        /// CreateNewProjectAssemblyReference.
        /// </summary>
        public virtual IList<ProjectAssemblyReferenceBase> GetAssemblyReferences()
        {
            var vsProject = this.DteProject.Object as VSProject;            
            if (vsProject == null)
            {
                return null;
            }                       
            
            var references = new List<ProjectAssemblyReferenceBase>();
            foreach (Reference reference in vsProject.References)
            {
                references.Add(this.CreateNewProjectAssemblyReference(reference));
            }          

            return references;
        }

        public virtual ProjectAssemblyReferenceBase CreateAssemblyReference()
        {
              // Passing a null Reference produces a wrapper that is not tied to any existing
              // project reference.
              return new ApplicationProjectAssemblyReference(this.DteProject, null);
        }

        public virtual string GetProjectGlobalProperty(string propertyName)
        {
            // Returns null when the project's Globals has no such variable; an existing variable
            // is cast to string.
            if (this.DteProject.Globals.get_VariableExists(propertyName) == false)
            {
                return null;
            }

            return (string)this.DteProject.Globals[propertyName];
        }

        /// <summary>
        /// Fetches the project's hierarchy by UniqueName and, when it is an IVsAggregatableProject,
        /// reads its semicolon-separated type GUIDs. A missing solution service, a failed lookup or
        /// a hierarchy of another type leaves the string empty, which yields an empty array.
        /// Because empty entries are dropped, "{A};{B};" splits into two entries.
        /// </summary>
        public virtual string[] GetProjectTypeGuids()
        {
            string projectTypeGuids = string.Empty;
            int result = 0;
            char[] splitCharrs = new char[] { ';' };

            IVsSolution solution = null;
            IVsHierarchy hierarchy = null;
            IVsAggregatableProject aggregatableProject = null;

            solution = (IVsSolution)this.GetService(this.DteProject.DTE, typeof(IVsSolution));
            if (solution != null)
            {
                result = solution.GetProjectOfUniqueName(this.DteProject.UniqueName, out hierarchy);
                // 0 is S_OK; a failure HRESULT skips the GUID query and leaves the string empty.
                if (result == 0)
                {
                    try
                    {
                        aggregatableProject = (IVsAggregatableProject)hierarchy;
                        aggregatableProject.GetAggregateProjectTypeGuids(out projectTypeGuids);
                    }
                    catch
                    {
                    }
                }
            }

            return projectTypeGuids.Split(splitCharrs, StringSplitOptions.RemoveEmptyEntries);
        }

        public bool CheckIsProjectOfType(string typeGuid)
        {
            return this.projectGuidMatcher.IsMatch(typeGuid);
        }

        /// <summary>
        /// The attribute lets the AccessViolationException catch run on .NET Framework 4 and later,
        /// where corrupted-state exceptions otherwise bypass managed catch blocks. Both handled
        /// exceptions are swallowed, and projects whose DTE object is not a VSProject are skipped
        /// silently.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public virtual void Refresh()
        {
            var vsProject = this.DteProject.Object as VSProject;           
            if (vsProject != null)
            {
                try
                {
                    vsProject.Refresh();
                }
                catch (AccessViolationException)
                {
                    // The designer is loaded and we are in trouble.
                }
                catch (NotImplementedException)
                {
                    // Web Application Projects are not supported by the VS SDK method VSLangProj.
                }
            }
        }

        public ProjectAssemblyReferenceBase GetMainAssemblyReference()
        {
            // Looks up the subclass's MainAssemblyName and returns whatever GetAssemblyReference
            // yields for it.
            var applicationAssemblyReference = this.GetAssemblyReference(this.MainAssemblyName);

            return applicationAssemblyReference;
        }

        void IProjectWrap.ResetReferenceDependencies()
        {
            // The explicit interface member forwards to the protected virtual method, so
            // subclasses can override it while it stays off the class's public surface.
            this.ResetReferenceDependencies();
        }

        protected virtual ProjectAssemblyReferenceBase CreateNewProjectAssemblyReference(Reference reference)
        {
            var assemblyReference = new ApplicationProjectAssemblyReference(this.DteProject, reference);
            return assemblyReference;
        }

        protected virtual void ResetReferenceDependencies()
        {
            // Base Web project does not have specific file preparation needs. The method is overridden
            // in the project object for Web Application projects.
        }
        
        private bool CheckCodeModelLanguageAvailable()
        {
            // Reading CodeModel.Language throws for projects without a code model. Any such
            // exception means unavailable, and the value that was read is discarded.
            var isCodeModelLanguageAvailable = false;
            try
            {
                var language = this.DteProject.CodeModel.Language;
                isCodeModelLanguageAvailable = true;
            }
            catch
            { 
            }
            
            return isCodeModelLanguageAvailable;
        }

        private ProjectLanguage GetLanguageFromCodeModel()
        {
            var projectLanguage = ProjectLanguage.Unsupported;
            // Compares against the code model language constants; any language other than C# and
            // VB gives Unsupported.
            if (this.DteProject.CodeModel.Language == CodeModelLanguageConstants.vsCMLanguageCSharp)
            {
                projectLanguage = ProjectLanguage.CSharp;
            }
            else if (this.DteProject.CodeModel.Language == CodeModelLanguageConstants.vsCMLanguageVB)
            {
                projectLanguage = ProjectLanguage.VisualBasic;
            }
            
            return projectLanguage;
        }

        private ProjectLanguage GetLanguageFromProjFile()
        {
            // The project extension is read in case CodeModel is unavailable,
            // which usually means that the project is an unsupported dll.
            var projectLanguage = ProjectLanguage.Unsupported;

            // A case-insensitive suffix check on the project file path, so for example App.FSPROJ
            // matches; any other path stays Unsupported.
            if (this.DteProject.FullName.EndsWith(FSharpProjectExtension, StringComparison.InvariantCultureIgnoreCase))
            {
                projectLanguage = ProjectLanguage.FSharp;
            }

            return projectLanguage;
        }

        /// <summary>
        /// Looks up the hierarchy by the project's FullName and reads VSHPROPID_ProjectIDGuid from
        /// its root item. A failing HRESULT from that read is thrown by ThrowOnFailure, and
        /// Guid.Empty is returned when no hierarchy is found.
        /// </summary>
        public Guid GetProjectGuid()
        {
            var solution = this.GetService(this.DteProject.DTE, typeof(SVsSolution)) as IVsSolution;
            IVsHierarchy hierarchy;
            solution.GetProjectOfUniqueName(this.DteProject.FullName, out hierarchy);
            if (hierarchy != null)
            {
                Guid projectGuid;
                ErrorHandler.ThrowOnFailure(hierarchy.GetGuidProperty(
                    (uint)VSConstants.VSITEMID.Root,
                    (int)__VSHPROPID.VSHPROPID_ProjectIDGuid,
                    out projectGuid
                    ));
                return projectGuid;
            }
            return Guid.Empty;
        }

        /// <summary>
        /// Casts the object to an OLE IServiceProvider and queries it with the type's GUID as both
        /// the service id and the interface id; the cast throws if the object is not a provider. On
        /// success, the runtime callable wrapper from GetObjectForIUnknown holds its own reference,
        /// so the reference QueryService added to the raw pointer is released. On failure null is
        /// returned.
        /// </summary>
        protected object GetService(object serviceProviderObject, Type type)
        {
            object service = null;
            Microsoft.VisualStudio.OLE.Interop.IServiceProvider serviceProvider = null;
            IntPtr servicePointer;
            int hr = 0;

            Guid serviceIid = type.GUID;
            Guid riid = serviceIid;

            serviceProvider = (Microsoft.VisualStudio.OLE.Interop.IServiceProvider)serviceProviderObject;
            hr = serviceProvider.QueryService(ref serviceIid, ref riid, out servicePointer);
            if (hr == VSConstants.S_OK && !servicePointer.Equals(IntPtr.Zero))
            {
                service = System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(servicePointer);
                System.Runtime.InteropServices.Marshal.Release(servicePointer);
            }

            return service;
        }
        
        /// <summary>
        /// Reads the DTE TargetFramework property as a uint, the form FromDteTargetFramework takes.
        /// Direct unboxing throws InvalidCastException when the value is boxed as another type,
        /// such as int or string, so the text form is parsed instead. Any other exception leaves
        /// the value at 0.
        /// </summary>
        private Version GetTargetFramework()
        {
            uint targetFramework = 0;

            object targetFrameworkProperty = null;
            try
            {
                // Sometimes the property which contains target framework version is empty, so the
                // uint cast fails and the version is wrongly determined to be 0.0.0.

                // Also getting property in non-string way cause sometimes the casting fails due to invalid cast and that's why
                // we get the value as string and convert it, otherwise.
                targetFrameworkProperty = GetProjectProperty(this.DteProject, "TargetFramework");

                if (targetFrameworkProperty != null)
                {
                    targetFramework = (uint)targetFrameworkProperty;
                }
            }
            catch (InvalidCastException)
            {
                if (targetFrameworkProperty != null)
                {
                    uint.TryParse(targetFrameworkProperty.ToString(), out targetFramework);
                }
            }
            catch
            {
            }            

            var runtime = TargetFrameworkVersionConverter.FromDteTargetFramework(targetFramework);
            // A zero or unrecognized value converts to EmptyTargetFrameworkVersion, and that is
            // replaced by Net20Version as the default.
            if (runtime == TargetFrameworkConstants.EmptyTargetFrameworkVersion)
            {
                runtime = TargetFrameworkConstants.Net20Version;
            }

            return runtime;
        } 
    }
}

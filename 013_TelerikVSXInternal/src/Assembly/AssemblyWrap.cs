using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Telerik.VSX.Internal.FileSystem;

namespace Telerik.VSX.Internal.Assembly
{
    /// <summary>
    /// An assembly known by its load information: a file path (or file code base) or a full
    /// assembly name resolved from the global assembly cache. What is read from the assembly is
    /// read on first use and kept.
    /// </summary>
    public class AssemblyWrap : IAssemblyWrap
    {
        private const string TrialMarker = "Trial";

        private readonly string loadInformation;
        private AssemblyName assemblyName;
        private bool assemblyNameRead;
        private bool? trial;
        private Version targetRuntime;

        public AssemblyWrap(string loadInformation)
        {
            this.loadInformation = loadInformation;
        }

        /// <summary>
        /// For a name already known, so the assembly is not read for it.
        /// </summary>
        public AssemblyWrap(string loadInformation, AssemblyName assemblyName)
            : this(loadInformation)
        {
            this.assemblyName = assemblyName;
            this.assemblyNameRead = assemblyName != null;
        }

        public string LoadInformation
        {
            get
            {
                return this.loadInformation;
            }
        }

        public AssemblyWrapType Type
        {
            get
            {
                return AssemblyWrap.IsPath(this.loadInformation) ? AssemblyWrapType.Path : AssemblyWrapType.Gac;
            }
        }

        /// <summary>
        /// The name read from the file, or parsed from the full name; null when neither can be
        /// done (a missing or non-assembly file, a malformed name).
        /// </summary>
        public AssemblyName AssemblyName
        {
            get
            {
                if (!this.assemblyNameRead)
                {
                    this.assemblyNameRead = true;
                    this.assemblyName = this.ReadAssemblyName();
                }

                return this.assemblyName;
            }
        }

        /// <summary>
        /// Whether the assembly could be found and its name read.
        /// </summary>
        public bool Valid
        {
            get
            {
                if (this.AssemblyName == null)
                {
                    return false;
                }

                return this.Type == AssemblyWrapType.Path || this.PhysicalPath != null;
            }
        }

        /// <summary>
        /// The file of the assembly: the path itself, or where the cache keeps the named assembly
        /// (null when it is not there).
        /// </summary>
        public string PhysicalPath
        {
            get
            {
                if (this.Type == AssemblyWrapType.Path)
                {
                    return Path.GetFullPath(PathNormalizer.NormalizeLocalPath(this.loadInformation));
                }

                var assembly = AssemblyLoader.Instance.ReflectionOnlyLoadFromShadowCopy(this.loadInformation);
                return assembly != null ? assembly.Location : null;
            }
        }

        /// <summary>
        /// A trial build says so in its AssemblyConfiguration or AssemblyDescription attribute
        /// (e.g. "Trial"); an assembly that cannot be loaded is not a trial.
        /// </summary>
        public bool Trial
        {
            get
            {
                if (!this.trial.HasValue)
                {
                    this.trial = this.ReadTrial();
                }

                return this.trial.Value;
            }
        }

        /// <summary>
        /// The framework the assembly is built for (2.0 or 4.0 by its mscorlib reference); the
        /// empty version when it cannot be told.
        /// </summary>
        public Version TargetRuntime
        {
            get
            {
                if (this.targetRuntime == null)
                {
                    this.targetRuntime = AssemblyTargetRuntimeGetter.GetInstance(AssemblyLoader.Instance).GetTargetRuntime(this.loadInformation);
                }

                return this.targetRuntime;
            }
        }

        /// <summary>
        /// A load information is a path when it names a file: it has a folder separator, is a
        /// file URI, or ends in .dll or .exe. A full assembly name has none of these.
        /// </summary>
        public static bool IsPath(string loadInformation)
        {
            if (string.IsNullOrEmpty(loadInformation))
            {
                return false;
            }

            return loadInformation.IndexOfAny(new[] { '\\', '/' }) >= 0 ||
                loadInformation.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) ||
                loadInformation.EndsWith(".exe", StringComparison.OrdinalIgnoreCase);
        }

        public override string ToString()
        {
            return this.loadInformation;
        }

        private AssemblyName ReadAssemblyName()
        {
            try
            {
                if (this.Type == AssemblyWrapType.Path)
                {
                    var path = PathNormalizer.NormalizeLocalPath(this.loadInformation);
                    return File.Exists(path) ? AssemblyName.GetAssemblyName(path) : null;
                }

                return new AssemblyName(this.loadInformation);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private bool ReadTrial()
        {
            var assembly = AssemblyLoader.Instance.ReflectionOnlyLoadFromShadowCopy(this.loadInformation);
            if (assembly == null)
            {
                return false;
            }

            try
            {
                return CustomAttributeData.GetCustomAttributes(assembly)
                    .Where(a => a.AttributeType.FullName == typeof(AssemblyConfigurationAttribute).FullName ||
                                a.AttributeType.FullName == typeof(AssemblyDescriptionAttribute).FullName)
                    .Select(a => a.ConstructorArguments.Count > 0 ? a.ConstructorArguments[0].Value as string : null)
                    .Any(value => value != null && value.IndexOf(TrialMarker, StringComparison.OrdinalIgnoreCase) >= 0);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}

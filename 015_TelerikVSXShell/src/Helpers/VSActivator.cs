/*
 * Creates objects whose concrete class depends on the running Visual Studio. It loads a
 * version-specific companion assembly, finds the ActivatedTypeAttribute that maps the requested
 * base type, and instantiates the mapped class. The OrDefault methods read the version from the
 * DTE service and fall back to a local type when DTE is missing or older than 11.0.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Telerik.VSX.Shell.Helpers
{
    public static class VSActivator
    {
        private const string ShellVSAssemblyName = "Telerik.VSX.Shell.VS{0}.{1}";

        public static TType CreateInstance<TType>(int dteMajorVersion) where TType : class
        {
            Assembly assembly = GetAssembly(dteMajorVersion);

            object[] attributes = assembly.GetCustomAttributes(typeof(ActivatedTypeAttribute), false);

            // Single throws unless exactly one attribute in that assembly maps TType; the result
            // is null if the mapped class does not derive from TType.
            var attribute = attributes.Cast<ActivatedTypeAttribute>().Single(x => x.BaseType == typeof(TType));

            return Activator.CreateInstance(attribute.InheritedType) as TType;
        }

        public static TType CreateInstanceOrDefault<TType>() where TType : class
        {
            EnvDTE.DTE dte = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(EnvDTE.DTE)) as EnvDTE.DTE;
            // A dte.Version such as "14.0" passes this check and gives major version 14.
            if (dte != null && new Version(dte.Version) >= new Version("11.0"))
            {
                return CreateInstance<TType>(new Version(dte.Version).Major);
            }
            else
            {
                return Activator.CreateInstance(typeof(TType)) as TType;
            }
        }

        public static TType CreateInstanceOrDefault<TType>(Type defaultType) where TType : class
        {
            EnvDTE.DTE dte = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(EnvDTE.DTE)) as EnvDTE.DTE;
            if (dte != null && new Version(dte.Version) >= new Version("11.0"))
            {
                return CreateInstance<TType>(new Version(dte.Version).Major);
            }
            else
            {
                return Activator.CreateInstance(defaultType) as TType;
            }
        }

        private static Assembly GetAssembly(int dteMajorVersion)
        {
            var currentVersion = typeof(VSActivator).Assembly.GetName().Version;
            // The simple name carries the major version and this assembly's full version, e.g.
            // major 12 gives "Telerik.VSX.Shell.VS12." followed by that version, and Load also
            // requires that version.
            var assemblyFullName = string.Format(ShellVSAssemblyName, dteMajorVersion, currentVersion.ToString());
            var loadedAssembly = Assembly.Load(new AssemblyName(assemblyFullName) { Version = currentVersion });
            return loadedAssembly;
        }
    }
}

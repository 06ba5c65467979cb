/*
 * Finds which runtime a compiled assembly targets by reading the version of the mscorlib it
 * references. The public GetTargetRuntime(string) has the injected loader load the assembly
 * reflection-only from a shadow copy, then hands it to the private overload. That overload maps
 * the mscorlib version onto one of the TargetFrameworkConstants values.
 */
using System;
using System.Reflection;

namespace Telerik.VSX.Internal.Assembly
{
    internal class AssemblyTargetRuntimeGetter
    {
        private AssemblyLoader loader;

        private AssemblyTargetRuntimeGetter(AssemblyLoader assemblyLoader)            
        {
            this.loader = assemblyLoader;            
        }

        public static AssemblyTargetRuntimeGetter GetInstance(AssemblyLoader assemblyLoader)
        {
            return new AssemblyTargetRuntimeGetter(assemblyLoader);
        }

        /// <summary>
        /// Returns EmptyTargetFrameworkVersion when the loader yields no assembly, so callers get a
        /// Version in both cases.
        /// </summary>
        public Version GetTargetRuntime(string loadInfo)
        {

            var assembly = this.loader.ReflectionOnlyLoadFromShadowCopy(loadInfo);
            if (assembly == null)
            {
                return TargetFrameworkConstants.EmptyTargetFrameworkVersion;
            }

            return GetTargetRuntime(assembly);
        }

        private static Version GetTargetRuntime(System.Reflection.Assembly assembly)
        {
            var targetFrameworkVersion = AssemblyTargetRuntimeGetter.GetTargetFrameworkVersion(assembly);

            if (targetFrameworkVersion == new Version("2.0.0.0"))
            {
                return TargetFrameworkConstants.Net20Version;
            }

            if (targetFrameworkVersion == new Version("4.0.0.0"))
            {
                return TargetFrameworkConstants.Net40Version;
            }

            return TargetFrameworkConstants.EmptyTargetFrameworkVersion;
        }

        private static Version GetTargetFrameworkVersion(System.Reflection.Assembly assembly)
        {
            var referencedAssemblies = assembly.GetReferencedAssemblies();
            foreach (var reference in referencedAssemblies)
            {
                // The name comparison is exact and case-sensitive, and the first matching
                // reference wins.
                if (reference.Name == "mscorlib")
                {
                    return reference.Version;
                }
            }

            return null;
        }        
    }
}

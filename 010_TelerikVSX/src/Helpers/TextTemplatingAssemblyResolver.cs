using System;
using System.Linq;
using System.Reflection;

namespace Telerik.VSX.Helpers
{
    /// <summary>
    /// Text templates are compiled in memory and name the extension's assemblies, which Visual
    /// Studio loaded from the extension's folder; the runtime does not find those by name, so
    /// this hands back the assembly already loaded under the requested name.
    /// </summary>
    public static class TextTemplatingAssemblyResolver
    {
        private static bool subscribed;

        public static void Subscribe()
        {
            if (!subscribed)
            {
                AppDomain.CurrentDomain.AssemblyResolve += ResolveAssembly;
                subscribed = true;
            }
        }

        public static void Unsubscribe()
        {
            AppDomain.CurrentDomain.AssemblyResolve -= ResolveAssembly;
            subscribed = false;
        }

        /// <summary>
        /// A full name must match exactly; a simple name matches the first loaded assembly of that
        /// name. Returning null leaves the load to other handlers.
        /// </summary>
        private static Assembly ResolveAssembly(object sender, ResolveEventArgs args)
        {
            var requested = new AssemblyName(args.Name);
            var loaded = AppDomain.CurrentDomain.GetAssemblies();
            if (requested.Version == null)
            {
                return loaded.FirstOrDefault(a => string.Equals(a.GetName().Name, requested.Name, StringComparison.OrdinalIgnoreCase));
            }

            return loaded.FirstOrDefault(a => string.Equals(a.FullName, requested.FullName, StringComparison.OrdinalIgnoreCase));
        }
    }
}

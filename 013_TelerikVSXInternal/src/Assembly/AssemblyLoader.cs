using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Telerik.VSX.Internal.Assembly
{
    /// <summary>
    /// Loads assemblies for inspection only. A file is loaded from a copy in the temporary folder,
    /// so the original stays free to be replaced; a full name is loaded from the global assembly
    /// cache. Each load information that loads is kept.
    /// </summary>
    public class AssemblyLoader : IAssemblyLoader
    {
        private static readonly AssemblyLoader instance = new AssemblyLoader();
        private static readonly Dictionary<string, System.Reflection.Assembly> loaded = new Dictionary<string, System.Reflection.Assembly>(StringComparer.OrdinalIgnoreCase);
        private static readonly object syncRoot = new object();

        public static AssemblyLoader Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Returns null when the file or the cache entry is not found or is not an assembly.
        /// </summary>
        public System.Reflection.Assembly ReflectionOnlyLoadFromShadowCopy(string loadInformation)
        {
            if (string.IsNullOrEmpty(loadInformation))
            {
                return null;
            }

            lock (syncRoot)
            {
                System.Reflection.Assembly assembly;
                if (!loaded.TryGetValue(loadInformation, out assembly))
                {
                    assembly = AssemblyWrap.IsPath(loadInformation) ? LoadFile(loadInformation) : LoadByName(loadInformation);
                    if (assembly != null)
                    {
                        loaded[loadInformation] = assembly;
                    }
                }

                return assembly;
            }
        }

        private static System.Reflection.Assembly LoadFile(string path)
        {
            try
            {
                path = FileSystem.PathNormalizer.NormalizeLocalPath(path);
                if (!File.Exists(path))
                {
                    return null;
                }

                // An assembly of the same identity can be inspected once per domain, so one that
                // is already loaded for inspection is reused.
                var fullName = System.Reflection.AssemblyName.GetAssemblyName(path).FullName;
                var present = AppDomain.CurrentDomain.ReflectionOnlyGetAssemblies().FirstOrDefault(a => a.FullName == fullName);
                if (present != null)
                {
                    return present;
                }

                var shadowFolder = Path.Combine(Path.GetTempPath(), "VSXShadowCopies", Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(shadowFolder);
                var shadowPath = Path.Combine(shadowFolder, Path.GetFileName(path));
                File.Copy(path, shadowPath);

                return System.Reflection.Assembly.ReflectionOnlyLoadFrom(shadowPath);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static System.Reflection.Assembly LoadByName(string fullName)
        {
            try
            {
                return System.Reflection.Assembly.ReflectionOnlyLoad(fullName);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}

/*
 * Keeps a cached list of the full names of the assemblies in the Global Assembly Cache. The list
 * is read once through GacEnumerable and AssemblyDetail, and it is reused until Refresh clears it.
 * A single shared AssemblyCache is created on first access to Instance, and its list is built
 * lazily on the first read of AllGacEntries. GacUtilException is a plain exception type with the
 * usual three constructors.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Telerik.VSX.Helpers.GlobalAssemblyCache;

namespace Telerik.VSX.Helpers.GlobalAssemblyCache
{
    class GacUtilException : Exception
    {
        public GacUtilException()
        {
        }

        public GacUtilException(string message)
            : base(message)
        {
        }

        public GacUtilException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}

namespace Telerik.VSX.Helpers.GlobalAssemblyCache
{
    [ComVisible(false)]
    public class AssemblyCache : IAssemblyCacheInterface
    {
        private static AssemblyCache instance;

        private IList<string> allGacEntries;

        /// <summary>
        /// Private, so Instance is the only way to obtain an AssemblyCache.
        /// </summary>
        private AssemblyCache()
        {
        }

        public static AssemblyCache Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AssemblyCache();
                }

                return instance;
            }
        }

        public IList<string> AllGacEntries
        {
            get
            {
                if (this.allGacEntries == null)
                {
                    this.allGacEntries = this.GetAllGacEntries();
                }

                return this.allGacEntries;
            }
        }

        public void Refresh()
        {
            // Only drops the list; the next read of AllGacEntries rescans the cache.
            this.allGacEntries = null;
        }

        private IList<string> GetAllGacEntries()
        {
            IList<string> fullNames = new List<string>();

            GacEnumerable gacAssemblies = GacEnumerable.New;
            foreach (IAssemblyName gacAssembly in gacAssemblies)
            {
                AssemblyDetail details = new AssemblyDetail(gacAssembly);
                fullNames.Add(details.FullName);
            }
            return fullNames;
        }
    }
}

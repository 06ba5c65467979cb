using System;
using System.Collections.Generic;

namespace Telerik.VSX.Internal.Assembly
{
    /// <summary>
    /// Hands out one AssemblyWrap per load information until Invalidate, so a file is read once
    /// however many callers ask for it.
    /// </summary>
    public class AssemblyWrapFactory
    {
        private static readonly AssemblyWrapFactory instance = new AssemblyWrapFactory();

        private readonly Dictionary<string, AssemblyWrap> assemblies = new Dictionary<string, AssemblyWrap>(StringComparer.OrdinalIgnoreCase);

        private AssemblyWrapFactory()
        {
        }

        public static AssemblyWrapFactory Instance
        {
            get
            {
                return instance;
            }
        }

        public AssemblyWrap GetAssembly(string loadInformation)
        {
            lock (this.assemblies)
            {
                AssemblyWrap assembly;
                if (!this.assemblies.TryGetValue(loadInformation, out assembly))
                {
                    assembly = new AssemblyWrap(loadInformation);
                    this.assemblies[loadInformation] = assembly;
                }

                return assembly;
            }
        }

        /// <summary>
        /// Forgets every wrapper, so files replaced since are read again.
        /// </summary>
        public void Invalidate()
        {
            lock (this.assemblies)
            {
                this.assemblies.Clear();
            }
        }
    }
}

/*
 * Handles AppDomain assembly resolution for a fixed set of Telerik assembly names, loading a
 * matching DLL from the folder given at construction. Subscribe attaches the handler at most once
 * until Unsubscribe detaches it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Telerik.VSX.Shell.Helpers
{
    public class RadControlsAssemblyResolver
    {
        private readonly string resolveLocation;
        /// <summary>
        /// Holds names already attempted. A name is added before loading, so a nested request for
        /// the same name returns null instead of re-entering, and a failed load removes it again so
        /// a later request can retry.
        /// </summary>
        private readonly HashSet<string> assembliesToResolve = new HashSet<string>();
        private bool subscribed;
        private static readonly HashSet<string> AssemblyNamesList = new HashSet<string>(){
            "Telerik.Windows.Controls", "Telerik.Windows.Data", "Telerik.VSX.Shell.VS14",
            "Telerik.VSX.Shell.VS12", "Telerik.VSX.Shell.VS11", "Telerik.Windows.Themes"
        };

        public RadControlsAssemblyResolver(string resolveLocation)
        {
            this.resolveLocation = resolveLocation;
        }

        public void Subscribe()
        {
            if (!this.subscribed)
            {
                AppDomain.CurrentDomain.AssemblyResolve += this.AssemblyResolve;
            }
            this.subscribed = true;
        }

        public void Unsubscribe()
        {
            AppDomain.CurrentDomain.AssemblyResolve -= this.AssemblyResolve;
            this.subscribed = false;
        }

        private Assembly AssemblyResolve(object sender, ResolveEventArgs args)
        {
            Assembly resolvedAssembly = null;

            // Matching is by prefix, so "Telerik.Windows.Controls.Navigation, Version=..."
            // qualifies through "Telerik.Windows.Controls". Names containing "resources" are
            // skipped, and a name whose DLL was not found stays recorded and is not looked up
            // again.
            if (AssemblyNamesList.Any(x => args.Name.StartsWith(x)) && !args.Name.Contains("resources") && !this.assembliesToResolve.Contains(args.Name))
            {
                try
                {
                    this.assembliesToResolve.Add(args.Name);
                    // Only the simple name is used, e.g. "Telerik.Windows.Data.dll" inside the
                    // resolve folder.
                    string fileName = Path.Combine(this.resolveLocation, string.Format("{0}.dll", new AssemblyName(args.Name).Name));
                    if (File.Exists(fileName))
                    {
                        resolvedAssembly = Assembly.LoadFrom(fileName);
                    }
                }
                catch (Exception ex)
                {
                    this.assembliesToResolve.Remove(args.Name);
                    Trace.WriteLine(string.Format("Failed to resolve {0} {1}", args.Name, ex.ToString()));
                }
            }

            return resolvedAssembly;
        }
    }
}

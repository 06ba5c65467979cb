using System;
using System.Collections.Generic;
using System.Reflection;
using Telerik.VSX.Internal;

namespace Telerik.VSX.WizardEngine.Controls
{
    /// <summary>
    /// Finds the wizard controls (the concrete <see cref="WizardControlBase"/> types) of the
    /// assemblies registered with the type resolver, by full type name, as scenario editors name
    /// them.
    /// </summary>
    public class WizardControlResolver
    {
        private static readonly WizardControlResolver instance = new WizardControlResolver();

        private readonly Dictionary<string, Type> wizardControls = new Dictionary<string, Type>();
        private readonly List<Assembly> scannedAssemblies = new List<Assembly>();

        private WizardControlResolver()
        {
        }

        public static WizardControlResolver Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Assemblies registered since the last read are scanned first.
        /// </summary>
        public IDictionary<string, Type> WizardControls
        {
            get
            {
                foreach (Assembly assembly in TypeResolver.Instance.SearchedAssebmlies)
                {
                    if (!this.scannedAssemblies.Contains(assembly))
                    {
                        this.scannedAssemblies.Add(assembly);
                        this.AddWizardControls(assembly);
                    }
                }

                return this.wizardControls;
            }
        }

        private void AddWizardControls(Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                types = ex.Types;
            }

            foreach (Type type in types)
            {
                if (type != null && !type.IsAbstract && typeof(WizardControlBase).IsAssignableFrom(type))
                {
                    this.wizardControls[type.FullName] = type;
                }
            }
        }
    }
}

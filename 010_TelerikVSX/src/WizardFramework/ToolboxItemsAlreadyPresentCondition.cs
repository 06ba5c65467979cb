/*
 * Wizard condition that holds while a configured assembly still lacks toolbox items. SetProperty
 * names two dictionary keys. Check then requires the load-info key to be present, the optional
 * update flag to read "True", the load info to be non-empty, and no toolbox items to be registered
 * for the assembly's full name under the "DteVersion" value.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.VSX.Helpers;
using Telerik.WizardFramework;
using Telerik.VSX.WizardEngine;

namespace Telerik.VSX.WizardFramework
{
    internal class ToolboxItemsAlreadyPresentCondition : IDescribableCondition
    {
        const string AssemblyLoadInformationPropertyKey = "AssemblyLoadInformation";
        const string ToolBoxUpdateEnabledKey = "ToolBoxUpdateEnabled";
        const string InvalidParameterNameExceptionText = "Scenario exception. No such parameter name defined in ToolboxItemsAlreadyPresentCondition.";
        string assemblyNameLoadInfoKey;
        /// <summary>
        /// Null means the update-flag check is skipped entirely.
        /// </summary>
        string toolBoxUpdateEnabledKey = null;

        public ToolboxItemsAlreadyPresentCondition()
        {
            
        }

        public void SetProperty(string name, object value)
        {
            if (name == AssemblyLoadInformationPropertyKey)
            {
                assemblyNameLoadInfoKey = value.ToString();
            }
            else if (name == ToolBoxUpdateEnabledKey)
            {
                toolBoxUpdateEnabledKey = value.ToString();
            }
            else
            {
                // Any other property name aborts configuration; a null value for a known name
                // throws NullReferenceException from ToString.
                throw new Exception(InvalidParameterNameExceptionText);
            }
        }

        public bool Check(IPropertyDataDictionary allPropertyData)
        {
            if (!allPropertyData.ContainsKey(assemblyNameLoadInfoKey))
            {
                return false;
            }

            if (toolBoxUpdateEnabledKey != null)
            {
                // Compared as text: a bool true gives "True" and passes, while a string "true"
                // fails, because the comparison is case-sensitive.
                if ((allPropertyData[toolBoxUpdateEnabledKey].Value).ToString() != "True")
                {
                    return false;
                }
            }

            string assemblyLoadInfo = allPropertyData[assemblyNameLoadInfoKey].Value as string;
            if (string.IsNullOrEmpty(assemblyLoadInfo))
            {
                return false;
            }

            string fullAssemblyName = new AssemblyWrap(assemblyLoadInfo).AssemblyName.FullName;

            var DteVersion = (string)allPropertyData["DteVersion"].Value;

            bool toolboxItemPresent = CheckToolboxItemsAlreadyPresent(fullAssemblyName, DteVersion);

            return !(toolboxItemPresent);
        }

        /// <summary>
        /// Virtual so a subclass can replace the Registry helper call; the helper takes the version
        /// first, then the assembly name.
        /// </summary>
        protected virtual bool CheckToolboxItemsAlreadyPresent(string fullAssemblyName, string dteVersion)
        {
            return Registry.CheckVisualStudioToolboxItems(dteVersion, fullAssemblyName);
        }
    }
}

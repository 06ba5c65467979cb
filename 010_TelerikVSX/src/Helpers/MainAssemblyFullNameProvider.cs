/*
 * Returns the full name of the project's main assembly reference. No nulls are checked, so the
 * project must have a main assembly reference that resolves.
 */
using System.Reflection;
using Telerik.VSX.Internal.ProjectManagement;

namespace Telerik.VSX.Helpers
{
    internal class MainAssemblyFullNameProvider : IMainAssemblyFullNameProvider
    {
        public string GetMainAssemblyFullName(IProjectWrapUIComponents project)
        {
            var mainAssemblyReference = project.GetMainAssemblyReference();
            var mainAssembly = mainAssemblyReference.GetAssemblyReference();
            AssemblyName assemblyName = mainAssembly.AssemblyName;
            return assemblyName.FullName;
        }
    }
}

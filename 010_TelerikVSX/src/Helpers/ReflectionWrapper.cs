/*
 * Loads an assembly by display name through Assembly.Load. A null or empty name is rejected up
 * front with ArgumentNullException.
 */
using System;
using System.Reflection;

namespace Telerik.VSX.Helpers
{
    internal class ReflectionWrapper : IReflectionWrapper
    {
        public Assembly LoadAssembly(string fullName)
        {
            if (string.IsNullOrEmpty(fullName))
            {
                throw new ArgumentNullException("Assembly fullname is null.");
            }

            Assembly assembly = Assembly.Load(fullName);

            return assembly;
        }
    }
}

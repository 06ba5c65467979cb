/*
 * Resolves a type name to a Type by asking Type.GetType first and then searching registered
 * assemblies in the order they were added. One lazily created instance holds that list, seeded
 * with the assembly that contains this class. SafeAddAssembly extends the list without duplicates.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Telerik.VSX.Internal
{
    internal class TypeResolver
    {
        private const string TypeCodeFormatString = "System.{0}";

        private static TypeResolver instance;

        private IList<System.Reflection.Assembly> searchedAssemblies;

        private TypeResolver()
        {
            SafeAddAssembly(this.GetType().Assembly);
        }

        public static TypeResolver Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new TypeResolver();
                }

                return instance;
            }
        }

        public IList<System.Reflection.Assembly> SearchedAssebmlies
        {
            get
            {
                if (searchedAssemblies == null)
                {
                    searchedAssemblies = new List<System.Reflection.Assembly>();
                }

                return searchedAssemblies;
            }
        }

        /// <summary>
        /// Returns the first match. Returns null when neither Type.GetType nor any registered
        /// assembly knows the name.
        /// </summary>
        public static Type GetTypeFromString(string typeName)
        {
            Type resultType = Type.GetType(typeName);
            if (resultType != null)
            {
                return resultType;
            }

            foreach (var assembly in TypeResolver.Instance.SearchedAssebmlies)
            {
                resultType = assembly.GetType(typeName);
                if (resultType != null)
                {
                    return resultType;
                }
            }

            return resultType;
        }

        /// <summary>
        /// Builds the name from the enum member's name, e.g. TypeCode.Int32 gives "System.Int32".
        /// </summary>
        public static Type GetTypeFromTypeCode(TypeCode typeCode)
        {
            return Type.GetType(string.Format(TypeCodeFormatString, typeCode));
        }

        /// <summary>
        /// Contains is checked first, so adding the same assembly twice leaves a single entry and
        /// keeps the original search order.
        /// </summary>
        public void SafeAddAssembly(System.Reflection.Assembly assembly)
        {
            if (this.SearchedAssebmlies.Contains(assembly))
            {
                return;
            }

            this.SearchedAssebmlies.Add(assembly);
        }
    }
}

/*
 * Turns type names into Type objects by trying Type.GetType first and then each assembly in a
 * lazily built singleton list, which starts with this class's own assembly. Callers can widen the
 * search through SafeAddAssembly.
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
        private IList<Assembly> searchedAssemblies;

        private TypeResolver()
        {
            this.SafeAddAssembly(this.GetType().Assembly);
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

        public IList<Assembly> SearchedAssebmlies
        {
            get
            {
                if (this.searchedAssemblies == null)
                {
                    this.searchedAssemblies = new List<Assembly>();
                }

                return this.searchedAssemblies;
            }
        }

        public static Type GetTypeFromString(string typeName)
        {
            // For a name without an assembly qualifier, Type.GetType looks only in the calling
            // assembly and mscorlib, so the loop below covers registered assemblies.
            Type result = Type.GetType(typeName);
            if (result != null)
            {
                return result;
            }

            foreach (Assembly assembly in Instance.SearchedAssebmlies)
            {
                result = assembly.GetType(typeName);
                if (result != null)
                {
                    return result;
                }
            }

            // Null when no assembly knows the name; otherwise the first match in registration
            // order wins.
            return result;
        }

        public static Type GetTypeFromTypeCode(TypeCode typeCode)
        {
            // For example, TypeCode.Int32 formats as "System.Int32", which resolves to int.
            return Type.GetType(string.Format(TypeCodeFormatString, typeCode));
        }

        public void SafeAddAssembly(Assembly assembly)
        {
            // Duplicates are skipped so each assembly is searched once per lookup.
            if (this.SearchedAssebmlies.Contains(assembly))
            {
                return;
            }

            this.SearchedAssebmlies.Add(assembly);
        }
    }
}

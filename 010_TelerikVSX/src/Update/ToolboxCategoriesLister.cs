/*
 * Reads an assembly's metadata with Mono.Cecil and maps each top-level type's full name to the
 * text of its TelerikToolboxCategoryAttribute. A type is left out when it has no such attribute,
 * when the attribute lacks a single string argument, or when that argument is empty.
 */
using System.Collections.Generic;
using Mono.Cecil;

namespace Telerik.VSX.Update
{
    public class ToolboxCategoriesLister
    {
        const string ToolboxCategoryAttributeName = "TelerikToolboxCategoryAttribute";

        public virtual Dictionary<string, string> ListItemCategories(string assemblyLoadInfo, bool loadInfoIsPath)
        {
            var typesCategories = new Dictionary<string, string>();

            AssemblyDefinition asm = null;
            // A path is read directly from disk; otherwise the text is parsed as a full assembly
            // name and resolved by Cecil's default resolver.
            if (loadInfoIsPath)
            {
                asm = AssemblyDefinition.ReadAssembly(assemblyLoadInfo);
            }
            else
            {
                var resolver = new DefaultAssemblyResolver();
                asm = resolver.Resolve(AssemblyNameReference.Parse(assemblyLoadInfo));
            }


            // Only MainModule.Types is walked, so nested types are never listed.
            var types = asm.MainModule.Types;
            foreach (var type in types)
            {
                var category = GetToolboxItemCategoryTitle(type);
                if (!string.IsNullOrEmpty(category))
                    typesCategories[type.FullName] = category;
            }

            return typesCategories;
        }

        string GetToolboxItemCategoryTitle(TypeDefinition type)
        {
            var customAttributes = type.CustomAttributes;
            string categoryValue = null;
            foreach (var customAttribute in customAttributes)
            {
                if (customAttribute.AttributeType.Name != ToolboxCategoryAttributeName)
                    continue;

                if (customAttribute.ConstructorArguments.Count != 1)
                    continue;

                var constructorArgsEnumerator = customAttribute.ConstructorArguments.GetEnumerator();
                constructorArgsEnumerator.MoveNext();

                // A non-string argument yields null, which the caller skips.
                categoryValue = constructorArgsEnumerator.Current.Value as string;
                break;
            }

            return categoryValue;
        }
    }
}

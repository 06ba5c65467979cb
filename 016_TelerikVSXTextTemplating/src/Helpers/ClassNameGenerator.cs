using System.CodeDom.Compiler;
using System.Text;
using Telerik.VSX.Internal.ProjectManagement;

namespace Telerik.VSX.TextTemplating.Helpers
{
    /// <summary>
    /// Turns an item name into a class name the project's language accepts: characters that
    /// cannot appear in an identifier become '_', a leading digit gets a '_' before it, and a
    /// keyword is escaped the language's way.
    /// </summary>
    public static class ClassNameGenerator
    {
        public static string GetSafeClassName(string itemName, ProjectLanguage language)
        {
            var name = new StringBuilder(itemName.Length + 1);
            foreach (char c in itemName)
            {
                name.Append(char.IsLetterOrDigit(c) || c == '_' ? c : '_');
            }

            if (name.Length == 0 || char.IsDigit(name[0]))
            {
                name.Insert(0, '_');
            }

            string providerLanguage = language == ProjectLanguage.VisualBasic ? "VisualBasic" : "CSharp";
            using (var provider = CodeDomProvider.CreateProvider(providerLanguage))
            {
                return provider.CreateValidIdentifier(name.ToString());
            }
        }
    }
}

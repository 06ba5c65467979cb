/*
 * Expands the $CodeFileExtension$ and $ItemName$ tokens in a target file name for one item name
 * and language; for example, $ItemName$.$CodeFileExtension$ with Widget and C# gives Widget.cs.
 */
using System;
using Telerik.VSX.Internal.ProjectManagement;

namespace Telerik.VSX.TextTemplating.Helpers
{
    public class FileNameBuilder
    {
        private string itemName;
        private ProjectLanguage language;

        public FileNameBuilder(string itemName, ProjectLanguage language)
        {
            this.itemName = itemName;
            this.language = language;
        }

        public string GetFileName(string targetFileName)
        {
            switch (this.language)
            {
                case ProjectLanguage.VisualBasic:
                    targetFileName = targetFileName.Replace("$CodeFileExtension$", "vb");
                    break;
                case ProjectLanguage.CSharp:
                    targetFileName = targetFileName.Replace("$CodeFileExtension$", "cs");
                    break;
                default:
                    // Other languages are accepted only when no extension token needs resolving.
                    if (targetFileName.Contains("$CodeFileExtension$"))
                    {
                        throw new NotSupportedException();
                    }
                    break;
            }

            // Runs after the extension token is replaced, so an item name containing
            // $CodeFileExtension$ text is not expanded.
            return targetFileName.Replace("$ItemName$", this.itemName);
        }
    }
}

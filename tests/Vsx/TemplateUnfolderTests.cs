/*
 * Checks that a text template declaring two parameters unfolds into C# text carrying the values
 * from an argument dictionary. Each test instance writes into its own fresh temp folder, which
 * xUnit's call to Dispose removes, with everything in it, after the test. The template is written
 * there first. A file description pointing at it gets that folder as its base. The unfolded result
 * is looked up by that same description object, then saved and read back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Telerik.VSX.TextTemplating;
using Telerik.WizardFramework;
using Xunit;
using FileInfo = Telerik.VSX.TextTemplating.Configuration.FileInfo;

namespace Tests.Vsx
{
    public class TemplateUnfolderTests : IDisposable
    {
        private readonly string folder;

        public TemplateUnfolderTests()
        {
            // The GUID in N format (32 hex digits, no hyphens) keeps concurrent runs from sharing
            // a folder.
            this.folder = Path.Combine(Path.GetTempPath(), "vsx2-unfold-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            Directory.Delete(this.folder, true);
        }

        [Fact]
        public void ItemTemplate_UnfoldsWithTheWizardsArguments()
        {
            File.WriteAllText(Path.Combine(this.folder, "Form.cs.tt"),
                "<#@ template language=\"C#\" #>\n" +
                "<#@ parameter name=\"RootNamespace\" type=\"System.String\" #>\n" +
                "<#@ parameter name=\"ItemName\" type=\"System.String\" #>\n" +
                "namespace <#= RootNamespace #>\n{\n    public partial class <#= ItemName #> : Telerik.WinControls.UI.RadForm\n    {\n    }\n}\n");
            // The target path's placeholders are not checked here, because the output is saved to
            // a path the test builds itself.
            var file = new FileInfo { SourcePath = "Form.cs.tt", TargetPath = "$ItemName$.$CodeFileExtension$" };
            file.SetBaseFolder(this.folder);
            var arguments = new PropertyDataDictionary
            {
                { "RootNamespace", PropertyData.Create("Shop.UI") },
                { "ItemName", PropertyData.Create("OrdersForm") },
            };

            var unfolded = new TemplateUnfolder(new List<FileInfo> { file }, arguments).UnfoldTemplateFiles();
            var target = Path.Combine(this.folder, "OrdersForm.cs");
            unfolded[file].Save(target);

            var text = File.ReadAllText(target);
            Assert.Contains("namespace Shop.UI", text);
            Assert.Contains("public partial class OrdersForm : Telerik.WinControls.UI.RadForm", text);
        }
    }
}

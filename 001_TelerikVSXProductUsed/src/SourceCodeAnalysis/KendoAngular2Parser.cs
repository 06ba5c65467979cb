/*
 * Detects Kendo UI for Angular usage in .ts and .html files in two passes whose results are
 * concatenated. The first pass finds imports from @progress/kendo-angular-* packages through
 * ComponentArgsParserHelper.FindComponents. The second finds <kendo-...> element tags directly.
 * Every entry is tagged KendoUiForAngular and AngularUI and named kendo.ui.<lowercase name>, and
 * the constructor hands the base a KendoAngular2ProjectPrerequisite.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Telerik.CallHome;
using Telerik.CallHome.OpenAPI.Model;
using Telerik.VSX.ProductUsed.ProjectAnalysis;
using Telerik.VSX.ProductUsed.System;
using System.Collections.Generic;

namespace Telerik.VSX.ProductUsed.SourceCodeAnalysis
{
    /// <summary>
    /// Provides functionality for extracting component arguments that are inside a TypeScript project.
    /// </summary>
    public class KendoAngular2Parser : ComponentArgsParserBase
    {
        public KendoAngular2Parser(IProjectContext context) : this(context, new FileSystem())
        {
        }
        private readonly IList<string> validDocumentExtensions = new List<string>()
        {
            ".ts", ".html"
        };

        /// <summary>
        /// These names are treated as prefixes: an import such as DialogService or WindowRef is
        /// reported under the bare prefix, so it collapses to kendo.ui.dialog or kendo.ui.window.
        /// </summary>
        private readonly IList<string> angular2ComponentsWithServiceInstantiation = new List<string>
        {
            "Dialog",
            "Window",
            "Notification",
            "Popup"
        };

        public KendoAngular2Parser(IProjectContext context, IFileSystem fileSystem) : base(new List<IPrerequisite>() { new KendoAngular2ProjectPrerequisite(context, fileSystem) }, context, fileSystem)
        {
        }

        /// <summary>
        /// Gets valid extensions for telerik document format <see cref="ValidExtensions"/> document.
        /// </summary>
        protected override IList<string> ValidDocumentExtensions => this.validDocumentExtensions;

        protected override IList<ComponentUsedArgs> Parse(string content)
        {
            // The widgets group captures the comma-separated names between the braces of an import
            // from a @progress/kendo-angular-<letters> package, and FormatAngular2ComponentsName
            // is handed to the helper as the name formatter.
            IList<ComponentUsedArgs> componentsUsed = ComponentArgsParserHelper.FindComponents(content, @"{(?<widgets>[a-zA-Z,\s]+)}\s+from\s+[""']@progress\/kendo-angular-[a-z]+", ProductCode.KendoUiForAngular, ComponentSuite.AngularUI, FormatAngular2ComponentsName);

            // [a-z]+ stops at the next dash, so <kendo-grid-column> yields grid and
            // <kendo-dropdownlist> yields dropdownlist; a tag with a capital letter right after
            // kendo- is not matched.
            foreach (Match match in Regex.Matches(content, @"\<kendo-(?<widget>[a-z]+)-?"))
            {
                string widgetName = match.Groups["widget"].ToString();

                string formattedWidgetName = FormatKendoWidgetName(widgetName);
                var componentArg = new ComponentUsedArgs(null, null, null, null)
                {
                    ComponentType = formattedWidgetName,
                    ProductName = ProductNames.ProductName(ProductCode.KendoUiForAngular),
                    ProductCode = ProductCode.KendoUiForAngular,
                    ComponentSuite = ComponentSuite.AngularUI
                };
                // Tag entries are added to the import entries with no deduplication, so a
                // component that is both imported and used as a tag appears in both passes.
                componentsUsed.Add(componentArg);
            }

            return componentsUsed;
        }

        private string FormatAngular2ComponentsName(string widgetName)
        {
            var trimmedName = widgetName.Trim();
            // No prefix in the list is a prefix of another, so at most one can match; Max returns
            // that one, or null when none match.
            string instantiatedComponent = angular2ComponentsWithServiceInstantiation.Where((c) => trimmedName.StartsWith(c, StringComparison.InvariantCultureIgnoreCase)).Max();
            // Example: " GridModule" trims to GridModule, matches no prefix and becomes
            // kendo.ui.gridmodule, while "DialogModule" becomes kendo.ui.dialog.
            if (string.IsNullOrEmpty(instantiatedComponent))
            {
                return FormatKendoWidgetName(trimmedName);
            }

            return FormatKendoWidgetName(instantiatedComponent);
        }

        private string FormatKendoWidgetName(string widgetName)
        {
            // Trimming and lower-casing give both passes the same naming form; for example, "Grid
            // " becomes kendo.ui.grid.
            return $"kendo.ui.{widgetName.Trim().ToLowerInvariant()}";
        }
    }
}

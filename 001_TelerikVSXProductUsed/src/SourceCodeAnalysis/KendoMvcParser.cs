using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Telerik.CallHome;
using Telerik.CallHome.OpenAPI.Model;
using Telerik.VSX.ProductUsed.ProjectAnalysis;
using Telerik.VSX.ProductUsed.System;

namespace Telerik.VSX.ProductUsed.SourceCodeAnalysis
{
    /// <summary>
    /// Provides functionality for extracting component arguments that are inside an ASP.NET MVC project (cshtml, vbhtml, aspx, ascx).
    /// </summary>
    public class KendoMvcParser : ComponentArgsParserBase
    {
        private readonly IList<string> validDocumentExtensions = new List<string>()
        {
            ".cshtml", ".vbhtml", ".aspx", ".ascx"
        };

        public KendoMvcParser(IProjectContext context) : base(new List<IPrerequisite>() { new KendoMvcProjectPrerequisite(context, new FileSystem(), new PackageReferenceXmlSearcher()) }, context, new FileSystem())
        {
        }

        /// <summary>
        /// Gets valid extensions for telerik document format <see cref="ValidExtensions"/> document.
        /// </summary>
        protected override IList<string> ValidDocumentExtensions => this.validDocumentExtensions;

        /// <summary>
        /// Looking for Html.Kendo().[widgetName](). A trailing "For" of the strongly typed helpers is dropped
        /// and DeferredScripts is skipped.
        /// </summary>
        /// <param name="content">Input document content.</param>
        protected override IList<ComponentUsedArgs> Parse(string content)
        {
            List<ComponentUsedArgs> componentsUsed = new List<ComponentUsedArgs>();

            // The unescaped dot after "Kendo()" matches any character, not just a literal dot. The
            // widget is the longest run of letters after it, so generic or chained parts stop the
            // capture.
            var regexResult = Regex.Matches(content, @"Html\.Kendo\(\).(?<widget>[A-Za-z]+)");

            foreach (Match match in regexResult)
            {
                string widgetName = match.Groups["widget"].ToString();
                widgetName = widgetName.Trim('\"', ' ');

                // This strips a trailing "for" from any name, so "DropDownListFor" becomes
                // "DropDownList". A widget whose own name ends in those letters loses them too.
                if (widgetName.EndsWith("for", StringComparison.InvariantCultureIgnoreCase))
                {
                    widgetName = widgetName.Substring(0, widgetName.Length - "for".Length);
                }

                // Only DeferredScripts is skipped, and the check runs after "For" stripping. Any
                // other helper method is recorded as a widget.
                if (widgetName.ToLowerInvariant() == "deferredscripts")
                {
                    continue;
                }

                string formattedWidgetName = $"kendo.ui.{widgetName.Trim().ToLowerInvariant()}";
                var componentArg = new ComponentUsedArgs(null, null, null, null)
                {
                    ComponentType = formattedWidgetName,
                    ProductName = ProductNames.ProductName(ProductCode.KendoUiForMvc),
                    ProductCode = ProductCode.KendoUiForMvc,
                    ComponentSuite = ComponentSuite.UiForMVC
                };
                componentsUsed.Add(componentArg);
            }

            return componentsUsed;
        }
    }
}

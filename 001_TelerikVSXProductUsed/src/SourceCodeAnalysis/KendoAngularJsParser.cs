using System.Collections.Generic;
using System.Text.RegularExpressions;
using Telerik.CallHome;
using Telerik.CallHome.OpenAPI.Model;
using Telerik.VSX.ProductUsed.ProjectAnalysis;
using Telerik.VSX.ProductUsed.System;

namespace Telerik.VSX.ProductUsed.SourceCodeAnalysis
{
    /// <summary>
    /// Provides functionality for extracting component arguments that are inside 
    /// AngularJS markup of ASP.NET views (cshtml, vbhtml, aspx, ascx).
    /// </summary>
    public class KendoAngularJsParser : ComponentArgsParserBase
    {
        public KendoAngularJsParser(IProjectContext context) : this(context, new FileSystem(), new PackageReferenceXmlSearcher())
        {
        }

        private readonly IList<string> validDocumentExtensions = new List<string>()
        {
            ".cshtml", ".vbhtml", ".aspx", ".ascx"
        };

        public KendoAngularJsParser(IProjectContext context, IFileSystem fileSystem, IPackageReferenceXmlSearcher packageReferenceSearcher) : base(new List<IPrerequisite> { new KendoMvcProjectPrerequisite(context, fileSystem, packageReferenceSearcher) }, context, fileSystem)
        {
        }

        /// <summary>
        /// Gets valid extensions for telerik document format <see cref="ValidExtensions"/> document.
        /// </summary>
        protected override IList<string> ValidDocumentExtensions => this.validDocumentExtensions;

        /// <summary>
        /// Looking for following HTML/CSHTML markup kendo-grid, kendo-modaldialog. Quotes, spaces and dashes are
        /// removed from the matched widget name.
        /// </summary>
        /// <param name="content">Input document content.</param>
        protected override IList<ComponentUsedArgs> Parse(string content)
        {
            List<ComponentUsedArgs> componentsUsed = new List<ComponentUsedArgs>();
            // The lazy scan stops at '>' or '/', so it finds "kendo-" only in the first tag name
            // or attribute before either. The widget keeps inner dashes, as in
            // "kendo-modal-dialog" giving "modal-dialog".
            var regexResult = Regex.Matches(content, @"\<(?>[^\>\/]|\n)*?kendo-(?<widget>[a-z-]+)");

            foreach (Match match in regexResult)
            {
                string widgetName = match.Groups["widget"].ToString();
                // Only dashes can occur in a [a-z-] capture, so the quote and space removals never
                // change it. Example: "date-picker" becomes kendo.ui.datepicker.
                var removalPattern = new string[3] { "\"", " ", "-" };

                foreach (var pattern in removalPattern)
                {
                    widgetName = widgetName.Replace(pattern, string.Empty);
                }

                // The widget is already lowercase, because the capture class excludes uppercase
                // letters.
                string formattedWidgetName = $"kendo.ui.{widgetName.Trim().ToLowerInvariant()}";
                var componentArg = new ComponentUsedArgs(null, null, null, null)
                {
                    ComponentType = formattedWidgetName,
                    ProductName = ProductNames.ProductName(ProductCode.KendoMvcCoreUI),
                    ProductCode = ProductCode.KendoMvcCoreUI,
                    ComponentSuite = ComponentSuite.CoreUIforMVC
                };
                componentsUsed.Add(componentArg);
            }

            return componentsUsed;
        }
    }
}

/*
 * Finds jQuery-style widget initializations such as $("#grid").kendoGrid() and reports each one as
 * kendo.ui.<lowercase name> under KendoMvcCoreUI with the WebUI suite; the base receives an empty
 * prerequisite list.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Telerik.CallHome;
using Telerik.CallHome.OpenAPI.Model;
using Telerik.VSX.ProductUsed.ProjectAnalysis;
using Telerik.VSX.ProductUsed.System;

namespace Telerik.VSX.ProductUsed.SourceCodeAnalysis
{
    /// <summary>
    /// Provides functionality for extracting component arguments that are inside a JavaScript project.
    /// </summary>
    public class KendoWebParser : ComponentArgsParserBase
    {
        public KendoWebParser(IProjectContext context) : base(new List<IPrerequisite>(), context, new FileSystem())
        {
        }

        protected override IList<ComponentUsedArgs> Parse(string content)
        {
            List<ComponentUsedArgs> componentsUsed = new List<ComponentUsedArgs>();
            // The leading bracket is a character class, so exactly one of $, |, j, Q, u, e, r or y
            // must come right before the parenthesized selector; $(...) and jQuery(...) (through
            // its final y) both satisfy it. The selector cannot contain ')', and whitespace is
            // allowed around the dot. Example: $(".x") .kendoDropDownList captures DropDownList,
            // which becomes kendo.ui.dropdownlist.
            MatchCollection regexResults = Regex.Matches(content, @"[\$|jQuery]\([^)]+\)\s*\.\s*kendo(?<widget>[A-Za-z]+)");
            if (regexResults.Count > 0)
            {
                foreach (Match match in regexResults)
                {
                    string widgetName = match.Groups["widget"].ToString();
                    widgetName = widgetName.Trim('\"', ' ');

                    string formattedWidgetName = $"kendo.ui.{widgetName.Trim().ToLowerInvariant()}";
                    var componentArg = new ComponentUsedArgs(null, null, null, null)
                    {
                        ComponentType = formattedWidgetName,
                        ProductName = ProductNames.ProductName(ProductCode.KendoMvcCoreUI),
                        ProductCode = ProductCode.KendoMvcCoreUI,
                        ComponentSuite = ComponentSuite.WebUI
                    };
                    componentsUsed.Add(componentArg);
                }
            }

            return componentsUsed;
        }
    }
}

/*
 * Finds widgets declared through data-role attributes in markup and reports each one as
 * kendo.ui.<lowercase role> under KendoMvcCoreUI with the MVVM suite; the base receives an empty
 * prerequisite list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Telerik.CallHome;
using Telerik.CallHome.OpenAPI.Model;
using Telerik.VSX.ProductUsed.ProjectAnalysis;
using Telerik.VSX.ProductUsed.System;

namespace Telerik.VSX.ProductUsed.SourceCodeAnalysis
{
    /// <summary>
    /// Provides functionality for extracting component arguments that are declared
    /// through MVVM data-role attributes.
    /// </summary>
    public class KendoMvvmParser : ComponentArgsParserBase
    {
        public KendoMvvmParser(IProjectContext context) : base(new List<IPrerequisite>(), context, new FileSystem())
        {
        }

        protected override IList<ComponentUsedArgs> Parse(string content)
        {
            List<ComponentUsedArgs> componentsUsed = new List<ComponentUsedArgs>();

            // The lazy run of non-'>' characters keeps the match inside one tag, and the value may
            // be in double or single quotes. A match ends at the attribute value and the next
            // match must begin at '<', so only the first data-role in each tag is reported.
            MatchCollection regexResults = Regex.Matches(content, "\\<[^\\>]+?data-role\\s*=\\s*(?<widget>(\"[^\"]*\")|('[^']*'))");
            if (regexResults.Count > 0)
            {
                foreach (Match match in regexResults)
                {
                    string widgetName = match.Groups["widget"].ToString();
                    // Removes the quotes captured with the value, along with any spaces at either
                    // end.
                    widgetName = widgetName.Trim('\"', ' ', '\'');

                    // A dotted role keeps only its last segment: 'mobile.Grid' becomes Grid and
                    // then kendo.ui.grid. An empty value ("") yields kendo.ui. with nothing after
                    // it.
                    if (widgetName.Contains('.'))
                    {
                        widgetName = widgetName.Substring(widgetName.LastIndexOf('.') + 1);
                    }

                    string formattedWidgetName = $"kendo.ui.{widgetName.Trim().ToLowerInvariant()}";
                    var componentArg = new ComponentUsedArgs(null, null, null, null)
                    {
                        ComponentType = formattedWidgetName,
                        ProductName = ProductNames.ProductName(ProductCode.KendoMvcCoreUI),
                        ProductCode = ProductCode.KendoMvcCoreUI,
                        ComponentSuite = ComponentSuite.MVVM
                    };
                    componentsUsed.Add(componentArg);
                }
            }

            return componentsUsed;
        }
    }
}

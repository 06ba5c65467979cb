/*
 * Shared matching routine for parsers whose patterns expose a widgets group. Each match may list
 * several names, and each name becomes its own ComponentUsedArgs tagged with the given product and
 * suite after passing through nameFormatter.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Telerik.CallHome;
using Telerik.CallHome.OpenAPI.Model;

namespace Telerik.VSX.ProductUsed.SourceCodeAnalysis
{
    class ComponentArgsParserHelper
    {
        public static IList<ComponentUsedArgs> FindComponents(string documentContent, string regex, ProductCode productCode, ComponentSuite componentSuite, Func<string, string> nameFormatter)
        {
            IList<ComponentUsedArgs> args = new List<ComponentUsedArgs>();

            var matches = Regex.Matches(documentContent, regex);

            foreach (Match match in matches)
            {
                // Splitting on spaces, commas and line breaks with empty entries removed turns '
                // GridModule, ExcelModule ' into two names. A match whose group is empty adds
                // nothing.
                var widgets = match.Groups["widgets"].ToString().Split(new string[] { " ", ",", "\r\n", "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);

                foreach (var widget in widgets)
                {
                    var widgetName = nameFormatter(widget);

                    ComponentUsedArgs component = new ComponentUsedArgs(
                        ProductNames.ProductName(productCode),
                        productCode,
                        componentSuite,
                        widgetName
                    );

                    args.Add(component);
                }
            }

            return args;
        }

        /// <summary>
        /// Grid becomes kendo.ui.grid.
        /// </summary>
        public static string FormatKendoWidgetName(string widget)
        {
            return string.Format(Constants.KendoWidgetFormatString, widget.Trim().ToLowerInvariant());
        }
    }
}

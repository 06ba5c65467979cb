/*
 * Finds Telerik Xamarin.Forms controls in .xaml files by running regular expressions over the raw
 * text instead of parsing XML. It first collects the prefixes whose xmlns declares a
 * Telerik.XamarinForms clr-namespace, then matches opening tags that use those prefixes and
 * records each tag name. A document with no such prefix, or with any prefix that declares
 * Telerik.Maui.Controls, yields no records.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Telerik.CallHome;
using Telerik.CallHome.OpenAPI.Model;
using Telerik.VSX.ProductUsed.System;

namespace Telerik.VSX.ProductUsed.SourceCodeAnalysis
{
    public class XamarinParser : ComponentArgsParserBase
    {
        public XamarinParser(IProjectContext context) : this(context, new FileSystem())
        {
        }

        protected readonly IList<string> validDocumentExtensions = new List<string>() { ".xaml" };

        public XamarinParser(IProjectContext context, IFileSystem fileSystem) 
            : base(new List<ProjectAnalysis.IPrerequisite>(), context, fileSystem)
        {
        }

        protected override IList<string> ValidDocumentExtensions => this.validDocumentExtensions;

        protected override IList<ComponentUsedArgs> Parse(string content)
        {
            List<ComponentUsedArgs> resultArgs = new List<ComponentUsedArgs>();

            IList<string> xamarinNamespaces = this.GetNamespaces(content, @"xmlns:(?<namespaceName>[a-zA-Z0-9]+)\=""clr-namespace:Telerik\.XamarinForms");
            IList<string> mauiNamespaces = this.GetNamespaces(content, @"xmlns:(?<namespaceName>[a-zA-Z0-9]+)\=""clr-namespace:Telerik\.Maui.Controls");

            if (xamarinNamespaces.Count == 0 || mauiNamespaces.Count > 0) // There shouldn't be a situation where there are both Xamarin and MAUI controls used in the same document
            {
                return resultArgs;
            }

            // Prefixes come from [a-zA-Z0-9]+ captures, so they need no escaping. For prefixes t
            // and tk the pattern matches "<t:RadListView " and captures RadListView. The name must
            // be followed by a space, '>' or '/', so property elements such as
            // "<t:RadListView.ItemTemplate>" do not match.
            string suiteRegex = $"\\<({string.Join("|", xamarinNamespaces)}):(?<widget>[a-zA-Z]+)[ |>|\\/>]";

            // Each matching tag produces its own record, so a control used three times yields
            // three records.
            foreach (Match match in Regex.Matches(content, suiteRegex))
            {
                string widgetName = match.Groups["widget"].ToString();
                
                ComponentUsedArgs args = new ComponentUsedArgs()
                {
                    ComponentType = widgetName,
                    ProductName = ProductNames.ProductName(ProductCode.XamarinFormsControls),
                    ProductCode = ProductCode.XamarinFormsControls
                };

                resultArgs.Add(args);
            }

            return resultArgs;
        }

        /// <summary>
        /// Returns the namespaceName capture of every match in document order, duplicates included.
        /// </summary>
        private IList<string> GetNamespaces(string content, string namespaceRegex)
        {
            List<string> result = new List<string>();

            foreach (Match match in Regex.Matches(content, namespaceRegex))
            {
                string widgetName = match.Groups["namespaceName"].ToString();
                result.Add(widgetName);
            }

            return result;
        }
    }
}

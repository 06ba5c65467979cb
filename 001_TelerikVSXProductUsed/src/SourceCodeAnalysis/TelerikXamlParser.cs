/*
 * Reports Telerik controls used in .xaml files. The document is parsed as XML, the element names
 * from each configured namespace are collected, and each name that survives filtering becomes a
 * component record tagged with the configured product. An empty prerequisite list is passed to the
 * base class, so only the extension limits which files are parsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Telerik.CallHome;
using Telerik.CallHome.OpenAPI.Model;
using Telerik.VSX.ProductUsed.ProjectAnalysis;
using Telerik.VSX.ProductUsed.System;

namespace Telerik.VSX.ProductUsed.SourceCodeAnalysis
{
    public class TelerikXamlParser : ComponentArgsParserBase
    {
        private readonly IXmlElementsParser xmlElementsParser;
        private readonly ProductCode productCode;
        private readonly IList<string> controlsNamespaces;
        private readonly IList<string> validDocumentExtensions = new List<string>() { ".xaml" };

        public TelerikXamlParser(IProjectContext context, IXmlElementsParser xmlElementsParser, IFileSystem fileSystem, ProductCode productCode, IList<string> controlsNamespaces) 
            : base(new List<IPrerequisite>(), context, fileSystem)
        {
            this.xmlElementsParser = xmlElementsParser;
            this.productCode = productCode;
            this.controlsNamespaces = controlsNamespaces;
        }

        protected override IList<string> ValidDocumentExtensions => this.validDocumentExtensions;

        protected override IList<ComponentUsedArgs> Parse(string content)
        {
            List<ComponentUsedArgs> resultArgs = new List<ComponentUsedArgs>();

            foreach (string component in this.GetTelerikComponents(content))
            {
                ComponentUsedArgs args = new ComponentUsedArgs()
                {
                    ComponentType = component,
                    ProductCode = this.productCode,
                    ProductName = ProductNames.ProductName(this.productCode),
                };

                resultArgs.Add(args);
            }

            return resultArgs;
        }

        private IEnumerable<string> GetTelerikComponents(string xamlDocument)
        {
            // XDocument.Parse throws on malformed XAML, and nothing here catches the exception.
            XDocument document = XDocument.Parse(xamlDocument);

            List<string> foundControls = new List<string>();

            foreach(var controlNamespace in this.controlsNamespaces)
            {
                // A name is added once per namespace whose text it matches, and every occurrence
                // in the document is kept, so the results can contain duplicates.
                foundControls.AddRange(this.xmlElementsParser.GetElementsByNamespace(document, controlNamespace));
            }

            // Keeps only names that start with "Rad" and contain no dot. For example, RadGrid
            // stays, while RadGrid.Columns and Grid are dropped.
            foundControls.RemoveAll(c => !c.StartsWith("Rad") || c.Contains("."));

            return foundControls;
        }
    }
}

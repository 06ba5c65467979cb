/*
 * Detects document-processing types in .cs and .vb sources by plain text search. Parse puts the
 * project's _Imports.razor text in front of the document, then sends one namespace/type pair at a
 * time to the private Parse overload. That overload reports each occurrence of the type name, but
 * only when the namespace text also appears somewhere in the combined text. Each hit becomes a
 * ComponentUsedArgs tagged with ProductCode.Dpl, with no component suite and with the matched type
 * name as its component type.
 */
using Telerik.VSX.ProductUsed.ProjectAnalysis;
using Telerik.VSX.ProductUsed.System;
using Telerik.CallHome;
using Telerik.CallHome.OpenAPI.Model;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Telerik.VSX.ProductUsed.SourceCodeAnalysis
{
    /// <summary>
    /// Provides functionality for extracting component arguments that are inside a DPL project.
    /// </summary>
    public class DplParser : ComponentArgsParserBase
    {
        /// <summary>
        /// Passes an empty prerequisite list and a new FileSystem; this class has no constructor
        /// that accepts a different file system.
        /// </summary>
        public DplParser(IProjectContext context) : base(new List<IPrerequisite>(), context, new FileSystem())
        {
        }

        /// <summary>
        /// Gets valid extensions for telerik document format <see cref="ValidExtensions"/> document.
        /// </summary>
        protected override IList<string> ValidDocumentExtensions => this.validDocumentExtensions;

        readonly IList<string> validDocumentExtensions = new List<string>()
        {
            ".cs", ".vb"
        };

        /// <summary>
        /// Reads _Imports.razor once per document, then runs twenty namespace/type pairs over the
        /// combined text, appending results in pair order with no deduplication. For example, a
        /// file that names both the Fixed and the Flow Pdf namespaces and mentions
        /// PdfFormatProvider once yields two identical entries, one from each Pdf pair.
        /// </summary>
        protected override IList<ComponentUsedArgs> Parse(string content)
        {
            List<ComponentUsedArgs> componentsUsed = new List<ComponentUsedArgs>();

            // Prepending the imports text means a namespace named in _Imports.razor satisfies the
            // namespace check for every document, and type names written there are counted too;
            // the two texts are joined with no separator.
            var importsFileContent = GetImportsFileContent() + content;

            componentsUsed.AddRange(Parse(importsFileContent, "Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx", "XlsxFormatProvider"));
            componentsUsed.AddRange(Parse(importsFileContent, "Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsm", "XlsmFormatProvider"));
            componentsUsed.AddRange(Parse(importsFileContent, "Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf", "PdfFormatProvider"));
            componentsUsed.AddRange(Parse(importsFileContent, "Telerik.Windows.Documents.Spreadsheet.FormatProviders.Xls", "XlsFormatProvider"));
            componentsUsed.AddRange(Parse(importsFileContent, "Telerik.Windows.Documents.Spreadsheet.FormatProviders.TextBased.Csv", "CsvFormatProvider"));
            componentsUsed.AddRange(Parse(importsFileContent, "Telerik.Windows.Documents.Spreadsheet.FormatProviders.TextBased.Txt", "TxtFormatProvider"));
            componentsUsed.AddRange(Parse(importsFileContent, "Telerik.Windows.Documents.Fixed.FormatProviders.Pdf", "PdfFormatProvider"));
            // This namespace text is a prefix of the longer spreadsheet namespaces above, so any
            // of those being present also satisfies this check.
            componentsUsed.AddRange(Parse(importsFileContent, "Telerik.Windows.Documents.Spreadsheet.FormatProviders", "DataTableFormatProvider"));
            componentsUsed.AddRange(Parse(importsFileContent, "Telerik.Windows.Documents.Fixed.FormatProviders.Text", "TextFormatProvider"));
            componentsUsed.AddRange(Parse(importsFileContent, "Telerik.Documents.Fixed.FormatProviders.Image.Skia", "SkiaImageFormatProvider"));
            componentsUsed.AddRange(Parse(importsFileContent, "Telerik.Windows.Documents.Flow.FormatProviders.Docx", "DocxFormatProvider"));
            componentsUsed.AddRange(Parse(importsFileContent, "Telerik.Windows.Documents.Flow.FormatProviders.Doc", "DocFormatProvider"));
            componentsUsed.AddRange(Parse(importsFileContent, "Telerik.Windows.Documents.Flow.FormatProviders.Rtf", "RtfFormatProvider"));
            componentsUsed.AddRange(Parse(importsFileContent, "Telerik.Windows.Documents.Flow.FormatProviders.Html", "HtmlFormatProvider"));
            componentsUsed.AddRange(Parse(importsFileContent, "Telerik.Windows.Documents.Flow.FormatProviders.Txt", "TxtFormatProvider"));
            componentsUsed.AddRange(Parse(importsFileContent, "Telerik.Windows.Documents.Flow.FormatProviders.Pdf", "PdfFormatProvider"));
            componentsUsed.AddRange(Parse(importsFileContent, "Telerik.Windows.Zip", "ZipArchive"));
            componentsUsed.AddRange(Parse(importsFileContent, "Telerik.Zip", "ZipArchive"));
            // The same namespace gates both streaming types, so it is checked once for the
            // exporter and once for the importer.
            componentsUsed.AddRange(Parse(importsFileContent, "Telerik.Documents.SpreadsheetStreaming","SpreadExporter"));
            componentsUsed.AddRange(Parse(importsFileContent, "Telerik.Documents.SpreadsheetStreaming", "SpreadImporter"));
            return componentsUsed;
        }

        /// <summary>
        /// Returns the text of _Imports.razor at the project root, or an empty string when that
        /// file does not exist, so projects without it are matched on the document alone.
        /// </summary>
        private string GetImportsFileContent()
        {
            string importsFile = FileSystem.PathCombine(ProjectContext.ProjectRoot.FullName, "_Imports.razor");
            if (!FileSystem.FileExists(importsFile))
                return string.Empty;

            return FileSystem.ReadAllText(importsFile);
        }

        /// <summary>
        /// Both strings are used as unanchored, case-sensitive regular expressions, so each '.' in
        /// the namespace matches any character and the type name also matches inside longer
        /// identifiers.
        /// </summary>
        private IList<ComponentUsedArgs> Parse(string content, string namespaceRegex, string componentRegex)
        {
            List<ComponentUsedArgs> componentsUsed = new List<ComponentUsedArgs>();

            // The namespace only gates the search: its position does not matter, and one
            // occurrence anywhere in the combined text is enough.
            if (Regex.Matches(content, namespaceRegex).Count > 0)
            {
                // Every occurrence counts, including those in comments or string literals; for
                // example, three mentions of XlsxFormatProvider give three entries.
                MatchCollection widgetMatches = Regex.Matches(content, componentRegex);
                foreach (Match widgetMatch in widgetMatches)
                {
                    // The component type is the matched text itself, which is the literal type
                    // name passed in.
                    var componentArg = new ComponentUsedArgs(
                        productName: ProductNames.ProductName(ProductCode.Dpl),
                        productCode: ProductCode.Dpl,
                        componentSuite: null,
                        componentType: widgetMatch.Value);

                    componentsUsed.Add(componentArg);
                }
            }
            return componentsUsed;
        }
    }
}

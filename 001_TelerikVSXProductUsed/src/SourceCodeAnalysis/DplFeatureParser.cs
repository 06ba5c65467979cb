/*
 * Scans a source document for usage of Document Processing Library features and turns each hit
 * into a FeatureUsedArgs entry for the Telerik.CallHome reporting model. Parse first prepends the
 * project's _Imports.razor text, then runs a fixed sequence of feature checks over the combined
 * text, each appending to one shared list. Every check is two-stage: a namespace pattern must
 * occur somewhere in the text before the feature pattern is searched at all. The helpers differ
 * only in what they emit: one entry per match carrying the matched text, one entry per match with
 * no argument, or a single entry carrying the match count. The nested FeatureFactory builds the
 * concrete usage objects, all tagged with the DocumentProcessingLibrary product code.
 */
using System.Text.RegularExpressions;
using Telerik.CallHome;
using Telerik.CallHome.OpenAPI.Model;
using Telerik.VSX.ProductUsed.ProjectAnalysis;
using Telerik.VSX.ProductUsed.System;

namespace Telerik.VSX.ProductUsed.SourceCodeAnalysis
{
    using global::System;
    using global::System.Collections.Generic;

    /// <summary>
    /// Parses DPL-specific features from razor and code-behind files.
    /// </summary>
    public class DplFeatureParser : FeatureUsedArgsParserBase
    {
        /// <inheritdoc />
        protected override IList<string> ValidDocumentExtensions { get; } = new List<string> { ".razor", ".cshtml", ".cs", ".vb", ".vbhtml" };
        /// <summary>
        /// Initializes a new instance of the <see cref="DplFeatureParser"/> class.
        /// </summary>
        /// <param name="projectPrerequisites">The project prerequisites.</param>
        /// <param name="context">The project context.</param>
        /// <param name="fileSystem">The file system abstraction.</param>
        public DplFeatureParser(IEnumerable<IPrerequisite> projectPrerequisites,
            IProjectContext context,
            IFileSystem fileSystem)
            : base(projectPrerequisites, context, fileSystem)
        {
        }

        /// <summary>
        /// Builds the result by passing one list through every Parse* check in turn, so entries
        /// appear grouped by check in this call order. Each check appends and never removes.
        /// Content with no matching namespace yields an empty list, not null.
        /// </summary>
        protected override IList<FeatureUsedArgs> Parse(string content)
        {
            var features = new List<FeatureUsedArgs>();

            // Combine the content with the content of the _Imports.razor file if it exists
            var fullContent = GetImportsFileContent() + content;
            // T is given explicitly here, and the factory's parameter shape (string,
            // string+string, int or none) must match the helper the check uses.
            ParsePdfAccessibilityFeature<PdfAccessibilityFeatureUsage>(features, fullContent, FeatureFactory.PdfAccessibility);
            ParsePdfProcessingExternalSignatureFeature<PdfExternalSignatureFeatureUsage>(features, fullContent, FeatureFactory.PdfExternalSignature);
            ParsePdfProcessingTimestampFeature<PdfTimeStampFeatureUsage>(features, fullContent, FeatureFactory.PdfTimeStamp);
            ParseDocumentInsightsFeature<DocumentInsightsFeatureUsage>(features, fullContent, FeatureFactory.DocumentInsights);
            ParsePdfProcessingMultipleDigitalSignaturesFeature<MultipleDigitalSignaturesFeatureUsage>(features, fullContent, FeatureFactory.MultipleDigitalSignatures);
            ParseAgentToolsFeature<AgentToolsFeatureUsage>(features, fullContent, FeatureFactory.AgentTools);
            ParseFileFormatDetectionFeature<FileFormatDetectionFeatureUsage>(features, fullContent, FeatureFactory.FileFormatDetection);
            ParseSpreadFixedTextMeasurerFeature<SpreadFixedTextMeasurerFeatureUsage>(features, fullContent, FeatureFactory.SpreadFixedTextMeasurer);
            ParseSkiaTextMeasurerFeature<SkiaTextMeasurerFeatureUsage>(features, fullContent, FeatureFactory.SkiaTextMeasurer);

            return features;
        }

        /// <summary>
        /// Reads _Imports.razor from the project root on every Parse call and returns its text, so
        /// usings declared there also count for each individual file.
        /// </summary>
        private string GetImportsFileContent()
        {
            var importFilePath = FileSystem.PathCombine(ProjectContext.ProjectRoot.FullName, "_Imports.razor");
            if (FileSystem.FileExists(importFilePath) == false)
            {
                // A missing imports file contributes nothing, and the document is then scanned on
                // its own.
                return string.Empty;
            }

            var importFileContent = FileSystem.ReadAllText(importFilePath);
            return importFileContent;
        }

        /// <summary>
        /// Adds one entry per occurrence, passing the matched text to the factory. For example,
        /// text containing the namespace and "PdfComplianceLevel.PdfA2A" twice yields two entries,
        /// each built from "PdfComplianceLevel.PdfA2A". Duplicates are kept.
        /// </summary>
        private static void ParseFeature<T>(List<FeatureUsedArgs> features, string content, Func<string, T> factory, string namespaceRegex, string featureRegex)
            where T : FeatureUsedArgs
        {
            // Both patterns are regular expressions, so the dots in them match any character, not
            // only a literal dot. Each match gets a 200 ms timeout; if it is exceeded, the
            // RegexMatchTimeoutException propagates out of Parse because nothing here catches it.
            if (Regex.Matches(content, namespaceRegex, RegexOptions.None, TimeSpan.FromMilliseconds(200)).Count > 0)
            {
                foreach (Match match in Regex.Matches(content, featureRegex, RegexOptions.None, TimeSpan.FromMilliseconds(200)))
                {
                    features.Add(factory(match.Value));
                }
            }
        }

        /// <summary>
        /// Same as ParseFeature, but every entry also carries the fixed library label chosen by the
        /// caller.
        /// </summary>
        private static void ParseFeatureWithLibrary<T>(List<FeatureUsedArgs> features, string content, Func<string, string, T> factory, string namespaceRegex, string featureRegex, string library)
            where T : FeatureUsedArgs
        {
            if (Regex.Matches(content, namespaceRegex, RegexOptions.None, TimeSpan.FromMilliseconds(200)).Count > 0)
            {
                foreach (Match match in Regex.Matches(content, featureRegex, RegexOptions.None, TimeSpan.FromMilliseconds(200)))
                {
                    features.Add(factory(match.Value, library));
                }
            }
        }

        /// <summary>
        /// Emits at most one entry carrying the total occurrence count. For example, three matches
        /// give factory(3), and zero matches add nothing, so a count of 0 is never reported.
        /// </summary>
        private static void ParseFeatureWithCount<T>(List<FeatureUsedArgs> features, string content, Func<int, T> factory, string namespaceRegex, string featureRegex)
            where T : FeatureUsedArgs
        {
            if (Regex.Matches(content, namespaceRegex, RegexOptions.None, TimeSpan.FromMilliseconds(200)).Count > 0)
            {
                var matches = Regex.Matches(content, featureRegex, RegexOptions.None, TimeSpan.FromMilliseconds(200));
                if (matches.Count > 0)
                {
                    features.Add(factory(matches.Count));
                }
            }
        }

        /// <summary>
        /// Adds one argument-less entry per occurrence, so the list records only how many times the
        /// feature appears, not which text matched.
        /// </summary>
        private static void ParseFeatureNoArg<T>(List<FeatureUsedArgs> features, string content, Func<T> factory, string namespaceRegex, string featureRegex)
            where T : FeatureUsedArgs
        {
            if (Regex.Matches(content, namespaceRegex, RegexOptions.None, TimeSpan.FromMilliseconds(200)).Count > 0)
            {
                foreach (Match match in Regex.Matches(content, featureRegex, RegexOptions.None, TimeSpan.FromMilliseconds(200)))
                {
                    features.Add(factory());
                }
            }
        }

        /// <summary>
        /// Returns the occurrence count for callers that combine several namespaces into one total.
        /// It returns 0 when the namespace is absent, even if the feature name itself appears.
        /// </summary>
        private static int CountFeatureMatches(string content, string namespaceRegex, string featureRegex)
        {
            if (Regex.Matches(content, namespaceRegex, RegexOptions.None, TimeSpan.FromMilliseconds(200)).Count > 0)
            {
                return Regex.Matches(content, featureRegex, RegexOptions.None, TimeSpan.FromMilliseconds(200)).Count;
            }
            return 0;
        }

        /// <summary>
        /// Runs four independent checks, one per compliance level, all gated by the same export
        /// namespace. A file using PdfA1A and PdfUA1 once each therefore yields two entries with
        /// different matched values.
        /// </summary>
        private static void ParsePdfAccessibilityFeature<T>(List<FeatureUsedArgs> features, string contentToParse, Func<string, T> factory)
            where T : FeatureUsedArgs
        {
            ParseFeature(
                features,
                contentToParse,
                factory,
                @"Telerik.Windows.Documents.Fixed.FormatProviders.Pdf.Export",
                "PdfComplianceLevel.PdfA1A");

            ParseFeature(
                features,
                contentToParse,
                factory,
                @"Telerik.Windows.Documents.Fixed.FormatProviders.Pdf.Export",
                "PdfComplianceLevel.PdfA2A");

            ParseFeature(
                features,
                contentToParse,
                factory,
                @"Telerik.Windows.Documents.Fixed.FormatProviders.Pdf.Export",
                "PdfComplianceLevel.PdfA3A");

            ParseFeature(
                features,
                contentToParse,
                factory,
                @"Telerik.Windows.Documents.Fixed.FormatProviders.Pdf.Export",
                "PdfComplianceLevel.PdfUA1");
        }

        /// <summary>
        /// Picks the library label from which document model namespaces occur in the text. Each
        /// processor name is then recorded per applicable label, so the label reflects model usage
        /// rather than the processor itself.
        /// </summary>
        private static void ParseDocumentInsightsFeature<T>(List<FeatureUsedArgs> features, string contentToParse, Func<string, string, T> factory)
            where T : FeatureUsedArgs
        {
            // IsMatch is a substring-style search, so longer namespaces such as
            // Telerik.Windows.Documents.Fixed.Model.DigitalSignatures also set this flag.
            var containsFixedModel = Regex.IsMatch(contentToParse, @"Telerik.Windows.Documents.Fixed.Model", RegexOptions.None, TimeSpan.FromMilliseconds(200));
            var containsFlowModel = Regex.IsMatch(contentToParse, @"Telerik.Windows.Documents.Flow.Model", RegexOptions.None, TimeSpan.FromMilliseconds(200));

            // When both model namespaces are present, both blocks run. One SummarizationProcessor
            // occurrence then yields two entries: one labelled PdfProcessing and one labelled
            // WordsProcessing.
            if (containsFixedModel)
            {
                ParseFeatureWithLibrary(
                   features,
                   contentToParse,
                   factory,
                   @"Telerik.Windows.Documents.AIConnector",
                   "PartialContextQuestionProcessor",
                   "PdfProcessing");

                ParseFeatureWithLibrary(
                    features,
                    contentToParse,
                    factory,
                    @"Telerik.Windows.Documents.AIConnector",
                    "CompleteContextQuestionProcessor",
                    "PdfProcessing");

                ParseFeatureWithLibrary(
                    features,
                    contentToParse,
                    factory,
                    @"Telerik.Windows.Documents.AIConnector",
                    "SummarizationProcessor",
                    "PdfProcessing");

                // Gated by the model namespace that containsFixedModel already confirmed, so only
                // the method name must match. The leading "." in the pattern needs one character
                // before ToSimpleTextDocument.
                ParseFeatureWithLibrary(
                    features,
                    contentToParse,
                    factory,
                    @"Telerik.Windows.Documents.Fixed.Model",
                    ".ToSimpleTextDocument",
                    "PdfProcessing");
            }

            if (containsFlowModel)
            {
                ParseFeatureWithLibrary(
                    features,
                    contentToParse,
                    factory,
                    @"Telerik.Windows.Documents.AIConnector",
                    "PartialContextQuestionProcessor",
                    "WordsProcessing");

                ParseFeatureWithLibrary(
                    features,
                    contentToParse,
                    factory,
                    @"Telerik.Windows.Documents.AIConnector",
                    "CompleteContextQuestionProcessor",
                    "WordsProcessing");

                ParseFeatureWithLibrary(
                    features,
                    contentToParse,
                    factory,
                    @"Telerik.Windows.Documents.AIConnector",
                    "SummarizationProcessor",
                    "WordsProcessing");

                ParseFeatureWithLibrary(
                    features,
                    contentToParse,
                    factory,
                    @"Telerik.Windows.Documents.Flow.Model",
                    ".ToSimpleTextDocument",
                    "WordsProcessing");
            }

            // The fallback label applies only when neither model namespace appears.
            // ToSimpleTextDocument is not checked here, since both of its checks require a model
            // namespace.
            if (!containsFixedModel && !containsFlowModel)
            {
                ParseFeatureWithLibrary(
                   features,
                   contentToParse,
                   factory,
                   @"Telerik.Windows.Documents.AIConnector",
                   "PartialContextQuestionProcessor",
                   "AIConnector");

                ParseFeatureWithLibrary(
                    features,
                    contentToParse,
                    factory,
                    @"Telerik.Windows.Documents.AIConnector",
                    "CompleteContextQuestionProcessor",
                    "AIConnector");

                ParseFeatureWithLibrary(
                    features,
                    contentToParse,
                    factory,
                    @"Telerik.Windows.Documents.AIConnector",
                    "SummarizationProcessor",
                    "AIConnector");
            }
        }

        /// <summary>
        /// Covers the Telerik.Windows and Telerik namespace variants separately. If a text contains
        /// both namespaces, each IExternalSigner or ExternalSignerBase occurrence is recorded
        /// twice, once per variant.
        /// </summary>
        private static void ParsePdfProcessingExternalSignatureFeature<T>(List<FeatureUsedArgs> features, string contentToParse, Func<string, T> factory)
            where T : FeatureUsedArgs
        {
            ParseFeature(
                features,
                contentToParse,
                factory,
                @"Telerik.Windows.Documents.Fixed.Model.DigitalSignatures",
                "IExternalSigner");

            ParseFeature(
                features,
                contentToParse,
                factory,
                @"Telerik.Documents.Fixed.Model.DigitalSignatures",
                "IExternalSigner");

            ParseFeature(
                features,
                contentToParse,
                factory,
                @"Telerik.Windows.Documents.Fixed.Model.DigitalSignatures",
                "ExternalSignerBase");

            ParseFeature(
                features,
                contentToParse,
                factory,
                @"Telerik.Documents.Fixed.Model.DigitalSignatures",
                "ExternalSignerBase");
        }

        /// <summary>
        /// Emits one argument-less timestamp entry per TimeStampServer occurrence and namespace
        /// variant. With both namespaces present, one occurrence gives two entries.
        /// </summary>
        private static void ParsePdfProcessingTimestampFeature<T>(List<FeatureUsedArgs> features, string contentToParse, Func<T> factory)
         where T : FeatureUsedArgs
        {
            ParseFeatureNoArg(
                features,
                contentToParse,
                factory,
                @"Telerik.Windows.Documents.Fixed.Model.DigitalSignatures",
                "TimeStampServer");

            ParseFeatureNoArg(
                features,
                contentToParse,
                factory,
                @"Telerik.Documents.Fixed.Model.DigitalSignatures",
                "TimeStampServer");
        }

        /// <summary>
        /// Sums the counts from both namespace variants into a single entry. For example, two
        /// PdfStreamSigner occurrences with only the Telerik.Windows namespace give factory(2), but
        /// with both namespaces present the same text gives factory(4).
        /// </summary>
        private static void ParsePdfProcessingMultipleDigitalSignaturesFeature<T>(List<FeatureUsedArgs> features, string contentToParse, Func<int, T> factory)
            where T : FeatureUsedArgs
        {
            int matchesCount = 0;

            matchesCount += CountFeatureMatches(
               contentToParse,
               @"Telerik.Windows.Documents.Fixed.FormatProviders.Pdf.Streaming",
               "PdfStreamSigner");

            matchesCount += CountFeatureMatches(
                contentToParse,
                @"Telerik.Documents.Fixed.FormatProviders.Pdf.Streaming",
                "PdfStreamSigner");

            // A total of zero adds no entry. Any positive total, including 1, is reported.
            if (matchesCount > 0)
            {
                features.Add(factory(matchesCount));
            }
        }

        /// <summary>
        /// Each tool class name is checked on its own, so every occurrence of every listed name
        /// becomes a separate entry carrying that name.
        /// </summary>
        private static void ParseAgentToolsFeature<T>(List<FeatureUsedArgs> features, string contentToParse, Func<string, T> factory)
          where T : FeatureUsedArgs
        {
            ParseFeature(
                features,
                contentToParse,
                factory,
                @"Telerik.Documents.AI.AgentTools.Fixed",
                "FixedDocumentContentAgentTools");

            ParseFeature(
                features,
                contentToParse,
                factory,
                @"Telerik.Documents.AI.AgentTools.Fixed",
                "FixedDocumentFormAgentTools");

            ParseFeature(
                features,
                contentToParse,
                factory,
                @"Telerik.Documents.AI.AgentTools.Fixed",
                "FixedFileManagementAgentTools");

            ParseFeature(
                features,
                contentToParse,
                factory,
                @"Telerik.Documents.AI.AgentTools.Spreadsheet",
                "SpreadProcessingFileManagementAgentTools");

            ParseFeature(
                features,
                contentToParse,
                factory,
                @"Telerik.Documents.AI.AgentTools.Spreadsheet",
                "SpreadProcessingFormulaAgentTools");

            ParseFeature(
                features,
                contentToParse,
                factory,
                @"Telerik.Documents.AI.AgentTools.Spreadsheet",
                "SpreadProcessingReadAgentTools");

            ParseFeature(
                features,
                contentToParse,
                factory,
                @"Telerik.Documents.AI.AgentTools.Spreadsheet",
                "SpreadProcessingWorksheetAgentTools");

            ParseFeature(
                features,
                contentToParse,
                factory,
                @"Telerik.Documents.AI.AgentTools.Spreadsheet",
                "SpreadProcessingWriteAgentTools");

            // This namespace pattern is a prefix of the .Fixed and .Spreadsheet ones above, so
            // either of those usings also enables the Convert and Merge checks.
            ParseFeature(
                features,
                contentToParse,
                factory,
                @"Telerik.Documents.AI.AgentTools",
                "ConvertDocumentsAgentTool");

            ParseFeature(
                features,
                contentToParse,
                factory,
                @"Telerik.Documents.AI.AgentTools",
                "MergeDocumentsAgentTool");
        }

        /// <summary>
        /// Reports one entry with the FileFormatDetector occurrence count when the detectors
        /// namespace is present.
        /// </summary>
        private static void ParseFileFormatDetectionFeature<T>(List<FeatureUsedArgs> features, string contentToParse, Func<int, T> factory)
            where T : FeatureUsedArgs
        {
            ParseFeatureWithCount(
                features,
                contentToParse,
                factory,
                @"Telerik.Documents.Utilities.Detectors.FileFormat",
                "FileFormatDetector");
        }

        /// <summary>
        /// Reports one entry with the SkiaTextMeasurer occurrence count when the Skia namespace is
        /// present.
        /// </summary>
        private static void ParseSkiaTextMeasurerFeature<T>(List<FeatureUsedArgs> features, string contentToParse, Func<int, T> factory)
            where T : FeatureUsedArgs
        {
            ParseFeatureWithCount(
                features,
                contentToParse,
                factory,
                @"Telerik.Documents.TextMeasurer.Skia",
                "SkiaTextMeasurer");
        }

        /// <summary>
        /// Reports one entry with the SpreadFixedTextMeasurer occurrence count when the spreadsheet
        /// extensibility namespace is present.
        /// </summary>
        private static void ParseSpreadFixedTextMeasurerFeature<T>(List<FeatureUsedArgs> features, string contentToParse, Func<int, T> factory)
        where T : FeatureUsedArgs
        {
            ParseFeatureWithCount(
                features,
                contentToParse,
                factory,
                @"Telerik.Windows.Documents.Spreadsheet.Extensibility",
                "SpreadFixedTextMeasurer");
        }



        /// <summary>
        /// The Parse* helpers receive these methods as delegates. Each one resolves the product
        /// name from the DocumentProcessingLibrary code, then wraps the match data in its usage
        /// type.
        /// </summary>
        private static class FeatureFactory
        {
            /// <summary>
            /// The matched text, for example "PdfComplianceLevel.PdfUA1", becomes the entry's
            /// value, so it records which compliance level was found.
            /// </summary>
            public static PdfAccessibilityFeatureUsage PdfAccessibility(string matchValue)
            {
                const ProductCode code = ProductCode.DocumentProcessingLibrary;
                var productName = ProductNames.ProductName(code);

                return new PdfAccessibilityFeatureUsage(
                    matchValue,
                    productName: productName,
                    productCode: code);
            }

            public static PdfExternalSignatureFeatureUsage PdfExternalSignature(string matchValue)
            {
                const ProductCode code = ProductCode.DocumentProcessingLibrary;
                var productName = ProductNames.ProductName(code);

                return new PdfExternalSignatureFeatureUsage(
                    matchValue,
                    productName: productName,
                    productCode: code);
            }

            /// <summary>
            /// Takes no argument, matching the Func&lt;T&gt; shape that ParseFeatureNoArg expects.
            /// </summary>
            public static PdfTimeStampFeatureUsage PdfTimeStamp()
            {
                const ProductCode code = ProductCode.DocumentProcessingLibrary;
                var productName = ProductNames.ProductName(code);

                return new PdfTimeStampFeatureUsage(productName: productName, productCode: code);
            }

            /// <summary>
            /// The library argument is the label chosen in ParseDocumentInsightsFeature
            /// (PdfProcessing, WordsProcessing or AIConnector), not something read from the source
            /// text.
            /// </summary>
            public static DocumentInsightsFeatureUsage DocumentInsights(string matchValue, string library)
            {
                const ProductCode code = ProductCode.DocumentProcessingLibrary;
                var productName = ProductNames.ProductName(code);

                return new DocumentInsightsFeatureUsage(
                    matchValue,
                    library,
                    productName: productName,
                    productCode: code);
            }

            /// <summary>
            /// The count is the combined total across both namespace variants computed by the
            /// caller, and it is always at least 1 here.
            /// </summary>
            public static MultipleDigitalSignaturesFeatureUsage MultipleDigitalSignatures(int count)
            {
                const ProductCode code = ProductCode.DocumentProcessingLibrary;
                var productName = ProductNames.ProductName(code);

                return new MultipleDigitalSignaturesFeatureUsage(
                    count,
                    productName: productName,
                    productCode: code);
            }

            public static AgentToolsFeatureUsage AgentTools(string matchValue)
            {
                const ProductCode code = ProductCode.DocumentProcessingLibrary;
                var productName = ProductNames.ProductName(code);

                return new AgentToolsFeatureUsage(matchValue, productName: productName, productCode: code);
            }

            public static FileFormatDetectionFeatureUsage FileFormatDetection(int count)
            {
                const ProductCode code = ProductCode.DocumentProcessingLibrary;
                var productName = ProductNames.ProductName(code);

                return new FileFormatDetectionFeatureUsage(
                    count,
                    productName: productName,
                    productCode: code);
            }

            public static SpreadFixedTextMeasurerFeatureUsage SpreadFixedTextMeasurer(int count)
            {
                const ProductCode code = ProductCode.DocumentProcessingLibrary;
                var productName = ProductNames.ProductName(code);

                return new SpreadFixedTextMeasurerFeatureUsage(
                    count,
                    productName: productName,
                    productCode: code);
            }

            public static SkiaTextMeasurerFeatureUsage SkiaTextMeasurer(int count)
            {
                const ProductCode code = ProductCode.DocumentProcessingLibrary;
                var productName = ProductNames.ProductName(code);

                return new SkiaTextMeasurerFeatureUsage(
                    count,
                    productName: productName,
                    productCode: code);
            }
        }
    }

}

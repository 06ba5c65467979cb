/*
 * Holds the package ids, file names and regular expression patterns used to spot product usage in
 * project files and source text. The parsers read them by name. For example, the ASP.NET Core
 * parser runs KendoMvcRegex through Regex.Matches and wraps each capture with
 * KendoWidgetFormatString, and the Blazor parser hands BlazorRegex to ComponentArgsParserHelper.
 * Patterns with a group named widgets capture a comma or whitespace separated list. Patterns with
 * a group named widget capture a single name. The later sections pair a namespace string with type
 * or member names for document-processing features.
 */
namespace Telerik.VSX.ProductUsed
{
    class Constants
    {
        /// <summary>
        /// Each product has a trial package id next to the licensed one, differing only by the
        /// .Trial suffix.
        /// </summary>
        internal const string AspNetCorePackageName = "Telerik.UI.for.AspNet.Core";
        internal const string AspNetCoreTrialPackageName = "Telerik.UI.for.AspNet.Core.Trial";
        internal const string BlazorPackageName = "Telerik.UI.for.Blazor";
        internal const string BlazorTrialPackageName = "Telerik.UI.for.Blazor.Trial";
        internal const string PackageJsonFileName = "package.json";
        /// <summary>
        /// The tag helper parser looks for this under ViewsFolderName in the project root when a
        /// view does not register tag helpers itself.
        /// </summary>
        internal const string ViewImportsFileName = "_ViewImports.cshtml";
        internal const string BlazorImportsFileName = "_Imports.razor";
        internal const string ViewsFolderName = "Views";
        internal const string TagHelpersReferenceString = "@addtaghelper";

        internal const string CsProjFileExtension = ".csproj";

        /// <summary>
        /// Stripped case-insensitively from the end of an MVC widget name, so TextBoxFor becomes
        /// TextBox.
        /// </summary>
        internal const string KendoMvcEditorSuffix = "for";
        /// <summary>
        /// Compared with the lowercased widget name after that strip, so a DeferredScripts call is
        /// skipped instead of reported.
        /// </summary>
        internal const string KendoMvcDefferedScripts = "deferredscripts";

        /// <summary>
        /// Callers lowercase the name before formatting, so Grid becomes kendo.ui.grid.
        /// </summary>
        internal const string KendoWidgetFormatString = "kendo.ui.{0}";
        internal const string RadPrefix = "Rad";

        internal const string DotLiteral = ".";

        /// <summary>
        /// After an opening angle bracket, lazily skips characters other than &gt; and / until
        /// kendo-, so &lt;kendo-date-picker yields date-picker. A closing tag such as
        /// &lt;/kendo-grid fails because the / cannot be skipped.
        /// </summary>
        internal const string ASPNETCoreTagHelpersRegex = @"\<(?>[^\>\/]|\n)*?kendo-(?<widget>[a-z-]+)";

        /// <summary>
        /// Captures the name after the Telerik prefix of a component tag, so &lt;TelerikGrid yields
        /// Grid, and the lookahead rejects TelerikRootComponent. The group is called widgets
        /// because ComponentArgsParserHelper reads that name.
        /// </summary>
        internal const string BlazorRegex = @"<Telerik(?!RootComponent)(?<widgets>[A-Za-z]+)";

        /// <summary>
        /// Captures the letters of the member called on Html.Kendo(), so
        /// Html.Kendo().Grid&lt;Order&gt;() yields Grid.
        /// </summary>
        internal const string KendoMvcRegex = @"Html\.Kendo\(\).(?<widget>[A-Za-z]+)";

        /// <summary>
        /// Captures only the first hyphen-free word, so &lt;kendo-grid-column yields grid.
        /// </summary>
        internal const string KendoAngular2Regex = @"\<kendo-(?<widget>[a-z]+)-?";

        internal const string KendoAngular2Regex2 = @"{(?<widgets>[a-zA-Z,\s]+)}\s+from\s+[""']@progress\/kendo-angular-[a-z]+";

        /// <summary>
        /// Same pattern text as ASPNETCoreTagHelpersRegex.
        /// </summary>
        internal const string KendoAngularJSRegex = @"\<(?>[^\>\/]|\n)*?kendo-(?<widget>[a-z-]+)";

        internal const string KendoWebRegex = @"[\$|jQuery]\([^)]+\)\s*\.\s*kendo(?<widget>[A-Za-z]+)";

        /// <summary>
        /// The captured value keeps its quote marks, so data-role="grid" yields "grid" with the
        /// quotes included.
        /// </summary>
        internal const string KendoMvvmRegex = @"\<[^\>]+?data-role\s*=\s*(?<widget>(""[^""]*"")|('[^']*'))";

        /// <summary>
        /// The React patterns differ by module name: kendo-react-* packages here and kendo-*-react
        /// wrapper packages in the next two.
        /// </summary>
        internal const string KendoReactEsRegex = @"{(?<widgets>[a-zA-Z,\s]+)}\s+from\s+[""']@progress\/kendo-react-[a-z]+";

        internal const string KendoReactWrapperEsRegex = @"{(?<widgets>[a-zA-Z,\s]+)}\s+from\s+[""']@progress\/kendo-[a-z]+-react";

        internal const string KendoReactWrapperCommonJsRegex = @"{(?<widgets>[a-zA-Z,\s]+)}\s+=\s+require\([""']@progress\/kendo-[a-z]+-react";

        internal const string KendoVuePackgeEsRegex = @"{(?<widgets>[a-zA-Z,\s]+)}\s+from\s+[""']@progress\/kendo-vue";

        internal const string KendoVuePackgeEsRegex2 = @"{(?<widgets>[a-zA-Z,\s]+)}\s+from\s+[""']@progress\/kendo-[a-z]+-vue";
 
        /// <summary>
        /// Captures the XAML prefix bound to the Telerik.XamarinForms CLR namespaces. For example,
        /// xmlns:telerikInput="clr-namespace:Telerik.XamarinForms.Input" gives telerikInput, and
        /// MauiNamespaceRegex does the same for the Maui controls namespace.
        /// </summary>
        internal const string XamarinNamespaceRegex = @"xmlns:(?<namespaceName>[a-zA-Z0-9]+)\=""clr-namespace:Telerik\.XamarinForms";

        internal const string MauiNamespaceRegex = @"xmlns:(?<namespaceName>[a-zA-Z0-9]+)\=""clr-namespace:Telerik\.Maui.Controls";

        /// <summary>
        /// Holds a {0} placeholder and no other braces, so it is a string.Format template.
        /// Inserting a captured prefix such as telerikInput builds a pattern that finds
        /// &lt;telerikInput:RadButton and captures RadButton.
        /// </summary>
        internal const string XamarinComponentsRegex = @"\<({0}):(?<widget>[a-zA-Z]+)[ |>|\/>]";

        internal const string KendoAngularNpmPackagesVersionRegex = "\"@progress/kendo-angular-[a-z]+\":\\s*\"\\D?(?<packageVersion>\\d+.\\d+.\\d+)\"";
        internal const string KendoReactNpmPackagesVersionRegex = "\"@progress/kendo-react-[a-z]+\":\\s*\"\\D?(?<packageVersion>\\d+.\\d+.\\d+)\"";

        // Spreadsheet
        internal const string XlsxFormatProviderNamespaceRegex = @"Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx";
        /// <summary>
        /// Each section below pairs a namespace string with type or member names. Class names
        /// repeat across sections, PdfFormatProvider three times and TxtFormatProvider twice, so
        /// only the namespace string tells them apart.
        /// </summary>
        internal const string XlsxFormatProviderClassRegex = @"XlsxFormatProvider";
        internal const string XlsmFormatProviderNamespaceRegex = @"Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsm";
        internal const string XlsmFormatProviderClassRegex = @"XlsmFormatProvider";
        internal const string SpreadPdfFormatProviderNamespaceRegex = @"Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf";
        internal const string SpreadPdfFormatProviderClassRegex = @"PdfFormatProvider";
        internal const string XlsFormatProviderNamespaceRegex = @"Telerik.Windows.Documents.Spreadsheet.FormatProviders.Xls";
        internal const string XlsFormatProviderClassRegex = @"XlsFormatProvider";
        internal const string CsvFormatProviderNamespaceRegex = @"Telerik.Windows.Documents.Spreadsheet.FormatProviders.TextBased.Csv";
        internal const string CsvFormatProviderClassRegex = @"CsvFormatProvider";
        internal const string SpreadTxtFormatProviderNamespaceRegex = @"Telerik.Windows.Documents.Spreadsheet.FormatProviders.TextBased.Txt";
        internal const string SpreadTxtFormatProviderClassRegex = @"TxtFormatProvider";
        /// <summary>
        /// This namespace is a prefix of every other spreadsheet namespace above, so a substring
        /// search for it also hits those.
        /// </summary>
        internal const string DataTableFormatProviderNamespaceRegex = @"Telerik.Windows.Documents.Spreadsheet.FormatProviders";
        internal const string DataTableFormatProviderClassRegex = @"DataTableFormatProvider";

        // Fixed
        internal const string FixedPdfFormatProviderNamespaceRegex = @"Telerik.Windows.Documents.Fixed.FormatProviders.Pdf";
        internal const string FixedPdfFormatProviderClassRegex = @"PdfFormatProvider";
        internal const string FixedTextFormatProviderNamespaceRegex = @"Telerik.Windows.Documents.Fixed.FormatProviders.Text";
        internal const string FixedTextFormatProviderClassRegex = @"TextFormatProvider";
        internal const string SkiaImageFormatProviderNamespaceRegex = @"Telerik.Documents.Fixed.FormatProviders.Image.Skia";
        internal const string SkiaImageFormatProviderClassRegex = @"SkiaImageFormatProvider";

        // Flow
        internal const string DocxFormatProviderNamespaceRegex = @"Telerik.Windows.Documents.Flow.FormatProviders.Docx";
        internal const string DocxFormatProviderClassRegex = @"DocxFormatProvider";
        internal const string DocFormatProviderNamespaceRegex = @"Telerik.Windows.Documents.Flow.FormatProviders.Doc";
        internal const string DocFormatProviderClassRegex = @"DocFormatProvider";
        internal const string RtfFormatProviderNamespaceRegex = @"Telerik.Windows.Documents.Flow.FormatProviders.Rtf";
        internal const string RtfFormatProviderClassRegex = @"RtfFormatProvider";
        internal const string HtmlFormatProviderNamespaceRegex = @"Telerik.Windows.Documents.Flow.FormatProviders.Html";
        internal const string HtmlFormatProviderClassRegex = @"HtmlFormatProvider";
        internal const string FlowTxtFormatProviderNamespaceRegex = @"Telerik.Windows.Documents.Flow.FormatProviders.Txt";
        internal const string FlowTxtFormatProviderClassRegex = @"TxtFormatProvider";
        internal const string FlowPdfFormatProviderNamespaceRegex = @"Telerik.Windows.Documents.Flow.FormatProviders.Pdf";
        internal const string FlowPdfFormatProviderClassRegex = @"PdfFormatProvider";

        // Zip
        internal const string ZipNamespaceRegex = @"Telerik.Windows.Zip";
        internal const string ZipNetStandardNamespaceRegex = @"Telerik.Zip";
        internal const string ZipClassRegex = @"ZipArchive";

        // Spreadsheet Streaming
        internal const string SpreadStreamProcessingNamespaceRegex = @"Telerik.Documents.SpreadsheetStreaming";
        internal const string SpreadStreamProcessingClassRegex = @"SpreadExporter";
        internal const string SpreadStreamProcessingClassRegex2 = @"SpreadImporter";

        // Text Utilities
        internal const string AIConnectorNamespaceRegex = @"Telerik.Windows.Documents.AIConnector";
        internal const string PartialContextQuestionProcessorClassRegex = @"PartialContextQuestionProcessor";
        internal const string SummarizationProcessorClassRegex = @"SummarizationProcessor";
        internal const string CompleteContextQuestionProcessorClassRegex = @"CompleteContextQuestionProcessor";

        // Text Measurer
        internal const string SpreadFixedTextMeasurerNamespaceRegex = @"Telerik.Windows.Documents.Spreadsheet.Extensibility";
        internal const string SpreadFixedTextMeasurerClassRegex = @"SpreadFixedTextMeasurer";
        internal const string SkiaTextMeasurerNamespaceRegex = @"Telerik.Documents.TextMeasurer.Skia";
        internal const string SkiaTextMeasurerClassRegex = @"SkiaTextMeasurer";

        // PDF Compliance Levels
        internal const string PdfComplianceLevelNamespaceRegex = @"Telerik.Windows.Documents.Fixed.FormatProviders.Pdf.Export";
        /// <summary>
        /// These hold a qualified member such as PdfComplianceLevel.PdfA1A, not a bare type name.
        /// </summary>
        internal const string PdfComplianceLevel1AClassRegex = @"PdfComplianceLevel.PdfA1A";
        internal const string PdfComplianceLevel2AClassRegex = @"PdfComplianceLevel.PdfA2A";
        internal const string PdfComplianceLevel3AClassRegex = @"PdfComplianceLevel.PdfA3A";
        internal const string PdfComplianceLevelUA1ClassRegex = @"PdfComplianceLevel.PdfUA1";

        // Pdf Document Insights
        internal const string PdfProcessingDocumentInsightsFeatureNamespaceRegex = @"Telerik.Windows.Documents.Fixed.Model";
        /// <summary>
        /// Shares its method text with the Words insights constant, and only the namespace strings
        /// differ.
        /// </summary>
        internal const string PdfProcessingDocumentInsightsFeatureMethodRegex = @".ToSimpleTextDocument"; // RadFixedDocument

        // Words Document Insights
        internal const string WordsProcessingDocumentInsightsFeatureNamespaceRegex = @"Telerik.Windows.Documents.Flow.Model";
        internal const string WordsProcessingDocumentInsightsFeatureMethodRegex = @".ToSimpleTextDocument"; // RadFlowDocument

        // Pdf Digital Signatures
        internal const string PdfProcessingDigitalSignaturesNamespaceRegex = @"Telerik.Windows.Documents.Fixed.Model.DigitalSignatures";
        internal const string PdfProcessingDigitalSignaturesStandardNamespaceRegex = @"Telerik.Documents.Fixed.Model.DigitalSignatures";
        internal const string PdfProcessingExternalSignatureFeatureClassRegex = @"TimeStampServer"; 
        internal const string PdfProcessingExternalSignerFeatureInterfaceRegex = @"IExternalSigner";
        internal const string PdfProcessingExternalSignerFeatureClassRegex = @"ExternalSignerBase";

        /// <summary>
        /// Like the signature namespaces, the stream signer has one form with the Windows segment
        /// and one without.
        /// </summary>
        internal const string PdfProcessingPdfStreamSignerNamespaceRegex = @"Telerik.Windows.Documents.Fixed.FormatProviders.Pdf.Streaming";
        internal const string PdfProcessingPdfStreamSignerStandardNamespaceRegex = @"Telerik.Documents.Fixed.FormatProviders.Pdf.Streaming";
        internal const string PdfProcessingPdfStreamSignerFeatureClassRegex = @"PdfStreamSigner";

        // Agent Tools Fixed
        internal const string AgentToolsFixedNamespaceRegex = @"Telerik.Documents.AI.AgentTools.Fixed";
        internal const string FixedDocumentContentAgentToolsClassRegex = @"FixedDocumentContentAgentTools";
        internal const string FixedDocumentFormAgentToolsClassRegex = @"FixedDocumentFormAgentTools";
        internal const string FixedFileManagementAgentToolsClassRegex = @"FixedFileManagementAgentTools";

        // Agent Tools Spreadsheet
        internal const string AgentToolsSpreadsheetNamespaceRegex = @"Telerik.Documents.AI.AgentTools.Spreadsheet";
        internal const string SpreadProcessingFileManagementAgentToolsClassRegex = @"SpreadProcessingFileManagementAgentTools";
        internal const string SpreadProcessingFormulaAgentToolsClassRegex = @"SpreadProcessingFormulaAgentTools";
        internal const string SpreadProcessingReadAgentToolsClassRegex = @"SpreadProcessingReadAgentTools";
        internal const string SpreadProcessingWorksheetAgentToolsClassRegex = @"SpreadProcessingWorksheetAgentTools";
        internal const string SpreadProcessingWriteAgentToolsClassRegex = @"SpreadProcessingWriteAgentTools";
        
        // Agent Tools
        internal const string AgentToolsNamespaceRegex = @"Telerik.Documents.AI.AgentTools";
        /// <summary>
        /// AgentToolsNamespaceRegex is a prefix of both the Fixed and the Spreadsheet agent tool
        /// namespaces, so a substring search for it also hits them.
        /// </summary>
        internal const string ConvertDocumentsAgentToolClassRegex = @"ConvertDocumentsAgentTool";
        internal const string MergeDocumentsAgentToolClassRegex = @"MergeDocumentsAgentTool";
        
        // File Format Detector
        internal const string FileFormatDetectorNamespaceRegex = @"Telerik.Documents.Utilities.Detectors.FileFormat";
        internal const string FileFormatDetectorClassRegex = @"FileFormatDetector";

    }
}

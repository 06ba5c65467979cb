/*
 * Internal class that extends the inherited constants with key names, assembly names, a public key
 * token with a name mask, a symbols-package file suffix and semicolon-separated assembly-name
 * lists for the document processing libraries.
 */
namespace Telerik.VSX
{
    class ConfigurationConstants : Telerik.VSX.Internal.ConfigurationConstants
    {
        public const string WinFormsAssemblyName = "System.Windows.Forms";
        public const string ASPNETMVCAssemblyName = "System.Web.MVC";
        public const string ShouldAddTestProjectPropertyKey = "ShouldAddTestProject";
        public const string SuppressSolutionDistributionReason = "SuppressSolutionDistributionReason";

        public const string IsDistributionSolutionBased = "IsDistributionSolutionBased";
        public const string DistributionTokensKey = "DistributionTokens";

        public const string SelectedDistributionTokenKey = "SelectedDistributionToken";

        public const string EditorTemplatesProjectRelativePathKey = "EditorTemplatesProjectRelativePath";

        public const string DocumentProcessingLibraryPublicKeyToken = "5803cfa389c90ce7";
        /// <summary>
        /// This prefix matches every assembly in the lists below except
        /// Telerik.Documents.SpreadsheetStreaming.
        /// </summary>
        public const string DocumentProcessingLibraryAssemblyNameMask = "Telerik.Windows";

        public const string RequiredDistributionReferencesKey = "RequiredDistributionReferences";
        public const string StandardProjectType = "Standard";

        public const string RequiredReferencesNamesKey = "RequiredReferencesNames";
        public const string SelectedReferencesNamesKey = "SelectedReferencesNames";

        public const string LanguageKey = "Language";
        /// <summary>
        /// Uses the dollar-delimited form that Visual Studio template replacement dictionaries use
        /// for their keys, unlike the plain LanguageKey above.
        /// </summary>
        public const string LanguageReplacementsDictionaryKey = "$Language$";

        public const string FallbackThemeValue = "Fallback";
        /// <summary>
        /// NuGetPackageResolver drops files ending with this suffix, compared ignoring case, so a
        /// symbol package is never returned as the package path.
        /// </summary>
        public const string NupkgSymbolsFileEnding = ".symbols.nupkg";

        /// <summary>
        /// Each list ends with a semicolon, so a plain Split(';') yields an extra empty last entry;
        /// for example, SpreadStreamProcessingAssemblies splits into three items, and the third is
        /// empty.
        /// </summary>
        public const string SpreadProcessingAssemblies = "Telerik.Windows.Documents.Core;" +
                                                        "Telerik.Windows.Documents.Spreadsheet;" +
                                                        "Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml;" +
                                                        "Telerik.Windows.Documents.Fixed;" +
                                                        "Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf;" +
                                                        "Telerik.Windows.Zip;";
        public const string SpreadStreamProcessingAssemblies = "Telerik.Documents.SpreadsheetStreaming;" +
                                                              "Telerik.Windows.Zip;";
        /// <summary>
        /// Telerik.Windows.Zip appears in all four lists, and Core and Fixed each appear in three
        /// of them, so combining lists produces duplicate names.
        /// </summary>
        public const string PdfProcessingAssemblies = "Telerik.Windows.Documents.Core;" +
                                                        "Telerik.Windows.Documents.Fixed;" +
                                                        "Telerik.Windows.Zip;";
        public const string WordProcessingAssemblies = "Telerik.Windows.Documents.Core;" +
                                                        "Telerik.Windows.Documents.Flow;" +
                                                        "Telerik.Windows.Zip;" +
                                                        "Telerik.Windows.Documents.Flow.FormatProviders.Pdf;" +
                                                        "Telerik.Windows.Documents.Fixed;";

    }
}

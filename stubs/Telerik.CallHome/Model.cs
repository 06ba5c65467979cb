// Stand-in for the vendor's telemetry client: the records and codes of Telerik.CallHome.OpenAPI.Model that the
// extension's usage scan and error tracking name. Plain data, no behaviour.
namespace Telerik.CallHome.OpenAPI.Model
{
    public enum ProductCode
    {
        Dpl,
        DocumentProcessingLibrary,
        KendoMvcCoreUI,
        ASPNETCore,
        KendoUiForReact,
        KendoUiForAngular,
        KendoUiForMvc,
        KendoUiForVue,
        KendoUiForMaui,
        XamarinFormsControls,
        WinUIControls,
        Blazor,
        VSE,
    }

    public enum ComponentSuite
    {
        ReactFunctional,
        VueUI,
        UIforAspNetCoreTagHelpers,
        AngularUI,
        UIforAspNetCore,
        UiForMVC,
        MVVM,
        ReactUI,
        CoreUIforMVC,
        WebUI,
        Blazor,
    }

    public enum ErrorCategory
    {
        AnalyzerException,
        ShowConversionLogAction,
        RestartVisualStudioAction,
        VSPackage,
        Dpl,
        ThirdPartyLicenses,
        SourceControl,
        UnhandledException,
    }

    /// <summary>One component found in a document.</summary>
    public class ComponentUsedArgs
    {
        public ComponentUsedArgs()
        {
        }

        public ComponentUsedArgs(string productName, ProductCode? productCode, ComponentSuite? componentSuite, string componentType)
        {
            this.ProductName = productName;
            this.ProductCode = productCode;
            this.ComponentSuite = componentSuite;
            this.ComponentType = componentType;
        }

        public string ProductName { get; set; }

        public ProductCode? ProductCode { get; set; }

        public ComponentSuite? ComponentSuite { get; set; }

        public string ComponentType { get; set; }
    }

    /// <summary>Base of the feature records: which product a used feature belongs to.</summary>
    public abstract class FeatureUsedArgs
    {
        protected FeatureUsedArgs(string feature, string productName, ProductCode? productCode)
        {
            this.Feature = feature;
            this.ProductName = productName;
            this.ProductCode = productCode;
        }

        public string Feature { get; }

        public string ProductName { get; }

        public ProductCode? ProductCode { get; }
    }

    public class ThemeFeatureUsage : FeatureUsedArgs
    {
        public ThemeFeatureUsage(string theme, string productName = null, ProductCode? productCode = null)
            : base("Theme", productName, productCode)
        {
            this.Theme = theme;
        }

        public string Theme { get; }
    }

    public class PdfAccessibilityFeatureUsage : FeatureUsedArgs
    {
        public PdfAccessibilityFeatureUsage(string complianceLevel, string productName = null, ProductCode? productCode = null)
            : base("PdfAccessibility", productName, productCode)
        {
            this.ComplianceLevel = complianceLevel;
        }

        public string ComplianceLevel { get; }
    }

    public class PdfExternalSignatureFeatureUsage : FeatureUsedArgs
    {
        public PdfExternalSignatureFeatureUsage(string signer, string productName = null, ProductCode? productCode = null)
            : base("PdfExternalSignature", productName, productCode)
        {
            this.Signer = signer;
        }

        public string Signer { get; }
    }

    public class PdfTimeStampFeatureUsage : FeatureUsedArgs
    {
        public PdfTimeStampFeatureUsage(string productName = null, ProductCode? productCode = null)
            : base("PdfTimeStamp", productName, productCode)
        {
        }
    }

    public class DocumentInsightsFeatureUsage : FeatureUsedArgs
    {
        public DocumentInsightsFeatureUsage(string method, string library, string productName = null, ProductCode? productCode = null)
            : base("DocumentInsights", productName, productCode)
        {
            this.Method = method;
            this.Library = library;
        }

        public string Method { get; }

        public string Library { get; }
    }

    public class MultipleDigitalSignaturesFeatureUsage : FeatureUsedArgs
    {
        public MultipleDigitalSignaturesFeatureUsage(int count, string productName = null, ProductCode? productCode = null)
            : base("MultipleDigitalSignatures", productName, productCode)
        {
            this.Count = count;
        }

        public int Count { get; }
    }

    public class AgentToolsFeatureUsage : FeatureUsedArgs
    {
        public AgentToolsFeatureUsage(string tool, string productName = null, ProductCode? productCode = null)
            : base("AgentTools", productName, productCode)
        {
            this.Tool = tool;
        }

        public string Tool { get; }
    }

    public class FileFormatDetectionFeatureUsage : FeatureUsedArgs
    {
        public FileFormatDetectionFeatureUsage(int count, string productName = null, ProductCode? productCode = null)
            : base("FileFormatDetection", productName, productCode)
        {
            this.Count = count;
        }

        public int Count { get; }
    }

    public class SpreadFixedTextMeasurerFeatureUsage : FeatureUsedArgs
    {
        public SpreadFixedTextMeasurerFeatureUsage(int count, string productName = null, ProductCode? productCode = null)
            : base("SpreadFixedTextMeasurer", productName, productCode)
        {
            this.Count = count;
        }

        public int Count { get; }
    }

    public class SkiaTextMeasurerFeatureUsage : FeatureUsedArgs
    {
        public SkiaTextMeasurerFeatureUsage(int count, string productName = null, ProductCode? productCode = null)
            : base("SkiaTextMeasurer", productName, productCode)
        {
            this.Count = count;
        }

        public int Count { get; }
    }

    /// <summary>Additional metrics sent with a handled error.</summary>
    public class HandledErrorArgs : System.Collections.Generic.Dictionary<string, string>
    {
    }
}

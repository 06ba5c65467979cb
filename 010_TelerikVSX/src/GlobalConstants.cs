/*
 * Internal constants that extend the inherited global set with product codes, project type GUIDs,
 * website language names, property keys, a distribution file name, an error message text and a
 * description length limit.
 */
namespace Telerik.VSX
{
    class GlobalConstants : Internal.GlobalConstants
    {

        public const string KendoUIProductCode = "KENDOUI";
        public const string KendoUIMvcProductCode = "KENDOUIMVC";
        public const string KendoUIProfessionalProductCode = "KENDOUICOMPLETE";
        public const string KendoUICoreMvcProductCode = "UIASPCORE";
        public const string KendoUIForAngularProductCode = "KENDOUING";
        public const string KendoUIReactProductCode = "KENDOUIREACT";
        public const string RadControlsForAspNetAJAXProductCode = "RCAJAX";
        public const string RadControlsForWinFormsProductCode = "RCWF";
        public const string RadControlsForWPFProductCode = "RCWPF";
        public const string XamarinProductCode = "UIXAM";

        public const string DistributionChooserTargetFrameworkKey = "DistributionChooserTargetFramework";

        /// <summary>
        /// The GUIDs are kept as braced strings with mixed letter case (see WebSiteTypeGuid), so a
        /// case-sensitive comparison against a differently cased GUID string fails.
        /// </summary>
        public const string SilverlightProjectTypeGuid = "{A1591282-1198-4647-A2B1-27E5FF5F6F3B}";

        public const string WpfApplicationTypeGuid = "{60DC8134-EBA5-43B8-BCC9-BB4BC16C2548}";

        public const string WebApplicationTypeGuid = "{349C5851-65DF-11DA-9384-00065B846F21}";

        public const string WebSiteTypeGuid = "{E24C65DC-7377-472b-9ABA-BC803B73C61A}";

        public const string Mvc3ApplicationTypeGuid = "{E53F8FEA-EAE0-44A6-8774-FFD645390401}";

        public const string Mvc4ApplicationTypeGuid = "{E3E379DF-F4C6-4180-9B81-6769533ABE47}";

        public const string PortableLibraryTypeGuid = "{786C830F-07A1-408B-BD7F-6EE04809D6DB}";

        /// <summary>
        /// Language names are stored as full display text, so they match only the same spelled-out
        /// names.
        /// </summary>
        public const string WebSiteLanguageCSharp = "Visual C#";
        public const string WebSiteLanguageVB = "Visual Basic";

        public const string XapOutputsProjectPropertyName = "SilverlightProject.XapOutputs";

        public const string UseValidationPageKey = "UseValidationPage";

        public const string SolutionDistributionDefinitionFileName = "distribution.xml";

        /// <summary>
        /// The embedded \n splits the message into two lines wherever it is shown as plain text.
        /// </summary>
        public const string GacDistributionNotSupportedErrorMessage = "Your project uses GAC referenced assemblies. \nPlease upgrade your project.";

        /// <summary>
        /// This is the only integer constant here; every other member is a string.
        /// </summary>
        public const int DescriptionMaxLength = 750;
    }
}

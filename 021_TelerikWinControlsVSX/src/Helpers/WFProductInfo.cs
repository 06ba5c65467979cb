/*
 * Holds the single product description the wizard context uses: display name, short name RCWF,
 * icon and the update-available notice. The instance is created once by a static field initializer
 * and returned by Get. The private constructor means no other instances can be made.
 */
using Telerik.VSX.Internal;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.Update;
using Telerik.VSX.WizardEngine.Helpers;
using Telerik.WinControls.VSX.Update;

namespace Telerik.WinControls.VSX.Helpers
{
	internal class WFProductInfo : ProductInfo
     {
          private const string UpdateAvailableMessageTitle = "A new version of Telerik UI for WinForms is available!";
          private const string UpdateAvailableMessage = "New version of Telerik UI for WinForms – with VS 19 Preview & .NET Core 3.0 Support, TabbedForm Control, Bookmarks Support to PDFViewer and more - is available for download.";
          private WFProductInfo()
               : base("Telerik UI for WinForms", "RCWF", ProjectResources.ProductIcon, UpdateAvailableMessageTitle, UpdateAvailableMessage)
          {

          }
          
          public override string SolutionDirectory
          {
               // The solution directory reuses the product's short name.
               get { return "RCWF"; }
          }
          
          public static ProductInfo Get()
          {
               return instance;
          }
          
          private static WFProductInfo instance = new WFProductInfo();
     }
}

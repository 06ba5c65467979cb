/*
 * Restarts the Visual Studio IDE through the wizard context's service provider. Any exception,
 * including a failed UI-thread check, is caught and reported to the handled-error tracker with the
 * product code and the restart category, so it never leaves Execute.
 */
using System;
using Telerik.VSX.Helpers;
using Telerik.VSX.Shell.Helpers;
using Telerik.VSX.VSPackage;
using Telerik.WizardFramework;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.Internal;
using Telerik.VSX.WizardEngine.Actions;
using Microsoft.VisualStudio.Shell;
using Telerik.VSX.ErrorReporting.Tracking;

namespace Telerik.VSX.Actions
{
    public class RestartVisualStudioAction : ActionBase
    {
        public override void Execute(WizardContext wizardContext, IPropertyDataDictionary arguments)
        {
            // This read happens before the try block, so a missing ProductCode key throws without
            // being tracked.
            var productCode = (string)arguments["ProductCode"].Value;

            try
            {
                ThreadHelper.ThrowIfNotOnUIThread("Execute");
                VisualStudioRestarter.RestartVSIDE(wizardContext.ServiceProvider);
            }
            catch (Exception ex)
            {
                new HandledErrorTracker().TrackHandledError(ex, productCode, CallHome.OpenAPI.Model.ErrorCategory.RestartVisualStudioAction.ToString());
            }
        }
    }
}

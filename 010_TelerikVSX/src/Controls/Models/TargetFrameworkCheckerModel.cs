/*
 * Holds the current and new target framework versions that a checker compares, plus whether a
 * warning shows and its text.
 */
using System;

namespace Telerik.VSX.Controls.Models
{
    public class TargetFrameworkCheckerModel : Telerik.WizardFramework.ScenarioDriven.IWizardControlModel
    {
        public Version CurrentPageTargetFramwork { get; set; }
        public Version NewTargetFramwork { get; set; }
        public virtual bool ShouldShowWarning { get; set; }
        public string Warning { get; set; }
    }
}

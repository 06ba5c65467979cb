using System;

namespace Telerik.VSX.WizardFramework.Pages
{
    /// <summary>
    /// A wizard control whose values other controls on the same page read; it raises SyncNeeded
    /// when they changed.
    /// </summary>
    public interface ISyncInitiator
    {
        event EventHandler SyncNeeded;
    }
}

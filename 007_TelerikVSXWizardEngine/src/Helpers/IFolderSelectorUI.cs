using System;
using Telerik.WizardFramework;

namespace Telerik.VSX.WizardEngine.Helpers
{
    /// <summary>
    /// The view of a folder selector field.
    /// </summary>
    public interface IFolderSelectorUI : IEventRaiser
    {
        event EventHandler<FileChangedEventArgs> FileChanged;

        void SetLabel(string label);

        void SetPath(string path);

        void SetEnabledState(bool enabledState);

        void SetDisabledStateMessage(string message);
    }
}

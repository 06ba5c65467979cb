/*
 * Settings editor contract: its UI object, value and validity, with change notifications.
 */
using System.ComponentModel;

namespace Telerik.VSX.UserSettings.Editors
{
    public interface IEditor : INotifyPropertyChanged
    {
        object UI { get; }

        object Value { get; }

        bool IsValid { get; }
    }
}

/*
 * Options dialog abstraction: it receives categories, can be shown, closed or told to show an
 * error, and exposes its result and validity.
 */
using System.Collections.Generic;
using Telerik.VSX.UserSettings.Models;

namespace Telerik.VSX.UserSettings.UI
{
    public interface IOptionsDialogUI
    {
        bool? DialogResult { get; set; }
        bool IsValid { get; set; }

        void SetCategories(IList<UserSettingsCategoryModel> categories);

        void Close();

        bool Show();

        void ShowError();
    }
}

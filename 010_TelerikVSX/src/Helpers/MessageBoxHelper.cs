/*
 * Wraps Windows Forms message boxes for warnings, information and yes/no prompts. The methods are
 * virtual, so a subclass can replace the dialogs. Only the prompt returns the user's choice; the
 * other two offer just an OK button.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace Telerik.VSX.Helpers
{
    public class MessageBoxHelper
    {
        public virtual void ShowWarning(string message, string title) => MessageBox.Show(
            message,
            title,
            MessageBoxButtons.OK,
            MessageBoxIcon.Exclamation);

        public virtual void ShowInformation(string message, string title) => MessageBox.Show(
            message,
            title,
            MessageBoxButtons.OK,
            MessageBoxIcon.Information);

        public virtual DialogResult ShowYesNoPromptMessage(string message, string title)
        {
            var result = MessageBox.Show(
                message,
                title,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Information);

            return result;
        }
    }
}

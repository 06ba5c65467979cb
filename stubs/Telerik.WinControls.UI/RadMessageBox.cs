// Stand-in for RadMessageBox and RadMessageLocalizationProvider (namespace Telerik.WinControls) of the
// vendor's WinForms controls assembly: a modal message dialog whose button captions come from the
// current message localization provider.
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Localization;

namespace Telerik.WinControls
{
    /// <summary>
    /// The texts of the message box: the captions of its buttons, by the buttons' names.
    /// </summary>
    public class RadMessageLocalizationProvider : LocalizationProvider<RadMessageLocalizationProvider>
    {
        public override string GetLocalizedString(string id)
        {
            switch (id)
            {
                case "OK":
                    return "OK";
                case "Cancel":
                    return "Cancel";
                default:
                    return string.Empty;
            }
        }
    }

    /// <summary>The one message form, and the theme it is shown in.</summary>
    public class RadMessageBoxForm : Form
    {
        public string ThemeName { get; set; }
    }

    public static class RadMessageBox
    {
        private static RadMessageBoxForm instance;

        public static RadMessageBoxForm Instance
        {
            get
            {
                if (instance == null || instance.IsDisposed)
                {
                    instance = new RadMessageBoxForm();
                }

                return instance;
            }
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            var form = Instance;
            form.Controls.Clear();
            form.Text = caption;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterParent;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.ShowInTaskbar = false;
            form.ClientSize = new Size(460, 200);

            var buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40, Padding = new Padding(6) };
            var label = new Label { Dock = DockStyle.Fill, Text = text, Padding = new Padding(10) };
            form.Controls.Add(label);
            form.Controls.Add(buttonPanel);

            foreach (var result in ResultsOf(buttons))
            {
                var button = new Button { Text = LocalizationProvider<RadMessageLocalizationProvider>.CurrentProvider.GetLocalizedString(result.ToString()), DialogResult = result, AutoSize = true };
                buttonPanel.Controls.Add(button);
            }

            return form.ShowDialog();
        }

        /// <summary>The buttons' results, the rightmost first: OK and Cancel, or OK alone.</summary>
        private static DialogResult[] ResultsOf(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel:
                    return new[] { DialogResult.Cancel, DialogResult.OK };
                default:
                    return new[] { DialogResult.OK };
            }
        }
    }
}

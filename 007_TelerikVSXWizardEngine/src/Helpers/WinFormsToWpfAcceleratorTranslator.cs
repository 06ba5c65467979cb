using System.Text;

namespace Telerik.VSX.WizardEngine.Helpers
{
    /// <summary>
    /// Turns a Windows Forms caption into WPF access-key form: the access key marker '&amp;'
    /// becomes '_', a doubled "&amp;&amp;" is a plain '&amp;', and a plain '_' is doubled so WPF
    /// shows it.
    /// </summary>
    public static class WinFormsToWpfAcceleratorTranslator
    {
        /// <summary>
        /// For example "&amp;Save &amp;&amp; close_all" gives "_Save &amp; close__all".
        /// </summary>
        public static string TranslateAccelerators(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            var result = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '&')
                {
                    if (i + 1 < text.Length && text[i + 1] == '&')
                    {
                        result.Append('&');
                        i++;
                    }
                    else
                    {
                        result.Append('_');
                    }
                }
                else if (c == '_')
                {
                    result.Append("__");
                }
                else
                {
                    result.Append(c);
                }
            }

            return result.ToString();
        }
    }
}

/*
 * Replaces the captions for the Cancel and OK ids with Return and Continue, and hands every other
 * id to the base provider's lookup.
 */
namespace WinFormsConverterUI
{
    public class DialogMessageLocalizationProvider : Telerik.WinControls.RadMessageLocalizationProvider
    {
        public override string GetLocalizedString(string id)
        {
            switch (id)
            {
                case "Cancel":
                    return "Return";
                case "OK":
                    return "Continue";
                default:
                    return base.GetLocalizedString(id);
            }
        }
    }
}

/*
 * Check box state that is always enabled and has no disabled explanation text.
 */
namespace Telerik.VSX.Models
{
    public class EnabledCheckBoxState : ICheckBoxState
    {
        public bool IsEnabled()
        {
            return true;
        }

        public string GetDisabledText()
        {
            return string.Empty;
        }
    }
}

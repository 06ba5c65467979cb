// Stand-in for Telerik.WinControls.Enumerations.ToggleState of the vendor's WinForms core assembly.
namespace Telerik.WinControls.Enumerations
{
    public enum ToggleState
    {
        Off,
        On,
        Indeterminate,
    }
}

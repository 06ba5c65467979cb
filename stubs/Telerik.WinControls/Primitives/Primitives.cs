// Stand-in for the check-mark, check, border and fill primitives (Telerik.WinControls.Primitives) of
// the vendor's WinForms core assembly: elements that hold the look of a check box's parts.
namespace Telerik.WinControls.Primitives
{
    public class CheckPrimitive : VisualElement
    {
        public bool UseFixedCheckSize { get; set; } = true;
    }

    public class BorderPrimitive : VisualElement
    {
    }

    public class FillPrimitive : VisualElement
    {
    }

    public class CheckMarkPrimitive : VisualElement
    {
        public CheckMarkPrimitive()
        {
            this.CheckElement = new CheckPrimitive();
            this.Border = new BorderPrimitive();
            this.Fill = new FillPrimitive();
        }

        public CheckPrimitive CheckElement { get; private set; }

        public BorderPrimitive Border { get; private set; }

        public FillPrimitive Fill { get; private set; }
    }
}

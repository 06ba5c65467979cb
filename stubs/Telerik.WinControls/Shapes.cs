// Stand-in for Telerik.WinControls.ElementShape and RoundRectShape of the vendor's WinForms core
// assembly: the shape of an element, a rectangle with round corners of the given radius.
using System.ComponentModel;

namespace Telerik.WinControls
{
    public abstract class ElementShape : Component
    {
    }

    public class RoundRectShape : ElementShape
    {
        public RoundRectShape(int radius)
        {
            this.Radius = radius;
        }

        public RoundRectShape(IContainer container)
            : this(5)
        {
            container.Add(this);
        }

        public int Radius { get; set; }
    }
}

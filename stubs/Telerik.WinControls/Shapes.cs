// Stand-in for Telerik.WinControls.ElementShape and RoundRectShape of the vendor's WinForms core
// assembly: a shape outlines a rectangle, a round one with corners of the given radius.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Telerik.WinControls
{
    public abstract class ElementShape : Component
    {
        public abstract GraphicsPath CreatePath(Rectangle bounds);
    }

    public class RoundRectShape : ElementShape
    {
        public RoundRectShape()
            : this(5)
        {
        }

        public RoundRectShape(int radius)
        {
            this.Radius = radius;
        }

        public RoundRectShape(IContainer container)
            : this()
        {
            container.Add(this);
        }

        public int Radius { get; set; }

        public override GraphicsPath CreatePath(Rectangle bounds)
        {
            var path = new GraphicsPath();
            int d = System.Math.Min(this.Radius * 2, System.Math.Min(bounds.Width, bounds.Height));
            if (d <= 0)
            {
                path.AddRectangle(bounds);
                return path;
            }

            path.AddArc(bounds.Left, bounds.Top, d, d, 180, 90);
            path.AddArc(bounds.Right - d, bounds.Top, d, d, 270, 90);
            path.AddArc(bounds.Right - d, bounds.Bottom - d, d, d, 0, 90);
            path.AddArc(bounds.Left, bounds.Bottom - d, d, d, 90, 90);
            path.CloseFigure();
            return path;
        }
    }
}

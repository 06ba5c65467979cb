// Stand-in for Telerik.WinControls.RadElement, RadProperty and ValueResetFlags of the vendor's WinForms
// core assembly: an element keeps the values set on it by property; ResetValue drops a local value,
// so the control that shows the element falls back on its own look.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    /// <summary>
    /// Names a value an element can hold, with the value it has when none is set.
    /// </summary>
    public class RadProperty
    {
        public RadProperty(string name, object defaultValue)
        {
            this.Name = name;
            this.DefaultValue = defaultValue;
        }

        public string Name { get; private set; }

        public object DefaultValue { get; private set; }
    }

    [System.Flags]
    public enum ValueResetFlags
    {
        None = 0,
        Local = 1,
    }

    public enum GradientStyles
    {
        Linear,
        Solid,
    }

    public enum ElementVisibility
    {
        Visible,
        Hidden,
        Collapsed,
    }

    public class RadElement
    {
        public static readonly RadProperty VisibilityProperty = new RadProperty("Visibility", ElementVisibility.Visible);
        public static readonly RadProperty PaddingProperty = new RadProperty("Padding", Padding.Empty);
        public static readonly RadProperty MinSizeProperty = new RadProperty("MinSize", Size.Empty);
        public static readonly RadProperty ShapeProperty = new RadProperty("Shape", null);

        private readonly Dictionary<RadProperty, object> localValues = new Dictionary<RadProperty, object>();

        public ElementVisibility Visibility
        {
            get { return (ElementVisibility)this.GetValue(VisibilityProperty); }
            set { this.SetValue(VisibilityProperty, value); }
        }

        public Padding Padding
        {
            get { return (Padding)this.GetValue(PaddingProperty); }
            set { this.SetValue(PaddingProperty, value); }
        }

        public Size MinSize
        {
            get { return (Size)this.GetValue(MinSizeProperty); }
            set { this.SetValue(MinSizeProperty, value); }
        }

        public ElementShape Shape
        {
            get { return (ElementShape)this.GetValue(ShapeProperty); }
            set { this.SetValue(ShapeProperty, value); }
        }

        public object GetValue(RadProperty property)
        {
            object value;
            return this.localValues.TryGetValue(property, out value) ? value : property.DefaultValue;
        }

        public void SetValue(RadProperty property, object value)
        {
            this.localValues[property] = value;
            this.OnPropertyChanged(property);
        }

        /// <summary>
        /// Drops the local value, so the property reads its default again.
        /// </summary>
        public void ResetValue(RadProperty property, ValueResetFlags flags)
        {
            if ((flags & ValueResetFlags.Local) != 0 && this.localValues.Remove(property))
            {
                this.OnPropertyChanged(property);
            }
        }

        /// <summary>
        /// Called after a value is set or reset; the element's control shows the new value.
        /// </summary>
        protected virtual void OnPropertyChanged(RadProperty property)
        {
        }
    }

    /// <summary>
    /// An element with colours and a font. An empty colour or a null font means: the control's own.
    /// </summary>
    public class VisualElement : RadElement
    {
        public static readonly RadProperty BackColorProperty = new RadProperty("BackColor", Color.Empty);
        public static readonly RadProperty ForeColorProperty = new RadProperty("ForeColor", Color.Empty);
        public static readonly RadProperty FontProperty = new RadProperty("Font", null);

        public Color BackColor
        {
            get { return (Color)this.GetValue(BackColorProperty); }
            set { this.SetValue(BackColorProperty, value); }
        }

        public Color ForeColor
        {
            get { return (Color)this.GetValue(ForeColorProperty); }
            set { this.SetValue(ForeColorProperty, value); }
        }

        public Font Font
        {
            get { return (Font)this.GetValue(FontProperty); }
            set { this.SetValue(FontProperty, value); }
        }
    }

    /// <summary>
    /// The elements of a control, found by where they are shown.
    /// </summary>
    public class ComponentThemableElementTree
    {
        private readonly System.Func<Point, RadElement> hitTest;

        public ComponentThemableElementTree(System.Func<Point, RadElement> hitTest)
        {
            this.hitTest = hitTest;
        }

        /// <summary>
        /// The element shown at a point of the control's client area, or null.
        /// </summary>
        public RadElement GetElementAtPoint(Point point)
        {
            return this.hitTest(point);
        }
    }
}

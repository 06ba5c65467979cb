// Stand-in for Telerik.WinControls.UI.Data.PositionChangedEventArgs of the vendor's WinForms controls
// assembly: the new position of a list's current item.
using System;

namespace Telerik.WinControls.UI.Data
{
    public class PositionChangedEventArgs : EventArgs
    {
        public PositionChangedEventArgs(int position)
        {
            this.Position = position;
        }

        public int Position { get; private set; }
    }

    public delegate void PositionChangedEventHandler(object sender, PositionChangedEventArgs e);
}

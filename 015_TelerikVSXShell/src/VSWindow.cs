using System;
using System.Drawing;
using Microsoft.VisualStudio.PlatformUI;

namespace Telerik.VSX.Shell
{
    /// <summary>
    /// A dialog window themed by Visual Studio, which the wizards' windows derive from. Its
    /// scaling coefficient is the screen's DPI over the standard 96.
    /// </summary>
    public class VSWindow : DialogWindow, IVSWindow, IScallableWindow
    {
        private const double StandardDpi = 96d;

        public double ScalingCoefficient
        {
            get
            {
                using (var graphics = Graphics.FromHwnd(IntPtr.Zero))
                {
                    return graphics.DpiX / StandardDpi;
                }
            }
        }
    }
}

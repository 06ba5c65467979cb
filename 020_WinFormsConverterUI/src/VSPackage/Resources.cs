using System.Drawing;

namespace Telerik.WinControls.Converter.VSPackage
{
    /// <summary>
    /// The converter's images.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap waitingIndicator16x;

        /// <summary>
        /// Shown beside the file being converted: a blank 16x16 placeholder.
        /// </summary>
        public static Bitmap WaitingIndicator16x
        {
            get
            {
                if (waitingIndicator16x == null)
                {
                    waitingIndicator16x = new Bitmap(16, 16);
                }

                return waitingIndicator16x;
            }
        }
    }
}

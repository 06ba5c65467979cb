// Stands in for System.Windows.Application of WPF's PresentationFramework, which Mono lacks.
// The Visual Studio shell's ThreadHelper reads Application.Current to find the UI dispatcher;
// no WPF application runs in the stand-in host, so there is none.
namespace System.Windows
{
    /// <summary>
    /// The WPF application object; only its Current property is called.
    /// </summary>
    public class Application : System.Windows.Threading.DispatcherObject
    {
        /// <summary>
        /// No WPF application runs here, so this is always null.
        /// </summary>
        public static Application Current
        {
            get { return null; }
        }
    }
}

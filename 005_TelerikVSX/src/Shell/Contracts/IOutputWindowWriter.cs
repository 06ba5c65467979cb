using System.Threading.Tasks;

namespace Telerik.VSX.Shell.Contracts
{
    /// <summary>
    /// Writes to the extension's pane of the Visual Studio output window.
    /// </summary>
    public interface IOutputWindowWriter
    {
        Task ShowWindowAsync();

        void WriteLine(string text);
    }
}

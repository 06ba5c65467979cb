using System.Threading.Tasks;

namespace Telerik.VSX.Shell.Contracts
{
    /// <summary>
    /// Writes lines to the extension's pane of the Output window.
    /// </summary>
    public interface IOutputWindowWriter
    {
        Task ShowWindowAsync();

        void WriteLine(string text);
    }
}

using System;

namespace Telerik.VSX.WizardEngine.Helpers
{
    /// <summary>
    /// Carries the path a file selector now shows.
    /// </summary>
    public class FileChangedEventArgs : EventArgs
    {
        public FileChangedEventArgs(string path)
        {
            this.Path = path;
        }

        public string Path { get; private set; }
    }
}

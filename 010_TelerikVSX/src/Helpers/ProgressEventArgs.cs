namespace Telerik.VSX.Helpers
{
    using System;

    /// <summary>
    /// ProgressPercentage is taken as given and is not clamped to 0–100.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        public int ProgressPercentage { get; set; }

        public string ProgressText { get; set; }

        public ProgressEventArgs(string progressText, int progressPercentage)
        {
            this.ProgressText = progressText;
            this.ProgressPercentage = progressPercentage;
        }
    }
}

namespace Telerik.VSX.WebServices.DownloadsService.DataModels
{
    /// <summary>
    /// The version of a release: its number (as System.Version reads it, e.g. "2024.1.312") and
    /// the title shown to users.
    /// </summary>
    public class ReleaseVersion
    {
        public string SemanticVersion { get; set; }

        public string Title { get; set; }
    }
}

namespace Telerik.VSX.WebServices.DownloadsService.DataModels
{
    /// <summary>
    /// Marks the data of an event that the downloads service logs; it is sent as it serializes.
    /// </summary>
    public interface ILogEventData
    {
    }
}

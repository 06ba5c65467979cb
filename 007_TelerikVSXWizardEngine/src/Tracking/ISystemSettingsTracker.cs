namespace Telerik.VSX.WizardEngine.Tracking
{
    /// <summary>
    /// Reports the display settings of the machine a wizard runs on.
    /// </summary>
    public interface ISystemSettingsTracker
    {
        void TrackDisplays();
    }
}

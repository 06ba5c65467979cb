namespace Telerik.VSX.WizardEngine.Tracking
{
    /// <summary>
    /// This is an empty implementation of the ISystemSettingsTracker interface.
    /// </summary>
    public class SystemSettingsTrackerMock : ISystemSettingsTracker
    {
        /// <summary>
        /// Does nothing, for wizards that collect no display settings.
        /// </summary>
        public void TrackDisplays()
        {
        }
    }
}

/*
 * WinForms user settings kept in the base class's keyed store. Three properties read and write
 * through GetValue and SetValue under fixed setting ids, and each has its own default.
 * ShouldUseInternalBuilds is fixed to false and ignores writes. Only ShouldCheckForOnlineUpdates
 * carries a UserSettingInfo attribute, which places it in this group under the Notifications
 * subgroup.
 */
using Telerik.VSX.UserSettings;


namespace Telerik.WinControls.VSX.UserSettings
{
    internal class UserSettings : Telerik.VSX.UserSettings.GeneralUserSettings
    {
        private const string GroupName = "WinForms";
        
        /// <summary>
        /// Each value is read and written under its id, so a getter and its setter must use the
        /// same constant.
        /// </summary>
        private const string LastSelectedMiscAssemblySettingId = "WinControlsLastSelectedMiscAssembly";

        private const string PerProductUpdateCheckIntervalSettingId = "WinControlsPerProductUpdateCheckInterval";
        private const string ShouldCheckForOnlineUpdatesSettingId = "WinControlsShouldCheckForOnlineUpdates";

        #region Public members

        public override string LastSelectedMiscAssembly
        {
            get
            {
                // Defaults to an empty string when nothing is stored under the id.
                return base.GetValue<string>(LastSelectedMiscAssemblySettingId, string.Empty);
            }
            set
            {
                base.SetValue(LastSelectedMiscAssemblySettingId, value);
            }
        }

        public override int PerProductUpdateCheckInterval
        {
            get
            {
                // Defaults to 1 when nothing is stored under the id.
                return base.GetValue(PerProductUpdateCheckIntervalSettingId, 1);
            }
            set
            {
                base.SetValue(PerProductUpdateCheckIntervalSettingId, value);
            }
        }

        [UserSettingInfo(ShouldCheckForOnlineUpdatesSettingId, "Show me a message when a newer version is available on www.vendor.example", GroupName, true, SortOrder = 0, SubGroupName = "Notifications")]
        public override bool ShouldCheckForOnlineUpdates
        {
            get
            {
                // Defaults to true, so update checks are on until a user turns them off.
                return base.GetValue<bool>(ShouldCheckForOnlineUpdatesSettingId, true);
            }
            set
            {
                base.SetValue(ShouldCheckForOnlineUpdatesSettingId, value);
            }
        }

        public override bool ShouldUseInternalBuilds
        {
            get
            {
                // Fixed to false, and any value assigned is discarded.
                return false;
            }
            set
            {
            }
        }
        #endregion
    }
}

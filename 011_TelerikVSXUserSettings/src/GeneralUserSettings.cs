/*
 * Adds abstract settings for per-product update checks, online update messages, internal builds
 * and the last selected miscellaneous assembly. Storage and any descriptive attributes are left to
 * derived classes. Those classes can use the protected constants as defaults, labels, subgroup
 * names and sort positions.
 */
using System;

namespace Telerik.VSX.UserSettings
{
    public abstract class GeneralUserSettings : CommonUserSettings
    {
        protected const int PerProductUpdateCheckIntervalDefaultValue = 1;
        protected const bool ShouldCheckForOnlineUpdatesDefaultValue = true;
        protected const string ShouldCheckForOnlineUpdatesSettingDescription = "Show me a message when a newer version is available on www.telerik.example";
        protected const bool ShouldUseInternalBuildsDefaultValue = false;
        protected const string NotificationsSubGroupName = "Notifications";
        protected const string LatestVersionRetrievalSubGroupName = "Latest version retrieval";
        protected const string ShouldUseInternalBuildsSettingDescription = "Include Internal builds in Latest Version update and retrieval";
        protected const int ShouldCheckForOnlineUpdatesSortOrder = 0;
        protected const int ShouldUseInternalBuildsSortOrder = 1;

        /// <summary>
        /// This always returns false and has no setter, so it is never stored or described.
        /// </summary>
        public bool ShouldUseBetaReleases
        {
            get { return false; }
        }

        public abstract string LastSelectedMiscAssembly { get; set; }
        public abstract int PerProductUpdateCheckInterval { get; set; }
        public abstract bool ShouldCheckForOnlineUpdates { get; set; }
        public abstract bool ShouldUseInternalBuilds { get; set; }
    }
}

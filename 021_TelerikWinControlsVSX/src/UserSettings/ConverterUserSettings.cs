/*
 * Settings object whose overrides ignore storage. Every getter returns a fixed value: an empty
 * string, zero, false and false. Every setter drops the value it is given, so nothing written
 * through these properties can be read back.
 */
using Telerik.WinControls.VSX.UserSettings;
using Telerik.VSX.Internal.Assembly;

namespace Telerik.WinControls.VSX.UserSettings
{
    internal class ConverterUserSettings : Telerik.VSX.UserSettings.GeneralUserSettings
    {
        #region Public members

        public override string LastSelectedMiscAssembly
        {
            get
            {
                return string.Empty;
            }
            set
            {
            }
        }

        public override int PerProductUpdateCheckInterval
        {
            get
            {
                // Zero is returned whatever value was assigned before.
                return 0;
            }
            set
            {
                
            }
        }

        public override bool ShouldCheckForOnlineUpdates
        {
            get
            {
                // Online update checks always read as off for this settings object.
                return false;
            }
            set
            {
                
            }
        }

        public override bool ShouldUseInternalBuilds
        {
            get
            {
                return false;
            }
            set
            {
                
            }
        }   
        #endregion
    }
}

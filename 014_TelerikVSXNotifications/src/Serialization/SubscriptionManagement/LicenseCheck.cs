/*
 * Base for license check records, storing when the user was last warned.
 */
using System;

namespace Telerik.VSX.Notifications.Serialization.SubscriptionManagement
{
    public abstract class LicenseCheck
    {
        [System.Xml.Serialization.XmlAttribute]
        public DateTime LastWarned { get; set; }
    }
}

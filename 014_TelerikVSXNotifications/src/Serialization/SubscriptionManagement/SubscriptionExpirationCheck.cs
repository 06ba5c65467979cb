/*
 * A last-warned record for one subscription, identified by its license name.
 */
namespace Telerik.VSX.Notifications.Serialization.SubscriptionManagement
{
    public class SubscriptionExpirationCheck : LicenseCheck
    {
        [System.Xml.Serialization.XmlAttribute]
        public string LicenseName { get; set; }
    }
}

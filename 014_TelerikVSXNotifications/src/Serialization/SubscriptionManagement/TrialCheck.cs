/*
 * A last-warned record for one trial, identified by product code.
 */
namespace Telerik.VSX.Notifications.Serialization.SubscriptionManagement
{
    public class TrialCheck : LicenseCheck
    {
        [System.Xml.Serialization.XmlAttribute]
        public string ProductCode { get; set; }
    }
}

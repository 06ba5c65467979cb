/*
 * Serializes a flat list of per-product checks as repeated Check elements. GetCheck returns the
 * first entry whose Product matches exactly, with case counting, or null when none does. Entries
 * with the same product after the first are never returned.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Telerik.VSX.Notifications.Serialization.SolutionUpdateManagement
{
    public class OnlineUpdateChecks
    {
        [XmlElement("Check")]
        public List<PerProductCheck> Checks { get; set; }

        public OnlineUpdateChecks()
        {
            Checks = new List<PerProductCheck>();
        }

        public PerProductCheck GetCheck(string productCode)
        {
            foreach (var check in Checks)
            {
                if (check.Product == productCode)
                {
                    return check;
                }
            }

            return null;
        }
    }
}

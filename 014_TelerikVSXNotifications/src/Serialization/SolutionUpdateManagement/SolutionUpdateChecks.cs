/*
 * Serializes per-solution checks as repeated Check elements and looks one up by solution and
 * product. Both are compared with the invariant culture, ignoring case, so solution paths that
 * differ only in letter case share one record. The first match wins, and null means no match.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Telerik.VSX.Notifications.Serialization.SolutionUpdateManagement
{
    public class SolutionUpdateChecks
    {
        [XmlElement("Check")]
        public List<PerSolutionCheck> Checks { get; set; }

        public SolutionUpdateChecks()
        {
            Checks = new List<PerSolutionCheck>();
        }

        public PerSolutionCheck GetCheck(string solutionFullName, string productCode)
        {
            foreach (var check in Checks)
            {
                if (check.Solution.Equals(solutionFullName, StringComparison.InvariantCultureIgnoreCase) && check.Product.Equals(productCode, StringComparison.InvariantCultureIgnoreCase))
                {
                    return check;
                }
            }

            return null;
        }
    }
}

/*
 * A check record keyed by both solution path and product code, which SolutionUpdateChecks.GetCheck
 * matches as a pair. Its full constructor sets the time with SetLastChecked after the base default
 * has run.
 */
using System;
using System.Xml.Serialization;

namespace Telerik.VSX.Notifications.Serialization.SolutionUpdateManagement
{
    public class PerSolutionCheck : Check
    {
        [XmlAttribute]
        public string Solution { get; set; }

        [XmlAttribute]
        public string Product { get; set; }

        public PerSolutionCheck()
        {
        }

        public PerSolutionCheck(string solutionFullName, string productCode, DateTime lastChecked)
        {
            this.Solution = solutionFullName;
            this.Product = productCode;

            this.SetLastChecked(lastChecked);
        }
    }
}

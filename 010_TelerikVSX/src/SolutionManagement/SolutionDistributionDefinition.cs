/*
 * XML form of a solution distribution, with a Distribution root that holds the version text, the
 * trial flag and a Dependencies list of project GUIDs.
 */
namespace Telerik.VSX.SolutionManagement
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRootAttribute("Distribution")]
    public class SolutionDistributionDefinition
    {
        [XmlElement("Version")]
        public string VersionString { get; set; }
        [XmlElement("Trial")]
        public bool IsTrial { get; set; }
        [XmlArray("Dependencies")]
        [XmlArrayItem("Project")]
        public HashSet<Guid> DependentProjects { get; set; }
    }
}

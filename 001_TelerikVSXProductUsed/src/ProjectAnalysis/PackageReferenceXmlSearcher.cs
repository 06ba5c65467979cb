/*
 * Loads a project file as XML and reports whether any PackageReference element has an Include
 * attribute equal to the given name, ignoring case.
 */
using System.IO;
using System.Xml;

namespace Telerik.VSX.ProductUsed.ProjectAnalysis
{
    internal class PackageReferenceXmlSearcher : IPackageReferenceXmlSearcher
    {
        private const string PackageReferenceElement = "PackageReference";
        private const string IncludeAttribute = "Include";
        public bool CheckPackageReferenceAvailable(string name, FileInfo projFile)
        {
            XmlDocument projDef = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while the file loads. A
            // malformed file still makes Load throw.
            projDef.XmlResolver = null;
            projDef.Load(projFile.FullName);

            foreach (var node in projDef.GetElementsByTagName(PackageReferenceElement))
            {
                // Elements without an Include attribute are skipped, and the first match ends the
                // scan.
                if (node is XmlNode packageNode && packageNode.Attributes[IncludeAttribute] != null && string.Compare(name, packageNode.Attributes[IncludeAttribute].Value, true) == 0)
                {
                    return true;
                }
            }

            return false;
        }
    }
}

/*
 * Returns the local names of all descendant elements whose namespace URI contains the given text,
 * so a partial namespace string also matches. The query is deferred until it is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Telerik.VSX.ProductUsed.SourceCodeAnalysis
{
    internal class XmlElementsParser : IXmlElementsParser
    {
        public IEnumerable<string> GetElementsByNamespace(XDocument xdoc, string nameSpace)
        {
            return xdoc.Descendants()
            .Where(e => e.Name.NamespaceName.Contains(nameSpace))
            .Select(e => e.Name.LocalName);
        }
    }
}

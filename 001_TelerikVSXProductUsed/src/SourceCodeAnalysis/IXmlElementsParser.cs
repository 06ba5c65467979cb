/*
 * Returns the names of elements in an XML document that belong to a given namespace.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Telerik.VSX.ProductUsed.SourceCodeAnalysis
{
    public interface IXmlElementsParser
    {
        IEnumerable<string> GetElementsByNamespace(XDocument xdoc, string nameSpace);
    }
}

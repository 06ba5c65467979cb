/*
 * Turns a document into the list of component usage records found in it.
 */
using System.Collections.Generic;
using System.IO;
using Telerik.CallHome.OpenAPI.Model;

namespace Telerik.VSX.ProductUsed.SourceCodeAnalysis
{
    public interface IComponentArgsParser
    {
        IList<ComponentUsedArgs> Parse(FileInfo document);
    }
}

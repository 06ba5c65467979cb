/*
 * Turns a document into the list of feature usage records found in it.
 */
using System.Collections.Generic;
using System.IO;
using Telerik.CallHome.OpenAPI.Model;

namespace Telerik.VSX.ProductUsed.SourceCodeAnalysis
{
    public interface IFeatureUsedArgsParser
    {
        IList<FeatureUsedArgs> Parse(FileInfo document);
    }
}

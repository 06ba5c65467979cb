/*
 * Contract for producing unfolded output for each configured template file.
 */
using System.Collections.Generic;
using Telerik.VSX.TextTemplating.Configuration;

namespace Telerik.VSX.TextTemplating
{
    internal interface ITemplateUnfolder
    {
        IDictionary<FileInfo, IUnfoldedFile> UnfoldTemplateFiles();
    }
}

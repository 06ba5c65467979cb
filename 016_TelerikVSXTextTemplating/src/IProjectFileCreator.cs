/*
 * Contract for writing unfolded files into the project, keyed by their configuration entries.
 */
using System.Collections.Generic;
using Telerik.VSX.TextTemplating.Configuration;

namespace Telerik.VSX.TextTemplating
{
    internal interface IProjectFileCreator
    {
        void CreateFiles(IDictionary<FileInfo, IUnfoldedFile> files);
    }
}

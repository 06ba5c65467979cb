/*
 * Sets up the Telerik XAML parser for WinUI controls. It uses a new FileSystem unless one is
 * passed in and looks for elements in the Telerik.UI.Xaml.Controls and Telerik.Core namespaces.
 */
using System.Collections.Generic;
using Telerik.CallHome;
using Telerik.CallHome.OpenAPI.Model;
using Telerik.VSX.ProductUsed.System;

namespace Telerik.VSX.ProductUsed.SourceCodeAnalysis
{
    public class WinUIParser : TelerikXamlParser
    {
        public WinUIParser(IProjectContext context) : this(context, new FileSystem())
        {
        }

        public WinUIParser(IProjectContext context, IFileSystem fileSystem)
            : base(context, new XmlElementsParser(), fileSystem, ProductCode.WinUIControls, new List<string>() { "Telerik.UI.Xaml.Controls", "Telerik.Core" })
        {
        }
    }
}

/*
 * Configures the shared Telerik XAML parser for MAUI markup: the two-argument constructor passes
 * an XmlElementsParser, ProductCode.KendoUiForMaui and a single XAML namespace URI, and the
 * one-argument constructor adds a new FileSystem.
 */
using System.Collections.Generic;
using Telerik.CallHome.OpenAPI.Model;
using Telerik.VSX.ProductUsed.ProjectAnalysis;
using Telerik.VSX.ProductUsed.System;

namespace Telerik.VSX.ProductUsed.SourceCodeAnalysis
{
    public class MauiParser : TelerikXamlParser
    {
        public MauiParser(IProjectContext context) : this(context, new FileSystem()) { }
        public MauiParser(IProjectContext context, IFileSystem fileSystem) : base(context, new XmlElementsParser(), fileSystem, ProductCode.KendoUiForMaui, new List<string> { "http://schemas.telerik.com/2022/xaml/maui" }) { }
    }
}

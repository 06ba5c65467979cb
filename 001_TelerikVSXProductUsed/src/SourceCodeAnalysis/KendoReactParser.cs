/*
 * Detects KendoReact usage in .ts, .tsx, .js and .jsx files by running three import patterns
 * through ComponentArgsParserHelper.FindComponents and concatenating the results in pattern order.
 * All entries are tagged KendoUiForReact and named by
 * ComponentArgsParserHelper.FormatKendoWidgetName, and the constructor hands the base a
 * KendoReactProjectPrerequisite.
 */
using System.Collections.Generic;
using Telerik.CallHome.OpenAPI.Model;
using Telerik.VSX.ProductUsed.ProjectAnalysis;
using Telerik.VSX.ProductUsed.System;

namespace Telerik.VSX.ProductUsed.SourceCodeAnalysis
{
    /// <summary>
    /// Provides functionality for extracting component arguments that are inside a TypeScript or JavaScript project.
    /// </summary>
    public class KendoReactParser : ComponentArgsParserBase
    {
        public KendoReactParser(IProjectContext context) : this(context, new FileSystem())
        {
        }

        /// <summary>
        /// Protected rather than private, so derived parsers can read the same list.
        /// </summary>
        protected readonly IList<string> validDocumentExtensions = new List<string>()
        {
            ".ts", ".tsx", ".js", ".jsx"
        };

        public KendoReactParser(IProjectContext context, IFileSystem fileSystem) : base(new List<IPrerequisite>() { new KendoReactProjectPrerequisite(context, fileSystem) }, context, fileSystem)
        {
        }

        /// <summary>
        /// Gets valid extensions for telerik document format <see cref="ValidExtensions"/> document.
        /// </summary>
        protected override IList<string> ValidDocumentExtensions => this.validDocumentExtensions;

        protected override IList<ComponentUsedArgs> Parse(string content)
        {
            List<ComponentUsedArgs> componentsUsed = new List<ComponentUsedArgs>();

            // ES imports from @progress/kendo-react-<name> packages go to ReactUI, for example {
            // Grid, GridColumn } from '@progress/kendo-react-grid'.
            componentsUsed.AddRange(ComponentArgsParserHelper.FindComponents(content, @"{(?<widgets>[a-zA-Z,\s]+)}\s+from\s+[""']@progress\/kendo-react-[a-z]+", ProductCode.KendoUiForReact, ComponentSuite.ReactUI, ComponentArgsParserHelper.FormatKendoWidgetName));
            // ES imports from @progress/kendo-<name>-react packages go to ReactFunctional. A
            // kendo-react-grid package does not fit this shape, so one import is never counted by
            // both patterns.
            componentsUsed.AddRange(ComponentArgsParserHelper.FindComponents(content, @"{(?<widgets>[a-zA-Z,\s]+)}\s+from\s+[""']@progress\/kendo-[a-z]+-react", ProductCode.KendoUiForReact, ComponentSuite.ReactFunctional, ComponentArgsParserHelper.FormatKendoWidgetName));
            // Covers the CommonJS form, such as const { Button } =
            // require('@progress/kendo-buttons-react'), also as ReactFunctional; whitespace is
            // required on both sides of '=', so {Button}=require(...) is not matched.
            componentsUsed.AddRange(ComponentArgsParserHelper.FindComponents(content, @"{(?<widgets>[a-zA-Z,\s]+)}\s+=\s+require\([""']@progress\/kendo-[a-z]+-react", ProductCode.KendoUiForReact, ComponentSuite.ReactFunctional, ComponentArgsParserHelper.FormatKendoWidgetName));

            return componentsUsed;
        }
    }
}

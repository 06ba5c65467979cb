/*
 * Detects Kendo UI for Vue usage in .vue files with two import patterns passed to
 * ComponentArgsParserHelper.FindComponents, both tagged KendoUiForVue and VueUI and named by
 * FormatKendoWidgetName; the base receives an empty prerequisite list.
 */
using System.Collections.Generic;
using Telerik.CallHome.OpenAPI.Model;
using Telerik.VSX.ProductUsed.ProjectAnalysis;
using Telerik.VSX.ProductUsed.System;

namespace Telerik.VSX.ProductUsed.SourceCodeAnalysis
{
    /// <summary>
    /// Provides functionality for extracting component arguments that are inside a Vue project.
    /// </summary>
    public class KendoVueParser : ComponentArgsParserBase
    {
        public KendoVueParser(IProjectContext context) : this(context, new FileSystem())
        {
        }

        protected readonly IList<string> validDocumentExtensions = new List<string>()
        {
            ".vue"
        };

        public KendoVueParser(IProjectContext context, IFileSystem fileSystem) : base(new List<IPrerequisite>(), context, fileSystem)
        {
        }

        /// <summary>
        /// Gets valid extensions for telerik document format <see cref="ValidExtensions"/> document.
        /// </summary>
        protected override IList<string> ValidDocumentExtensions => this.validDocumentExtensions;

        protected override IList<ComponentUsedArgs> Parse(string content)
        {
            List<ComponentUsedArgs> componentsUsed = new List<ComponentUsedArgs>();

            // The pattern is unanchored after kendo-vue, so it covers any package whose name
            // starts that way, such as '@progress/kendo-vue-grid'.
            componentsUsed.AddRange(ComponentArgsParserHelper.FindComponents(content, @"{(?<widgets>[a-zA-Z,\s]+)}\s+from\s+[""']@progress\/kendo-vue", ProductCode.KendoUiForVue, ComponentSuite.VueUI, ComponentArgsParserHelper.FormatKendoWidgetName));
            // Covers @progress/kendo-<name>-vue packages. A name such as kendo-vue-grid does not
            // fit here, because the letters after kendo- would have to be followed by -vue.
            componentsUsed.AddRange(ComponentArgsParserHelper.FindComponents(content, @"{(?<widgets>[a-zA-Z,\s]+)}\s+from\s+[""']@progress\/kendo-[a-z]+-vue", ProductCode.KendoUiForVue, ComponentSuite.VueUI, ComponentArgsParserHelper.FormatKendoWidgetName));

            return componentsUsed;
        }
    }
}

/*
 * Finds Html.Kendo() widget calls in view text and reports each one as an ASP.NET Core component
 * usage. Construction gives the base parser a single AspNetCoreProjectPrerequisite built from the
 * same context, file system and package searcher. When those are not passed, it fills in default
 * FileSystem and PackageReferenceXmlSearcher instances. Parse does the text work alone: it matches
 * KendoMvcRegex, normalises each captured name and returns one entry per match, so a widget used
 * twice is listed twice.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Telerik.CallHome;
using Telerik.CallHome.OpenAPI.Model;
using Telerik.VSX.ProductUsed.ProjectAnalysis;
using Telerik.VSX.ProductUsed.System;

namespace Telerik.VSX.ProductUsed.SourceCodeAnalysis
{
    public class AspNetCoreComponentsParser : ComponentArgsParserBase
    {
        #region Const

        private const string RegexFormat = Constants.KendoMvcRegex;

        /// <summary>
        /// The ValidDocumentExtensions override hands out this same list instance, so a change made
        /// through the property changes this field.
        /// </summary>
        protected readonly IList<string> validDocumentExtensions = new List<string> { ".cshtml", ".aspx", ".ascx" };

        #endregion

        #region Cctor

        public AspNetCoreComponentsParser(IProjectContext context) : this(context, new FileSystem())
        {
        }

        public AspNetCoreComponentsParser(IProjectContext context, IFileSystem fileSystem) : this(context, fileSystem, new PackageReferenceXmlSearcher())
        {
        }

        public AspNetCoreComponentsParser(IProjectContext context, IFileSystem fileSystem, IPackageReferenceXmlSearcher packageReferenceXmlSearcher) : base(new List<IPrerequisite>
        {
            new AspNetCoreProjectPrerequisite(context, fileSystem, packageReferenceXmlSearcher)
        }, context, fileSystem)
        {
        }

        #endregion Cctor

        protected override IList<string> ValidDocumentExtensions
        {
            get
            {
                return this.validDocumentExtensions;
            }
        }

        /// <summary>
        /// Example: Html.Kendo().DatePickerFor(m =&gt; m.Date) captures DatePickerFor, loses the
        /// For suffix and becomes kendo.ui.datepicker. Empty content yields an empty list.
        /// </summary>
        protected override IList<ComponentUsedArgs> Parse(string content)
        {
            IList<ComponentUsedArgs> components = new List<ComponentUsedArgs>();

            var matches = Regex.Matches(content, RegexFormat);

            foreach (Match match in matches)
            {
                string widgetName = match.Groups["widget"].ToString();

                widgetName = widgetName.Trim(new char[] { '\"', ' ' });

                if (widgetName.EndsWith(Constants.KendoMvcEditorSuffix, StringComparison.InvariantCultureIgnoreCase))
                {
                    widgetName = widgetName.Substring(0, widgetName.Length - Constants.KendoMvcEditorSuffix.Length);
                }

                // Runs after the suffix strip, so DeferredScripts is dropped whatever its casing.
                if (widgetName.ToLowerInvariant() == Constants.KendoMvcDefferedScripts)
                {
                    continue;
                }

                var componentName = string.Format(Constants.KendoWidgetFormatString, widgetName.Trim().ToLowerInvariant());

                var component = new ComponentUsedArgs
                {
                    ComponentType = componentName,
                    ProductCode = Telerik.CallHome.OpenAPI.Model.ProductCode.ASPNETCore,
                    ProductName = ProductNames.ProductName(Telerik.CallHome.OpenAPI.Model.ProductCode.ASPNETCore),
                    ComponentSuite = ComponentSuite.UIforAspNetCore,
                };

                components.Add(component);
            }

            return components;
        }
    }
}

/*
 * Detects kendo- tag helper elements in view markup and reports each as an ASP.NET Core tag helper
 * component. An empty prerequisite list goes to the base, so no project-level condition is
 * attached here. Instead, CheckIsFileValid gates a file on whether tag helpers are registered,
 * either in the file itself or in the project's Views/_ViewImports.cshtml. Parse then matches
 * ASPNETCoreTagHelpersRegex and emits one entry per match, duplicates included.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Telerik.CallHome;
using Telerik.CallHome.OpenAPI.Model;
using Telerik.VSX.ProductUsed.System;

namespace Telerik.VSX.ProductUsed.SourceCodeAnalysis
{
    public class AspNetCoreTagHelperComponentsParser : ComponentArgsParserBase
    {
        #region Const

        private const string RegexFormat = Constants.ASPNETCoreTagHelpersRegex;

        #endregion

        #region Cctor

        public AspNetCoreTagHelperComponentsParser(IProjectContext context) : this(context, new FileSystem())
        {
        }

        public AspNetCoreTagHelperComponentsParser(IProjectContext context, IFileSystem fileSystem) : base(new List<ProjectAnalysis.IPrerequisite>(), context, fileSystem)
        {
        }

        #endregion Cctor

        protected override IList<ComponentUsedArgs> Parse(string content)
        {
            IList<ComponentUsedArgs> components = new List<ComponentUsedArgs>();

            var matches = Regex.Matches(content, RegexFormat);

            foreach (Match match in matches)
            {
                var widgetName = match.Groups["widget"].ToString();

                // Removing hyphens folds the tag form into one word, so <kendo-date-picker
                // captures date-picker and is reported as kendo.ui.datepicker.
                var componentsToBeCutted = new string[] { "\"", " ", "-"};

                foreach (var part in componentsToBeCutted)
                {
                    widgetName = widgetName.Replace(part, string.Empty);
                }

                var componentName = string.Format(Constants.KendoWidgetFormatString, widgetName.Trim().ToLowerInvariant());

                var component = new ComponentUsedArgs(
                    ProductNames.ProductName(ProductCode.ASPNETCore),
                    ProductCode.ASPNETCore,
                    ComponentSuite.UIforAspNetCoreTagHelpers,
                    componentName
                )
                {
                    ComponentType = componentName,
                    ProductCode = ProductCode.ASPNETCore,
                    ProductName = ProductNames.ProductName(ProductCode.ASPNETCore),
                    ComponentSuite = ComponentSuite.UIforAspNetCoreTagHelpers,
                };
                
                components.Add(component);
            }

            return components;
        }

        protected override bool CheckIsFileValid(FileInfo file)
        {
            //TagHelpers must be enabled
            if (this.FileSystem.ReadAllText(file).ToLower().Contains(Constants.TagHelpersReferenceString.ToLower()))
            {
                return true;
            }

            //TagHelpers are enabled in _ViewImports.cshtml
            var viewsFolderPath = this.FileSystem.PathCombine(this.ProjectContext.ProjectRoot.FullName, Constants.ViewsFolderName);
            var viewImportsPath = this.FileSystem.PathCombine(viewsFolderPath, Constants.ViewImportsFileName);


            var content = this.FileSystem.FileExists(viewImportsPath)
                ? this.FileSystem.ReadAllText(viewImportsPath)
                : string.Empty;

            return content.ToLower().Contains(Constants.TagHelpersReferenceString.ToLower());
        }
    }
}

/*
 * Reports component tags such as <TelerikGrid as Blazor product usage and attaches a
 * BlazorProjectPrerequisite to the base parser. The single-argument constructor supplies default
 * FileSystem and PackageReferenceXmlSearcher instances.
 */
using System;
using System.Collections.Generic;
using Telerik.CallHome.OpenAPI.Model;
using Telerik.VSX.ProductUsed.ProjectAnalysis;
using Telerik.VSX.ProductUsed.System;

namespace Telerik.VSX.ProductUsed.SourceCodeAnalysis
{
    public class BlazorParser : ComponentArgsParserBase
    {
        #region Const

        private const string RegexFormat = Constants.BlazorRegex;
        
        #endregion

        #region Cctor

        public BlazorParser(IProjectContext context) : this(context, new FileSystem(), new PackageReferenceXmlSearcher())
        {
        }

        public BlazorParser(IProjectContext context, IFileSystem fileSystem, IPackageReferenceXmlSearcher packageReferenceXmlSearcher) : base(new List<IPrerequisite>
        {
            new BlazorProjectPrerequisite(context, fileSystem, packageReferenceXmlSearcher)
        }, context, fileSystem)
        {
        }

        #endregion Cctor

        /// <summary>
        /// BlazorRegex captures one name per tag, so each split yields one entry: &lt;TelerikGrid
        /// becomes Grid, and the trimming formatter keeps the name as written.
        /// </summary>
        protected override IList<ComponentUsedArgs> Parse(string content)
        {
            return ComponentArgsParserHelper.FindComponents(content, Constants.BlazorRegex,
                productCode: ProductCode.Blazor,
                componentSuite: ComponentSuite.Blazor,
                nameFormatter: n => n.Trim());
        }
    }
}

using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telerik.CallHome.OpenAPI.Model;
using Telerik.VSX.ProductUsed.ProjectAnalysis;

namespace Telerik.VSX.ProductUsed.SourceCodeAnalysis
{
    /// <summary>
    /// Gives the parsers for a project. The component parser asks every product's parser in turn;
    /// each one answers only for the documents and projects its own prerequisites and extensions
    /// accept, so the records of all products the project uses come back together.
    /// </summary>
    public class ComponentsParserFarctory
    {
        private static readonly ComponentsParserFarctory instance = new ComponentsParserFarctory();

        public static ComponentsParserFarctory Instance
        {
            get
            {
                return ComponentsParserFarctory.instance;
            }
        }

        public IComponentArgsParser GetComponentArgsParser(EnvDTE.Project project)
        {
            return this.GetComponentArgsParser(new FileInfo(project.FullName).Directory);
        }

        public IComponentArgsParser GetComponentArgsParser(DirectoryInfo projectRoot)
        {
            var context = new ProjectContext(projectRoot);
            return new CompositeComponentArgsParser(new List<IComponentArgsParser>
            {
                new BlazorParser(context),
                new AspNetCoreComponentsParser(context),
                new AspNetCoreTagHelperComponentsParser(context),
                new KendoMvcParser(context),
                new KendoAngularJsParser(context),
                new KendoAngular2Parser(context),
                new KendoReactParser(context),
                new KendoVueParser(context),
                new KendoWebParser(context),
                new KendoMvvmParser(context),
                new XamarinParser(context),
                new MauiParser(context),
                new WinUIParser(context),
                new DplParser(context),
            });
        }

        public IFeatureUsedArgsParser GetFeatureUsedArgsParser(DirectoryInfo projectRoot)
        {
            var context = new ProjectContext(projectRoot);
            return new DplFeatureParser(new List<IPrerequisite>(), context, new System.FileSystem());
        }

        private class CompositeComponentArgsParser : IComponentArgsParser
        {
            private readonly IList<IComponentArgsParser> parsers;

            public CompositeComponentArgsParser(IList<IComponentArgsParser> parsers)
            {
                this.parsers = parsers;
            }

            public IList<ComponentUsedArgs> Parse(FileInfo document)
            {
                return this.parsers.SelectMany(p => p.Parse(document)).ToList();
            }
        }
    }
}

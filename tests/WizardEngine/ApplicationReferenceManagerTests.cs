using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Helpers;
using Xunit;

namespace Tests.WizardEngine
{
    public class ApplicationReferenceManagerTests
    {
        /// <summary>A project of Visual Studio's automation model, with only its references.</summary>
        private class Project : EnvDTE.Project, VSLangProj.VSProject
        {
            public readonly References References;
            public Project() { References = new References(); }
            private object VSProject => this;
            string EnvDTE.Project.Name { get => "App"; set => throw null; }
            string EnvDTE.Project.FileName { get => throw null; }
            bool EnvDTE.Project.IsDirty { get => throw null; set => throw null; }
            EnvDTE.Projects EnvDTE.Project.Collection { get => throw null; }
            EnvDTE.DTE EnvDTE.Project.DTE { get => throw null; }
            string EnvDTE.Project.Kind { get => throw null; }
            EnvDTE.ProjectItems EnvDTE.Project.ProjectItems { get => throw null; }
            EnvDTE.Properties EnvDTE.Project.Properties { get => throw null; }
            string EnvDTE.Project.UniqueName { get => throw null; }
            object EnvDTE.Project.Object { get => VSProject; }
            object EnvDTE.Project.get_Extender(string ExtenderName) => throw null;
            object EnvDTE.Project.ExtenderNames { get => throw null; }
            string EnvDTE.Project.ExtenderCATID { get => throw null; }
            string EnvDTE.Project.FullName { get => throw null; }
            bool EnvDTE.Project.Saved { get => throw null; set => throw null; }
            EnvDTE.ConfigurationManager EnvDTE.Project.ConfigurationManager { get => throw null; }
            EnvDTE.Globals EnvDTE.Project.Globals { get => throw null; }
            EnvDTE.ProjectItem EnvDTE.Project.ParentProjectItem { get => throw null; }
            EnvDTE.CodeModel EnvDTE.Project.CodeModel { get => throw null; }
            void EnvDTE.Project.SaveAs(string NewFileName) => throw null;
            void EnvDTE.Project.Save(string FileName) => throw null;
            void EnvDTE.Project.Delete() => throw null;
            VSLangProj.References VSLangProj.VSProject.References { get => References; }
            VSLangProj.BuildManager VSLangProj.VSProject.BuildManager { get => throw null; }
            EnvDTE.DTE VSLangProj.VSProject.DTE { get => throw null; }
            EnvDTE.Project VSLangProj.VSProject.Project { get => throw null; }
            EnvDTE.ProjectItem VSLangProj.VSProject.WebReferencesFolder { get => throw null; }
            string VSLangProj.VSProject.TemplatePath { get => throw null; }
            bool VSLangProj.VSProject.WorkOffline { get => throw null; set => throw null; }
            VSLangProj.Imports VSLangProj.VSProject.Imports { get => throw null; }
            VSLangProj.VSProjectEvents VSLangProj.VSProject.Events { get => throw null; }
            EnvDTE.ProjectItem VSLangProj.VSProject.CreateWebReferencesFolder() => throw null;
            EnvDTE.ProjectItem VSLangProj.VSProject.AddWebReference(string bstrUrl) => throw null;
            void VSLangProj.VSProject.Refresh() => throw null;
            void VSLangProj.VSProject.CopyProject(string bstrDestFolder, string bstrDestUNCPath, VSLangProj.prjCopyProjectOption copyProjectOption, string bstrUsername, string bstrPassword) => throw null;
            void VSLangProj.VSProject.Exec(VSLangProj.prjExecCommand command, int bSuppressUI, object varIn, out object pVarOut) => throw null;
            void VSLangProj.VSProject.GenerateKeyPairFiles(string strPublicPrivateFile, string strPublicOnlyFile) => throw null;
            string VSLangProj.VSProject.GetUniqueFilename(object pDispatch, string bstrRoot, string bstrDesiredExt) => throw null;
        }

        private class References : VSLangProj.References
        {
            public readonly List<Reference> Items = new List<Reference>();

            /// <summary>Visual Studio references an assembly file under its assembly name.</summary>
            private VSLangProj.Reference Added(string path)
            {
                var name = AssemblyName.GetAssemblyName(path);
                var reference = new Reference(this) { Name = name.Name, Path = path, Version = name.Version.ToString() };
                Items.Add(reference);
                return reference;
            }
            EnvDTE.DTE VSLangProj.References.DTE { get => throw null; }
            object VSLangProj.References.Parent { get => throw null; }
            EnvDTE.Project VSLangProj.References.ContainingProject { get => throw null; }
            int VSLangProj.References.Count { get => Items.Count; }
            VSLangProj.Reference VSLangProj.References.Item(object index) => throw null;
            System.Collections.IEnumerator VSLangProj.References.GetEnumerator() => Items.ToList().GetEnumerator();
            VSLangProj.Reference VSLangProj.References.Find(string bstrIdentity) => throw null;
            VSLangProj.Reference VSLangProj.References.Add(string bstrPath) => Added(bstrPath);
            VSLangProj.Reference VSLangProj.References.AddActiveX(string bstrTypeLibGuid, int lMajorVer, int lMinorVer, int lLocaleId, string bstrWrapperTool) => throw null;
            VSLangProj.Reference VSLangProj.References.AddProject(EnvDTE.Project pProject) => throw null;
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => Items.ToList().GetEnumerator();
        }

        private class Reference : VSLangProj.Reference
        {
            public readonly References Owner;
            public string Name, Path = "", Version = "", PublicKeyToken;
            public Reference(References owner) { Owner = owner; }
            EnvDTE.DTE VSLangProj.Reference.DTE { get => throw null; }
            VSLangProj.References VSLangProj.Reference.Collection { get => throw null; }
            EnvDTE.Project VSLangProj.Reference.ContainingProject { get => throw null; }
            string VSLangProj.Reference.Name { get => Name; }
            VSLangProj.prjReferenceType VSLangProj.Reference.Type { get => throw null; }
            string VSLangProj.Reference.Identity { get => throw null; }
            string VSLangProj.Reference.Path { get => Path; }
            string VSLangProj.Reference.Description { get => throw null; }
            string VSLangProj.Reference.Culture { get => ""; }
            int VSLangProj.Reference.MajorVersion { get => throw null; }
            int VSLangProj.Reference.MinorVersion { get => throw null; }
            int VSLangProj.Reference.RevisionNumber { get => throw null; }
            int VSLangProj.Reference.BuildNumber { get => throw null; }
            bool VSLangProj.Reference.StrongName { get => PublicKeyToken != null; }
            EnvDTE.Project VSLangProj.Reference.SourceProject { get => throw null; }
            bool VSLangProj.Reference.CopyLocal { get => throw null; set => throw null; }
            object VSLangProj.Reference.get_Extender(string ExtenderName) => throw null;
            object VSLangProj.Reference.ExtenderNames { get => throw null; }
            string VSLangProj.Reference.ExtenderCATID { get => throw null; }
            string VSLangProj.Reference.PublicKeyToken { get => PublicKeyToken; }
            string VSLangProj.Reference.Version { get => Version; }
            void VSLangProj.Reference.Remove() => Owner.Items.Remove(this);
        }

        private class ProjectWrap : ProjectWrapBase
        {
            public ProjectWrap(EnvDTE.Project project) : base(project) { }
            public override bool IsSupportedProject => true;
            protected override string MainAssemblyName => "xunit.core";
        }

        private class Product : ProductInfo
        {
            public Product() : base("Test Product", "TEST", null, null, null) { }
        }

        private class Context : WizardContext
        {
            public Context(IProjectWrap project) : base(project, null) { }
            public override ProductInfo ProductInfo { get; } = new Product();
        }

        /// <summary>
        /// The project references the main assembly by its strong name (resolved from the GAC), an
        /// old vendor assembly and System; the list asks for the main assembly and a new one, both
        /// as files of a distribution folder.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ReplacesTheChosenReferencesAndKeepsHintPathsWhenAsked(bool ensureHintPaths)
        {
            var distribution = Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "engine-refs-" + Guid.NewGuid().ToString("N")));
            try
            {
                string main = Copy(typeof(FactAttribute).Assembly, distribution.FullName);
                string added = Copy(typeof(Xunit.Abstractions.ITest).Assembly, distribution.FullName);
                var mainName = AssemblyName.GetAssemblyName(main);
                string token = string.Concat(mainName.GetPublicKeyToken().Select(b => b.ToString("x2")));

                var project = new Project();
                var references = project.References;
                references.Items.Add(new Reference(references) { Name = mainName.Name, Version = mainName.Version.ToString(), PublicKeyToken = token });
                references.Items.Add(new Reference(references) { Name = "Vendor.Old", Path = System.IO.Path.Combine(distribution.FullName, "old", "Vendor.Old.dll") });
                references.Items.Add(new Reference(references) { Name = "System", Version = "4.0.0.0", PublicKeyToken = "b77a5c561934e089" });
                var context = new Context(new ProjectWrap(project)) { LogService = new LogService(null) };

                var manager = new ApplicationReferenceManager(context, context.Project, new[] { main, added },
                    info => info.ReferenceName.StartsWith("Vendor.") || info.ReferenceName == mainName.Name)
                {
                    ShouldEnsureHintPaths = ensureHintPaths
                };
                manager.UpdateReferences();

                var byName = references.Items.ToDictionary(r => r.Name, r => r.Path);
                Assert.Equal(new[] { "System", mainName.Name, "xunit.abstractions" }.OrderBy(n => n), byName.Keys.OrderBy(n => n));
                Assert.Equal(added, byName["xunit.abstractions"]);
                // Referenced by strong name, the main assembly is the one asked for; only the
                // hint path rule moves it to the distribution's file.
                Assert.Equal(ensureHintPaths ? main : "", byName[mainName.Name]);

                var log = ((LogService)context.LogService).LogItems;
                Assert.All(log, item => Assert.Equal(LogItemType.Success, item.LogItemType));
                Assert.Contains(log, item => item.Details.Contains("Vendor.Old"));
                Assert.Contains(log, item => item.Details == added);
            }
            finally
            {
                distribution.Delete(true);
            }
        }

        private static string Copy(Assembly assembly, string folder)
        {
            string target = System.IO.Path.Combine(folder, System.IO.Path.GetFileName(assembly.Location));
            File.Copy(assembly.Location, target);
            return target;
        }
    }
}

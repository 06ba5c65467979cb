/*
 * Implements the automation interfaces for a project, its references and its project items over
 * plain lists, so the engine's reference changes can be read back from the lists after a call.
 * Members not needed use "throw null", which raises NullReferenceException, so any read the tests
 * don't expect fails at once. FakeProject answers Object with itself, so code that casts
 * Project.Object to VSProject reaches FakeReferences. References.Add reads the assembly name from
 * the file, and Reference.Remove takes the entry out of its owner's list, which is how replaced
 * references disappear.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Telerik.VSX.Internal.ProjectManagement;

namespace Tests.WizardEngine
{
    // Visual Studio's automation model of a project, its items and its references, over lists: only
    // what the engine reads is answered.

    internal class FakeProject : EnvDTE.Project, VSLangProj.VSProject
    {
        /// <summary>
        /// Public fields named like the interface members; the explicit implementations below
        /// return them.
        /// </summary>
        public readonly FakeReferences References = new FakeReferences();
        public readonly FakeProjectItems Items = new FakeProjectItems();
        /// <summary>
        /// The project name is fixed, and setting it throws.
        /// </summary>
        string EnvDTE.Project.Name { get => "App"; set => throw null; }
        string EnvDTE.Project.FileName { get => throw null; }
        bool EnvDTE.Project.IsDirty { get => throw null; set => throw null; }
        EnvDTE.Projects EnvDTE.Project.Collection { get => throw null; }
        EnvDTE.DTE EnvDTE.Project.DTE { get => throw null; }
        string EnvDTE.Project.Kind { get => throw null; }
        EnvDTE.ProjectItems EnvDTE.Project.ProjectItems { get => Items; }
        EnvDTE.Properties EnvDTE.Project.Properties { get => throw null; }
        string EnvDTE.Project.UniqueName { get => throw null; }
        /// <summary>
        /// Returns the project itself, so a cast to VSLangProj.VSProject finds References.
        /// </summary>
        object EnvDTE.Project.Object { get => this; }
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

    internal class FakeReferences : VSLangProj.References
    {
        /// <summary>
        /// Holds references in the order they were added. Add appends here and Remove deletes from
        /// here.
        /// </summary>
        public readonly List<FakeReference> Items = new List<FakeReference>();

        /// <summary>Visual Studio references an assembly file under its assembly name.</summary>
        private VSLangProj.Reference Added(string path)
        {
            // GetAssemblyName reads the file's name and version without loading it. It throws for
            // a missing file or one that is not an assembly, so Add works only with real assembly
            // files.
            var name = AssemblyName.GetAssemblyName(path);
            // PublicKeyToken stays null, so a reference added this way is not strong named.
            var reference = new FakeReference(this) { Name = name.Name, Path = path, Version = name.Version.ToString() };
            Items.Add(reference);
            return reference;
        }
        EnvDTE.DTE VSLangProj.References.DTE { get => throw null; }
        object VSLangProj.References.Parent { get => throw null; }
        EnvDTE.Project VSLangProj.References.ContainingProject { get => throw null; }
        int VSLangProj.References.Count { get => Items.Count; }
        VSLangProj.Reference VSLangProj.References.Item(object index) => throw null;
        /// <summary>
        /// Enumerates a copy of the list, so code may remove references while walking them without
        /// breaking the List enumerator.
        /// </summary>
        System.Collections.IEnumerator VSLangProj.References.GetEnumerator() => Items.ToList().GetEnumerator();
        VSLangProj.Reference VSLangProj.References.Find(string bstrIdentity) => throw null;
        VSLangProj.Reference VSLangProj.References.Add(string bstrPath) => Added(bstrPath);
        VSLangProj.Reference VSLangProj.References.AddActiveX(string bstrTypeLibGuid, int lMajorVer, int lMinorVer, int lLocaleId, string bstrWrapperTool) => throw null;
        VSLangProj.Reference VSLangProj.References.AddProject(EnvDTE.Project pProject) => throw null;
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => Items.ToList().GetEnumerator();
    }

    internal class FakeReference : VSLangProj.Reference
    {
        /// <summary>
        /// The list that Remove deletes from.
        /// </summary>
        public readonly FakeReferences Owner;
        /// <summary>
        /// Path and Version default to "", while Name and PublicKeyToken default to null.
        /// </summary>
        public string Name, Path = "", Version = "", PublicKeyToken;
        public FakeReference(FakeReferences owner) { Owner = owner; }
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
        /// <summary>
        /// Strong naming is derived from the token: any non-null token, even "", counts.
        /// </summary>
        bool VSLangProj.Reference.StrongName { get => PublicKeyToken != null; }
        EnvDTE.Project VSLangProj.Reference.SourceProject { get => throw null; }
        bool VSLangProj.Reference.CopyLocal { get => throw null; set => throw null; }
        object VSLangProj.Reference.get_Extender(string ExtenderName) => throw null;
        object VSLangProj.Reference.ExtenderNames { get => throw null; }
        string VSLangProj.Reference.ExtenderCATID { get => throw null; }
        string VSLangProj.Reference.PublicKeyToken { get => PublicKeyToken; }
        string VSLangProj.Reference.Version { get => Version; }
        /// <summary>
        /// List.Remove finds this instance by reference, since FakeReference does not override
        /// Equals.
        /// </summary>
        void VSLangProj.Reference.Remove() => Owner.Items.Remove(this);
    }

    internal class FakeProjectItems : EnvDTE.ProjectItems
    {
        /// <summary>
        /// Top-level items in order; nested items live in each item's Children.
        /// </summary>
        public readonly List<FakeProjectItem> Items = new List<FakeProjectItem>();

        /// <summary>Adds the items of a path ("Lib/Design/A.dll") that are not there yet.</summary>
        public void AddPath(string path)
        {
            FakeProjectItems items = this;
            // E.g. "Lib/Design/A.dll" finds or adds Lib at the top, Design under it and A.dll
            // under Design, and a later "Lib/B.dll" reuses Lib. Only '/' separates segments, and
            // "Lib//A.dll" would add an item with an empty name.
            foreach (string part in path.Split('/'))
            {
                var item = items.Items.FirstOrDefault(i => i.Name == part);
                if (item == null)
                    items.Items.Add(item = new FakeProjectItem { Name = part });
                items = item.Children;
            }
        }
        object EnvDTE.ProjectItems.Parent { get => throw null; }
        int EnvDTE.ProjectItems.Count { get => Items.Count; }
        EnvDTE.DTE EnvDTE.ProjectItems.DTE { get => throw null; }
        string EnvDTE.ProjectItems.Kind { get => throw null; }
        EnvDTE.Project EnvDTE.ProjectItems.ContainingProject { get => throw null; }
        EnvDTE.ProjectItem EnvDTE.ProjectItems.Item(object index) => throw null;
        /// <summary>
        /// Walks the live list, unlike FakeReferences, so items must not be added during a walk.
        /// </summary>
        System.Collections.IEnumerator EnvDTE.ProjectItems.GetEnumerator() => Items.GetEnumerator();
        EnvDTE.ProjectItem EnvDTE.ProjectItems.AddFromFile(string FileName) => throw null;
        EnvDTE.ProjectItem EnvDTE.ProjectItems.AddFromTemplate(string FileName, string Name) => throw null;
        EnvDTE.ProjectItem EnvDTE.ProjectItems.AddFromDirectory(string Directory) => throw null;
        EnvDTE.ProjectItem EnvDTE.ProjectItems.AddFolder(string Name, string Kind) => throw null;
        EnvDTE.ProjectItem EnvDTE.ProjectItems.AddFromFileCopy(string FilePath) => throw null;
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => Items.GetEnumerator();
    }

    internal class FakeProjectItem : EnvDTE.ProjectItem
    {
        public string Name;
        /// <summary>
        /// Every item has a child collection, empty until AddPath fills it.
        /// </summary>
        public readonly FakeProjectItems Children = new FakeProjectItems();
        bool EnvDTE.ProjectItem.IsDirty { get => throw null; set => throw null; }
        string EnvDTE.ProjectItem.get_FileNames(short index) => throw null;
        short EnvDTE.ProjectItem.FileCount { get => throw null; }
        string EnvDTE.ProjectItem.Name { get => Name; set => throw null; }
        EnvDTE.ProjectItems EnvDTE.ProjectItem.Collection { get => throw null; }
        EnvDTE.Properties EnvDTE.ProjectItem.Properties { get => throw null; }
        EnvDTE.DTE EnvDTE.ProjectItem.DTE { get => throw null; }
        string EnvDTE.ProjectItem.Kind { get => throw null; }
        EnvDTE.ProjectItems EnvDTE.ProjectItem.ProjectItems { get => Children; }
        bool EnvDTE.ProjectItem.get_IsOpen(string ViewKind) => throw null;
        object EnvDTE.ProjectItem.Object { get => throw null; }
        object EnvDTE.ProjectItem.get_Extender(string ExtenderName) => throw null;
        object EnvDTE.ProjectItem.ExtenderNames { get => throw null; }
        string EnvDTE.ProjectItem.ExtenderCATID { get => throw null; }
        bool EnvDTE.ProjectItem.Saved { get => throw null; set => throw null; }
        EnvDTE.ConfigurationManager EnvDTE.ProjectItem.ConfigurationManager { get => throw null; }
        EnvDTE.FileCodeModel EnvDTE.ProjectItem.FileCodeModel { get => throw null; }
        EnvDTE.Document EnvDTE.ProjectItem.Document { get => throw null; }
        EnvDTE.Project EnvDTE.ProjectItem.SubProject { get => throw null; }
        EnvDTE.Project EnvDTE.ProjectItem.ContainingProject { get => throw null; }
        bool EnvDTE.ProjectItem.SaveAs(string NewFileName) => throw null;
        EnvDTE.Window EnvDTE.ProjectItem.Open(string ViewKind) => throw null;
        void EnvDTE.ProjectItem.Remove() => throw null;
        void EnvDTE.ProjectItem.ExpandView() => throw null;
        void EnvDTE.ProjectItem.Save(string FileName) => throw null;
        void EnvDTE.ProjectItem.Delete() => throw null;
    }

    /// <summary>
    /// A project wrap with fixed answers: always supported, and its folder is whatever the
    /// constructor gets, null by default.
    /// </summary>
    internal class FakeProjectWrap : ProjectWrapBase
    {
        private readonly string folder;
        public FakeProjectWrap(EnvDTE.Project project, string folder = null) : base(project) { this.folder = folder; }
        public override bool IsSupportedProject => true;
        public override string ProjectFolderPath => folder;
        /// <summary>
        /// Matches the assembly the reference test copies as its main assembly.
        /// </summary>
        protected override string MainAssemblyName => "xunit.core";
    }
}

// Part of the Visual Studio stand-in: the members of the Visual Studio interfaces that no caller
// uses. Each throws, so a new caller shows up at once.
namespace DevEnv
{
    using System;

    public partial class Dte
    {
        string EnvDTE.DTE.FileName { get { throw new NotImplementedException(); } }
        object EnvDTE.DTE.CommandBars { get { throw new NotImplementedException(); } }
        EnvDTE.Windows EnvDTE.DTE.Windows { get { throw new NotImplementedException(); } }
        EnvDTE.Events EnvDTE.DTE.Events { get { throw new NotImplementedException(); } }
        EnvDTE.AddIns EnvDTE.DTE.AddIns { get { throw new NotImplementedException(); } }
        EnvDTE.Window EnvDTE.DTE.MainWindow { get { throw new NotImplementedException(); } }
        EnvDTE.Window EnvDTE.DTE.ActiveWindow { get { throw new NotImplementedException(); } }
        EnvDTE.vsDisplay EnvDTE.DTE.DisplayMode { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        /// <summary>
        /// Visual Studio returns its Commands collection here, so code that looks up or runs named
        /// commands through it fails at once in this stub.
        /// </summary>
        EnvDTE.Commands EnvDTE.DTE.Commands { get { throw new NotImplementedException(); } }
        EnvDTE.Properties EnvDTE.DTE.get_Properties(string Category, string Page) { throw new NotImplementedException(); }
        bool EnvDTE.DTE.get_IsOpenFile(string ViewKind, string FileName) { throw new NotImplementedException(); }
        EnvDTE.WindowConfigurations EnvDTE.DTE.WindowConfigurations { get { throw new NotImplementedException(); } }
        /// <summary>
        /// Visual Studio gives the collection of open documents here.
        /// </summary>
        EnvDTE.Documents EnvDTE.DTE.Documents { get { throw new NotImplementedException(); } }
        EnvDTE.Document EnvDTE.DTE.ActiveDocument { get { throw new NotImplementedException(); } }
        EnvDTE.Globals EnvDTE.DTE.Globals { get { throw new NotImplementedException(); } }
        /// <summary>
        /// Visual Studio returns the object for the status bar of its main window.
        /// </summary>
        EnvDTE.StatusBar EnvDTE.DTE.StatusBar { get { throw new NotImplementedException(); } }
        EnvDTE.ObjectExtenders EnvDTE.DTE.ObjectExtenders { get { throw new NotImplementedException(); } }
        EnvDTE.Find EnvDTE.DTE.Find { get { throw new NotImplementedException(); } }
        EnvDTE.UndoContext EnvDTE.DTE.UndoContext { get { throw new NotImplementedException(); } }
        EnvDTE.Macros EnvDTE.DTE.Macros { get { throw new NotImplementedException(); } }
        /// <summary>
        /// Visual Studio returns an array of the projects selected in Solution Explorer; this stub
        /// throws even though its own selection holds a project.
        /// </summary>
        object EnvDTE.DTE.ActiveSolutionProjects { get { throw new NotImplementedException(); } }
        EnvDTE.DTE EnvDTE.DTE.MacrosIDE { get { throw new NotImplementedException(); } }
        EnvDTE.DTE EnvDTE.DTE.Application { get { throw new NotImplementedException(); } }
        EnvDTE.ContextAttributes EnvDTE.DTE.ContextAttributes { get { throw new NotImplementedException(); } }
        /// <summary>
        /// Visual Studio reads and sets whether automation code may show UI; both accessors throw
        /// in this stub.
        /// </summary>
        bool EnvDTE.DTE.SuppressUI { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.Debugger EnvDTE.DTE.Debugger { get { throw new NotImplementedException(); } }
        /// <summary>
        /// Visual Studio closes the environment here.
        /// </summary>
        void EnvDTE.DTE.Quit() { throw new NotImplementedException(); }
        object EnvDTE.DTE.GetObject(string Name) { throw new NotImplementedException(); }
        EnvDTE.Window EnvDTE.DTE.OpenFile(string ViewKind, string FileName) { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio runs the command with the given name and arguments; here no command runs
        /// by name.
        /// </summary>
        void EnvDTE.DTE.ExecuteCommand(string CommandName, string CommandArgs) { throw new NotImplementedException(); }
        EnvDTE.wizardResult EnvDTE.DTE.LaunchWizard(string VSZFile, ref object[] ContextParams) { throw new NotImplementedException(); }
        string EnvDTE.DTE.SatelliteDllPath(string Path, string Name) { throw new NotImplementedException(); }
        /// <summary>
        /// Each DTE2 member repeats the DTE member of the same name, and throws just as it does,
        /// where Visual Studio gives the same result through either interface.
        /// </summary>
        string EnvDTE80.DTE2.FileName { get { throw new NotImplementedException(); } }
        object EnvDTE80.DTE2.CommandBars { get { throw new NotImplementedException(); } }
        EnvDTE.Windows EnvDTE80.DTE2.Windows { get { throw new NotImplementedException(); } }
        EnvDTE.Events EnvDTE80.DTE2.Events { get { throw new NotImplementedException(); } }
        EnvDTE.AddIns EnvDTE80.DTE2.AddIns { get { throw new NotImplementedException(); } }
        EnvDTE.Window EnvDTE80.DTE2.MainWindow { get { throw new NotImplementedException(); } }
        EnvDTE.Window EnvDTE80.DTE2.ActiveWindow { get { throw new NotImplementedException(); } }
        EnvDTE.vsDisplay EnvDTE80.DTE2.DisplayMode { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.Commands EnvDTE80.DTE2.Commands { get { throw new NotImplementedException(); } }
        EnvDTE.Properties EnvDTE80.DTE2.get_Properties(string Category, string Page) { throw new NotImplementedException(); }
        bool EnvDTE80.DTE2.get_IsOpenFile(string ViewKind, string FileName) { throw new NotImplementedException(); }
        EnvDTE.WindowConfigurations EnvDTE80.DTE2.WindowConfigurations { get { throw new NotImplementedException(); } }
        EnvDTE.Documents EnvDTE80.DTE2.Documents { get { throw new NotImplementedException(); } }
        EnvDTE.Document EnvDTE80.DTE2.ActiveDocument { get { throw new NotImplementedException(); } }
        EnvDTE.Globals EnvDTE80.DTE2.Globals { get { throw new NotImplementedException(); } }
        EnvDTE.StatusBar EnvDTE80.DTE2.StatusBar { get { throw new NotImplementedException(); } }
        EnvDTE.ObjectExtenders EnvDTE80.DTE2.ObjectExtenders { get { throw new NotImplementedException(); } }
        EnvDTE.Find EnvDTE80.DTE2.Find { get { throw new NotImplementedException(); } }
        EnvDTE.UndoContext EnvDTE80.DTE2.UndoContext { get { throw new NotImplementedException(); } }
        EnvDTE.Macros EnvDTE80.DTE2.Macros { get { throw new NotImplementedException(); } }
        object EnvDTE80.DTE2.ActiveSolutionProjects { get { throw new NotImplementedException(); } }
        EnvDTE.DTE EnvDTE80.DTE2.MacrosIDE { get { throw new NotImplementedException(); } }
        EnvDTE.DTE EnvDTE80.DTE2.Application { get { throw new NotImplementedException(); } }
        EnvDTE.ContextAttributes EnvDTE80.DTE2.ContextAttributes { get { throw new NotImplementedException(); } }
        bool EnvDTE80.DTE2.SuppressUI { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.Debugger EnvDTE80.DTE2.Debugger { get { throw new NotImplementedException(); } }
        void EnvDTE80.DTE2.Quit() { throw new NotImplementedException(); }
        object EnvDTE80.DTE2.GetObject(string Name) { throw new NotImplementedException(); }
        EnvDTE.Window EnvDTE80.DTE2.OpenFile(string ViewKind, string FileName) { throw new NotImplementedException(); }
        void EnvDTE80.DTE2.ExecuteCommand(string CommandName, string CommandArgs) { throw new NotImplementedException(); }
        EnvDTE.wizardResult EnvDTE80.DTE2.LaunchWizard(string VSZFile, ref object[] ContextParams) { throw new NotImplementedException(); }
        string EnvDTE80.DTE2.SatelliteDllPath(string Path, string Name) { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio returns the color of the given theme element; this DTE2-only member throws
        /// in this stub.
        /// </summary>
        uint EnvDTE80.DTE2.GetThemeColor(EnvDTE80.vsThemeColors Element) { throw new NotImplementedException(); }
    }

    public partial class ProjectHierarchy
    {
        /// <summary>
        /// Managed callers get the exception; a native caller that reaches these members through
        /// COM sees it as the E_NOTIMPL failure code, where Visual Studio's project system returns
        /// its results.
        /// </summary>
        int Microsoft.VisualStudio.Shell.Interop.IVsAggregatableProject.SetInnerProject(object punkInner) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsAggregatableProject.InitializeForOuter(string pszFilename, string pszLocation, string pszName, uint grfCreateFlags, ref System.Guid iidProject, out System.IntPtr ppvProject, out int pfCanceled) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsAggregatableProject.OnAggregationComplete() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsAggregatableProject.SetAggregateProjectTypeGuids(string lpstrProjTypeGuids) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsHierarchy.SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp) { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio hands back the service provider given to SetSite; this stub never keeps
        /// one.
        /// </summary>
        int Microsoft.VisualStudio.Shell.Interop.IVsHierarchy.GetSite(out Microsoft.VisualStudio.OLE.Interop.IServiceProvider ppSP) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsHierarchy.QueryClose(out int pfCanClose) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsHierarchy.Close() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsHierarchy.SetGuidProperty(uint itemid, int propid, ref System.Guid rguid) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsHierarchy.SetProperty(uint itemid, int propid, object var) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsHierarchy.GetNestedHierarchy(uint itemid, ref System.Guid iidHierarchyNested, out System.IntPtr ppHierarchyNested, out uint pitemidNested) { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio returns a unique name for the item, for a file item typically its full
        /// path.
        /// </summary>
        int Microsoft.VisualStudio.Shell.Interop.IVsHierarchy.GetCanonicalName(uint itemid, out string pbstrName) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsHierarchy.ParseCanonicalName(string pszName, out uint pitemid) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsHierarchy.Unused0() { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio registers the sink for hierarchy changes and returns a cookie for
        /// UnadviseHierarchyEvents; no events are raised or registered here.
        /// </summary>
        int Microsoft.VisualStudio.Shell.Interop.IVsHierarchy.AdviseHierarchyEvents(Microsoft.VisualStudio.Shell.Interop.IVsHierarchyEvents pEventSink, out uint pdwCookie) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsHierarchy.UnadviseHierarchyEvents(uint dwCookie) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsHierarchy.Unused1() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsHierarchy.Unused2() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsHierarchy.Unused3() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsHierarchy.Unused4() { throw new NotImplementedException(); }
    }

    public partial class PropertyBag
    {
        object EnvDTE.Properties.Application { get { throw new NotImplementedException(); } }
    }

    public partial class StandInCodeModel
    {
        EnvDTE.CodeElements EnvDTE.CodeModel.CodeElements { get { throw new NotImplementedException(); } }
        /// <summary>
        /// Visual Studio answers by the language of the code model, true for C#.
        /// </summary>
        bool EnvDTE.CodeModel.IsCaseSensitive { get { throw new NotImplementedException(); } }
        EnvDTE.CodeType EnvDTE.CodeModel.CodeTypeFromFullName(string Name) { throw new NotImplementedException(); }
        EnvDTE.CodeNamespace EnvDTE.CodeModel.AddNamespace(string Name, object Location, object Position) { throw new NotImplementedException(); }
        EnvDTE.CodeClass EnvDTE.CodeModel.AddClass(string Name, object Location, object Position, object Bases, object ImplementedInterfaces, EnvDTE.vsCMAccess Access) { throw new NotImplementedException(); }
        EnvDTE.CodeInterface EnvDTE.CodeModel.AddInterface(string Name, object Location, object Position, object Bases, EnvDTE.vsCMAccess Access) { throw new NotImplementedException(); }
        EnvDTE.CodeFunction EnvDTE.CodeModel.AddFunction(string Name, object Location, EnvDTE.vsCMFunction Kind, object Type, object Position, EnvDTE.vsCMAccess Access) { throw new NotImplementedException(); }
        EnvDTE.CodeVariable EnvDTE.CodeModel.AddVariable(string Name, object Location, object Type, object Position, EnvDTE.vsCMAccess Access) { throw new NotImplementedException(); }
        EnvDTE.CodeStruct EnvDTE.CodeModel.AddStruct(string Name, object Location, object Position, object Bases, object ImplementedInterfaces, EnvDTE.vsCMAccess Access) { throw new NotImplementedException(); }
        EnvDTE.CodeEnum EnvDTE.CodeModel.AddEnum(string Name, object Location, object Position, object Bases, EnvDTE.vsCMAccess Access) { throw new NotImplementedException(); }
        EnvDTE.CodeDelegate EnvDTE.CodeModel.AddDelegate(string Name, object Location, object Type, object Position, EnvDTE.vsCMAccess Access) { throw new NotImplementedException(); }
        EnvDTE.CodeAttribute EnvDTE.CodeModel.AddAttribute(string Name, object Location, string Value, object Position) { throw new NotImplementedException(); }
        void EnvDTE.CodeModel.Remove(object Element) { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio checks whether the name is a valid identifier in the model's language.
        /// </summary>
        bool EnvDTE.CodeModel.IsValidID(string Name) { throw new NotImplementedException(); }
        EnvDTE.CodeTypeRef EnvDTE.CodeModel.CreateCodeTypeRef(object Type) { throw new NotImplementedException(); }
    }

    public partial class StandInConfiguration
    {
        EnvDTE.vsConfigurationType EnvDTE.Configuration.Type { get { throw new NotImplementedException(); } }
        bool EnvDTE.Configuration.IsBuildable { get { throw new NotImplementedException(); } }
        bool EnvDTE.Configuration.IsRunable { get { throw new NotImplementedException(); } }
        bool EnvDTE.Configuration.IsDeployable { get { throw new NotImplementedException(); } }
        object EnvDTE.Configuration.Object { get { throw new NotImplementedException(); } }
        object EnvDTE.Configuration.get_Extender(string ExtenderName) { throw new NotImplementedException(); }
        object EnvDTE.Configuration.ExtenderNames { get { throw new NotImplementedException(); } }
        string EnvDTE.Configuration.ExtenderCATID { get { throw new NotImplementedException(); } }
        EnvDTE.OutputGroups EnvDTE.Configuration.OutputGroups { get { throw new NotImplementedException(); } }
    }

    public partial class StandInConfigurationManager
    {
        int EnvDTE.ConfigurationManager.Count { get { throw new NotImplementedException(); } }
        object EnvDTE.ConfigurationManager.ConfigurationRowNames { get { throw new NotImplementedException(); } }
        object EnvDTE.ConfigurationManager.PlatformNames { get { throw new NotImplementedException(); } }
        object EnvDTE.ConfigurationManager.SupportedPlatforms { get { throw new NotImplementedException(); } }
        System.Collections.IEnumerator EnvDTE.ConfigurationManager.GetEnumerator() { throw new NotImplementedException(); }
        EnvDTE.Configuration EnvDTE.ConfigurationManager.Item(object index, string Platform) { throw new NotImplementedException(); }
        EnvDTE.Configurations EnvDTE.ConfigurationManager.ConfigurationRow(string Name) { throw new NotImplementedException(); }
        EnvDTE.Configurations EnvDTE.ConfigurationManager.AddConfigurationRow(string NewName, string ExistingName, bool Propagate) { throw new NotImplementedException(); }
        void EnvDTE.ConfigurationManager.DeleteConfigurationRow(string Name) { throw new NotImplementedException(); }
        EnvDTE.Configurations EnvDTE.ConfigurationManager.Platform(string Name) { throw new NotImplementedException(); }
        EnvDTE.Configurations EnvDTE.ConfigurationManager.AddPlatform(string NewName, string ExistingName, bool Propagate) { throw new NotImplementedException(); }
        void EnvDTE.ConfigurationManager.DeletePlatform(string Name) { throw new NotImplementedException(); }
    }

    public partial class StandInProject
    {
        object EnvDTE.Project.get_Extender(string ExtenderName) { throw new NotImplementedException(); }
        object EnvDTE.Project.ExtenderNames { get { throw new NotImplementedException(); } }
        string EnvDTE.Project.ExtenderCATID { get { throw new NotImplementedException(); } }
        void EnvDTE.Project.SaveAs(string NewFileName) { throw new NotImplementedException(); }
        void EnvDTE.Project.Delete() { throw new NotImplementedException(); }
    }

    public partial class StandInProjectItem
    {
        /// <summary>
        /// Visual Studio tracks whether the item has unsaved changes; both accessors throw here.
        /// </summary>
        bool EnvDTE.ProjectItem.IsDirty { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        bool EnvDTE.ProjectItem.get_IsOpen(string ViewKind) { throw new NotImplementedException(); }
        object EnvDTE.ProjectItem.get_Extender(string ExtenderName) { throw new NotImplementedException(); }
        object EnvDTE.ProjectItem.ExtenderNames { get { throw new NotImplementedException(); } }
        string EnvDTE.ProjectItem.ExtenderCATID { get { throw new NotImplementedException(); } }
        EnvDTE.ConfigurationManager EnvDTE.ProjectItem.ConfigurationManager { get { throw new NotImplementedException(); } }
        /// <summary>
        /// Visual Studio returns the file's code model, null for a file that is not code.
        /// </summary>
        EnvDTE.FileCodeModel EnvDTE.ProjectItem.FileCodeModel { get { throw new NotImplementedException(); } }
        /// <summary>
        /// Visual Studio returns the open document of the item, null when the file is not open.
        /// </summary>
        EnvDTE.Document EnvDTE.ProjectItem.Document { get { throw new NotImplementedException(); } }
        bool EnvDTE.ProjectItem.SaveAs(string NewFileName) { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio opens the item in the given view and returns its window.
        /// </summary>
        EnvDTE.Window EnvDTE.ProjectItem.Open(string ViewKind) { throw new NotImplementedException(); }
        void EnvDTE.ProjectItem.ExpandView() { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio saves the item, to FileName when one is given.
        /// </summary>
        void EnvDTE.ProjectItem.Save(string FileName) { throw new NotImplementedException(); }
    }

    public partial class StandInProjectItems
    {
        /// <summary>
        /// Visual Studio copies the template file into the project as a new item.
        /// </summary>
        EnvDTE.ProjectItem EnvDTE.ProjectItems.AddFromTemplate(string FileName, string Name) { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio adds the files of the directory to the project as items.
        /// </summary>
        EnvDTE.ProjectItem EnvDTE.ProjectItems.AddFromDirectory(string Directory) { throw new NotImplementedException(); }
    }

    public partial class StandInProjects
    {
        EnvDTE.Properties EnvDTE.Projects.Properties { get { throw new NotImplementedException(); } }
        string EnvDTE.Projects.Kind { get { throw new NotImplementedException(); } }
    }

    public partial class StandInProperty
    {
        object EnvDTE.Property.get_IndexedValue(object Index1, object Index2, object Index3, object Index4) { throw new NotImplementedException(); }
        void EnvDTE.Property.set_IndexedValue(object Index1, object Index2, object Index3, object Index4, object value) { throw new NotImplementedException(); }
        short EnvDTE.Property.NumIndices { get { throw new NotImplementedException(); } }
        object EnvDTE.Property.Application { get { throw new NotImplementedException(); } }
        object EnvDTE.Property.Object { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        /// <summary>
        /// Visual Studio sets the property's value; here only the Value setter reaches the
        /// property's delegate.
        /// </summary>
        void EnvDTE.Property.let_Value(object lppvReturn) { throw new NotImplementedException(); }
    }

    public partial class StandInReference
    {
        object VSLangProj.Reference.get_Extender(string ExtenderName) { throw new NotImplementedException(); }
        object VSLangProj.Reference.ExtenderNames { get { throw new NotImplementedException(); } }
        string VSLangProj.Reference.ExtenderCATID { get { throw new NotImplementedException(); } }
        object VSLangProj2.Reference2.ExtenderNames { get { throw new NotImplementedException(); } }
        string VSLangProj2.Reference2.ExtenderCATID { get { throw new NotImplementedException(); } }
        string VSLangProj2.Reference2.RuntimeVersion { get { throw new NotImplementedException(); } }
        object VSLangProj2.Reference2.get_Extender(string extenderName) { throw new NotImplementedException(); }
        object VSLangProj80.Reference3.ExtenderNames { get { throw new NotImplementedException(); } }
        string VSLangProj80.Reference3.ExtenderCATID { get { throw new NotImplementedException(); } }
        string VSLangProj80.Reference3.RuntimeVersion { get { throw new NotImplementedException(); } }
        string VSLangProj80.Reference3.SubType { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        bool VSLangProj80.Reference3.Isolated { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        string VSLangProj80.Reference3.Aliases { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        uint VSLangProj80.Reference3.RefType { get { throw new NotImplementedException(); } }
        bool VSLangProj80.Reference3.AutoReferenced { get { throw new NotImplementedException(); } }
        object VSLangProj80.Reference3.get_Extender(string extenderName) { throw new NotImplementedException(); }
    }

    public partial class StandInReferences
    {
        VSLangProj.Reference VSLangProj.References.AddActiveX(string bstrTypeLibGuid, int lMajorVer, int lMinorVer, int lLocaleId, string bstrWrapperTool) { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio adds a reference to the given project.
        /// </summary>
        VSLangProj.Reference VSLangProj.References.AddProject(EnvDTE.Project pProject) { throw new NotImplementedException(); }
    }

    public partial class StandInItemOperations
    {
        /// <summary>
        /// Visual Studio opens the file and returns its window.
        /// </summary>
        EnvDTE.Window EnvDTE.ItemOperations.OpenFile(string FileName, string ViewKind) { throw new NotImplementedException(); }
        EnvDTE.Window EnvDTE.ItemOperations.NewFile(string Item, string Name, string ViewKind) { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio tells whether the file is open in the given view.
        /// </summary>
        bool EnvDTE.ItemOperations.IsFileOpen(string FileName, string ViewKind) { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio adds an existing file to the project selected in Solution Explorer.
        /// </summary>
        EnvDTE.ProjectItem EnvDTE.ItemOperations.AddExistingItem(string FileName) { throw new NotImplementedException(); }
        EnvDTE.ProjectItem EnvDTE.ItemOperations.AddNewItem(string Item, string Name) { throw new NotImplementedException(); }
        EnvDTE.vsPromptResult EnvDTE.ItemOperations.PromptToSave { get { throw new NotImplementedException(); } }
    }

    public partial class StandInSelectedItem
    {
        short EnvDTE.SelectedItem.InfoCount { get { throw new NotImplementedException(); } }
        object EnvDTE.SelectedItem.get_Info(short index) { throw new NotImplementedException(); }
    }

    public partial class StandInSelectedItems
    {
        EnvDTE.SelectionContainer EnvDTE.SelectedItems.SelectionContainer { get { throw new NotImplementedException(); } }
    }

    public partial class StandInSolution
    {
        bool EnvDTE80.Solution2.IsDirty { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.Globals EnvDTE80.Solution2.Globals { get { throw new NotImplementedException(); } }
        EnvDTE.AddIns EnvDTE80.Solution2.AddIns { get { throw new NotImplementedException(); } }
        object EnvDTE80.Solution2.ExtenderNames { get { throw new NotImplementedException(); } }
        string EnvDTE80.Solution2.ExtenderCATID { get { throw new NotImplementedException(); } }
        /// <summary>
        /// Visual Studio saves the solution under the new name.
        /// </summary>
        void EnvDTE80.Solution2.SaveAs(string FileName) { throw new NotImplementedException(); }
        EnvDTE.Project EnvDTE80.Solution2.AddFromTemplate(string FileName, string Destination, string ProjectName, bool Exclusive) { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio adds a project file that already exists to the solution; here only Open
        /// fills the project list.
        /// </summary>
        EnvDTE.Project EnvDTE80.Solution2.AddFromFile(string FileName, bool Exclusive) { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio removes the project from the solution.
        /// </summary>
        void EnvDTE80.Solution2.Remove(EnvDTE.Project proj) { throw new NotImplementedException(); }
        string EnvDTE80.Solution2.get_TemplatePath(string projectType) { throw new NotImplementedException(); }
        object EnvDTE80.Solution2.get_Extender(string extenderName) { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio creates an empty solution in the destination folder.
        /// </summary>
        void EnvDTE80.Solution2.Create(string Destination, string Name) { throw new NotImplementedException(); }
        string EnvDTE80.Solution2.ProjectItemsTemplatePath(string ProjectKind) { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio adds a solution folder and returns it as a project.
        /// </summary>
        EnvDTE.Project EnvDTE80.Solution2.AddSolutionFolder(string Name) { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio returns the path of the project template for the language.
        /// </summary>
        string EnvDTE80.Solution2.GetProjectTemplate(string TemplateName, string Language) { throw new NotImplementedException(); }
        string EnvDTE80.Solution2.GetProjectItemTemplate(string TemplateName, string Language) { throw new NotImplementedException(); }
        /// <summary>
        /// The _Solution members repeat the Solution2 ones above and throw just as they do.
        /// </summary>
        bool EnvDTE._Solution.IsDirty { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        string EnvDTE._Solution.get_TemplatePath(string ProjectType) { throw new NotImplementedException(); }
        EnvDTE.Globals EnvDTE._Solution.Globals { get { throw new NotImplementedException(); } }
        EnvDTE.AddIns EnvDTE._Solution.AddIns { get { throw new NotImplementedException(); } }
        object EnvDTE._Solution.get_Extender(string ExtenderName) { throw new NotImplementedException(); }
        object EnvDTE._Solution.ExtenderNames { get { throw new NotImplementedException(); } }
        string EnvDTE._Solution.ExtenderCATID { get { throw new NotImplementedException(); } }
        void EnvDTE._Solution.SaveAs(string FileName) { throw new NotImplementedException(); }
        EnvDTE.Project EnvDTE._Solution.AddFromTemplate(string FileName, string Destination, string ProjectName, bool Exclusive) { throw new NotImplementedException(); }
        EnvDTE.Project EnvDTE._Solution.AddFromFile(string FileName, bool Exclusive) { throw new NotImplementedException(); }
        void EnvDTE._Solution.Remove(EnvDTE.Project proj) { throw new NotImplementedException(); }
        void EnvDTE._Solution.Create(string Destination, string Name) { throw new NotImplementedException(); }
        string EnvDTE._Solution.ProjectItemsTemplatePath(string ProjectKind) { throw new NotImplementedException(); }
    }

    public partial class StandInSolutionBuild
    {
        /// <summary>
        /// Visual Studio returns the active solution configuration.
        /// </summary>
        EnvDTE.SolutionConfiguration EnvDTE.SolutionBuild.ActiveConfiguration { get { throw new NotImplementedException(); } }
        EnvDTE.BuildDependencies EnvDTE.SolutionBuild.BuildDependencies { get { throw new NotImplementedException(); } }
        /// <summary>
        /// Visual Studio reads and sets the names of the startup projects.
        /// </summary>
        object EnvDTE.SolutionBuild.StartupProjects { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.SolutionConfigurations EnvDTE.SolutionBuild.SolutionConfigurations { get { throw new NotImplementedException(); } }
        /// <summary>
        /// Visual Studio builds the solution, blocking until the build ends when
        /// WaitForBuildToFinish is true; this stub never builds.
        /// </summary>
        void EnvDTE.SolutionBuild.Build(bool WaitForBuildToFinish) { throw new NotImplementedException(); }
        void EnvDTE.SolutionBuild.Debug() { throw new NotImplementedException(); }
        void EnvDTE.SolutionBuild.Deploy(bool WaitForDeployToFinish) { throw new NotImplementedException(); }
        void EnvDTE.SolutionBuild.Clean(bool WaitForCleanToFinish) { throw new NotImplementedException(); }
        void EnvDTE.SolutionBuild.Run() { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio builds one project in the given solution configuration.
        /// </summary>
        void EnvDTE.SolutionBuild.BuildProject(string SolutionConfiguration, string ProjectUniqueName, bool WaitForBuildToFinish) { throw new NotImplementedException(); }
    }

    public partial class StandInVSProject
    {
        VSLangProj.BuildManager VSLangProj.VSProject.BuildManager { get { throw new NotImplementedException(); } }
        EnvDTE.ProjectItem VSLangProj.VSProject.WebReferencesFolder { get { throw new NotImplementedException(); } }
        string VSLangProj.VSProject.TemplatePath { get { throw new NotImplementedException(); } }
        bool VSLangProj.VSProject.WorkOffline { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        VSLangProj.Imports VSLangProj.VSProject.Imports { get { throw new NotImplementedException(); } }
        VSLangProj.VSProjectEvents VSLangProj.VSProject.Events { get { throw new NotImplementedException(); } }
        EnvDTE.ProjectItem VSLangProj.VSProject.CreateWebReferencesFolder() { throw new NotImplementedException(); }
        EnvDTE.ProjectItem VSLangProj.VSProject.AddWebReference(string bstrUrl) { throw new NotImplementedException(); }
        void VSLangProj.VSProject.CopyProject(string bstrDestFolder, string bstrDestUNCPath, VSLangProj.prjCopyProjectOption copyProjectOption, string bstrUsername, string bstrPassword) { throw new NotImplementedException(); }
        void VSLangProj.VSProject.Exec(VSLangProj.prjExecCommand command, int bSuppressUI, object varIn, out object pVarOut) { throw new NotImplementedException(); }
        void VSLangProj.VSProject.GenerateKeyPairFiles(string strPublicPrivateFile, string strPublicOnlyFile) { throw new NotImplementedException(); }
        string VSLangProj.VSProject.GetUniqueFilename(object pDispatch, string bstrRoot, string bstrDesiredExt) { throw new NotImplementedException(); }
    }

    public partial class TaskSchedulerService
    {
        /// <summary>
        /// Visual Studio creates an IVsTask that runs the body on the given context; only
        /// GetAsyncTaskContext and GetTaskScheduler work in this stub.
        /// </summary>
        Microsoft.VisualStudio.Shell.Interop.IVsTask Microsoft.VisualStudio.Shell.Interop.IVsTaskSchedulerService.CreateTask(uint context, Microsoft.VisualStudio.Shell.Interop.IVsTaskBody pTaskBody) { throw new NotImplementedException(); }
        Microsoft.VisualStudio.Shell.Interop.IVsTask Microsoft.VisualStudio.Shell.Interop.IVsTaskSchedulerService.CreateTaskEx(uint context, uint options, Microsoft.VisualStudio.Shell.Interop.IVsTaskBody pTaskBody, object pAsyncState) { throw new NotImplementedException(); }
        Microsoft.VisualStudio.Shell.Interop.IVsTask Microsoft.VisualStudio.Shell.Interop.IVsTaskSchedulerService.ContinueWhenAllCompleted(uint context, uint dwTasks, Microsoft.VisualStudio.Shell.Interop.IVsTask[] pDependentTasks, Microsoft.VisualStudio.Shell.Interop.IVsTaskBody pTaskBody) { throw new NotImplementedException(); }
        Microsoft.VisualStudio.Shell.Interop.IVsTask Microsoft.VisualStudio.Shell.Interop.IVsTaskSchedulerService.ContinueWhenAllCompletedEx(uint context, uint dwTasks, Microsoft.VisualStudio.Shell.Interop.IVsTask[] pDependentTasks, uint options, Microsoft.VisualStudio.Shell.Interop.IVsTaskBody pTaskBody, object pAsyncState) { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio returns a completion source whose task finishes when a result is set on
        /// it.
        /// </summary>
        Microsoft.VisualStudio.Shell.Interop.IVsTaskCompletionSource Microsoft.VisualStudio.Shell.Interop.IVsTaskSchedulerService.CreateTaskCompletionSource() { throw new NotImplementedException(); }
        Microsoft.VisualStudio.Shell.Interop.IVsTaskCompletionSource Microsoft.VisualStudio.Shell.Interop.IVsTaskSchedulerService.CreateTaskCompletionSourceEx(uint options, object AsyncState) { throw new NotImplementedException(); }
    }

    public partial class VsShell
    {
        int Microsoft.VisualStudio.Shell.Interop.IVsShell.GetPackageEnum(out Microsoft.VisualStudio.Shell.Interop.IEnumPackages ppenum) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsShell.SetProperty(int propid, object var) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsShell.AdviseBroadcastMessages(Microsoft.VisualStudio.Shell.Interop.IVsBroadcastMessageEvents pSink, out uint pdwCookie) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsShell.UnadviseBroadcastMessages(uint dwCookie) { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio loads the package with that GUID and returns it.
        /// </summary>
        int Microsoft.VisualStudio.Shell.Interop.IVsShell.LoadPackage(ref System.Guid guidPackage, out Microsoft.VisualStudio.Shell.Interop.IVsPackage ppPackage) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsShell.LoadPackageString(ref System.Guid guidPackage, uint resid, out string pbstrOut) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsShell.LoadUILibrary(ref System.Guid guidPackage, uint dwExFlags, out System.IntPtr phinstOut) { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio sets pfInstalled to nonzero when the package is installed.
        /// </summary>
        int Microsoft.VisualStudio.Shell.Interop.IVsShell.IsPackageInstalled(ref System.Guid guidPackage, out int pfInstalled) { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio returns the package if it is already loaded.
        /// </summary>
        int Microsoft.VisualStudio.Shell.Interop.IVsShell.IsPackageLoaded(ref System.Guid guidPackage, out Microsoft.VisualStudio.Shell.Interop.IVsPackage ppPackage) { throw new NotImplementedException(); }
    }

    public partial class VsSolution
    {
        /// <summary>
        /// Visual Studio enumerates the project hierarchies that match the flags, and the type GUID
        /// when the flags ask for it.
        /// </summary>
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.GetProjectEnum(uint grfEnumFlags, ref System.Guid rguidEnumOnlyThisType, out Microsoft.VisualStudio.Shell.Interop.IEnumHierarchies ppenum) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.CreateProject(ref System.Guid rguidProjectType, string lpszMoniker, string lpszLocation, string lpszName, uint grfCreateFlags, ref System.Guid iidProject, out System.IntPtr ppProject) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.GenerateUniqueProjectName(string lpszRoot, out string pbstrProjectName) { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio returns the GUID of the project behind the hierarchy.
        /// </summary>
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.GetGuidOfProject(Microsoft.VisualStudio.Shell.Interop.IVsHierarchy pHierarchy, out System.Guid pguidProjectID) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.SaveSolutionElement(uint grfSaveOpts, Microsoft.VisualStudio.Shell.Interop.IVsHierarchy pHier, uint docCookie) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.CloseSolutionElement(uint grfCloseOpts, Microsoft.VisualStudio.Shell.Interop.IVsHierarchy pHier, uint docCookie) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.GetProjectOfProjref(string pszProjref, out Microsoft.VisualStudio.Shell.Interop.IVsHierarchy ppHierarchy, out string pbstrUpdatedProjref, Microsoft.VisualStudio.Shell.Interop.VSUPDATEPROJREFREASON[] puprUpdateReason) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.GetProjrefOfProject(Microsoft.VisualStudio.Shell.Interop.IVsHierarchy pHierarchy, out string pbstrProjref) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.GetProjectInfoOfProjref(string pszProjref, int propid, out object pvar) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.AddVirtualProject(Microsoft.VisualStudio.Shell.Interop.IVsHierarchy pHierarchy, uint grfAddVPFlags) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.GetItemOfProjref(string pszProjref, out Microsoft.VisualStudio.Shell.Interop.IVsHierarchy ppHierarchy, out uint pitemid, out string pbstrUpdatedProjref, Microsoft.VisualStudio.Shell.Interop.VSUPDATEPROJREFREASON[] puprUpdateReason) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.GetProjrefOfItem(Microsoft.VisualStudio.Shell.Interop.IVsHierarchy pHierarchy, uint itemid, out string pbstrProjref) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.GetItemInfoOfProjref(string pszProjref, int propid, out object pvar) { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio returns the project's unique name within the solution.
        /// </summary>
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.GetUniqueNameOfProject(Microsoft.VisualStudio.Shell.Interop.IVsHierarchy pHierarchy, out string pbstrUniqueName) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.SetProperty(int propid, object var) { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio opens the .sln file; this interface cannot open a solution in this stub.
        /// </summary>
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.OpenSolutionFile(uint grfOpenOpts, string pszFilename) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.QueryEditSolutionFile(out uint pdwEditResult) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.CreateSolution(string lpszLocation, string lpszName, uint grfCreateFlags) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.GetProjectFactory(uint dwReserved, System.Guid[] pguidProjectType, string pszMkProject, out Microsoft.VisualStudio.Shell.Interop.IVsProjectFactory ppProjectFactory) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.GetProjectTypeGuid(uint dwReserved, string pszMkProject, out System.Guid pguidProjectType) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.OpenSolutionViaDlg(string pszStartDirectory, int fDefaultToAllProjectsFilter) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.AddVirtualProjectEx(Microsoft.VisualStudio.Shell.Interop.IVsHierarchy pHierarchy, uint grfAddVPFlags, ref System.Guid rguidProjectID) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.QueryRenameProject(Microsoft.VisualStudio.Shell.Interop.IVsProject pProject, string pszMkOldName, string pszMkNewName, uint dwReserved, out int pfRenameCanContinue) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.OnAfterRenameProject(Microsoft.VisualStudio.Shell.Interop.IVsProject pProject, string pszMkOldName, string pszMkNewName, uint dwReserved) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.RemoveVirtualProject(Microsoft.VisualStudio.Shell.Interop.IVsHierarchy pHierarchy, uint grfRemoveVPFlags) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.CreateNewProjectViaDlg(string pszExpand, string pszSelect, uint dwReserved) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.GetVirtualProjectFlags(Microsoft.VisualStudio.Shell.Interop.IVsHierarchy pHierarchy, out uint pgrfAddVPFlags) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.GenerateNextDefaultProjectName(string pszBaseName, string pszLocation, out string pbstrProjectName) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.GetProjectFilesInSolution(uint grfGetOpts, uint cProjects, string[] rgbstrProjectNames, out uint pcProjectsFetched) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsSolution.CanCreateNewProjectAtLocation(int fCreateNewSolution, string pszFullProjectFilePath, out int pfCanCreate) { throw new NotImplementedException(); }
    }

    public partial class VsUIShell
    {
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.GetToolWindowEnum(out Microsoft.VisualStudio.Shell.Interop.IEnumWindowFrames ppenum) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.GetDocumentWindowEnum(out Microsoft.VisualStudio.Shell.Interop.IEnumWindowFrames ppenum) { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio finds the frame of a tool window, creating it when the flags ask for that.
        /// </summary>
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.FindToolWindow(uint grfFTW, ref System.Guid rguidPersistenceSlot, out Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame ppWindowFrame) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.CreateToolWindow(uint grfCTW, uint dwToolWindowId, object punkTool, ref System.Guid rclsidTool, ref System.Guid rguidPersistenceSlot, ref System.Guid rguidAutoActivate, Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp, string pszCaption, int[] pfDefaultPosition, out Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame ppWindowFrame) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.CreateDocumentWindow(uint grfCDW, string pszMkDocument, Microsoft.VisualStudio.Shell.Interop.IVsUIHierarchy pUIH, uint itemid, System.IntPtr punkDocView, System.IntPtr punkDocData, ref System.Guid rguidEditorType, string pszPhysicalView, ref System.Guid rguidCmdUI, Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp, string pszOwnerCaption, string pszEditorCaption, int[] pfDefaultPosition, out Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame ppWindowFrame) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.SetErrorInfo(int hr, string pszDescription, uint dwReserved, string pszHelpKeyword, string pszSource) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.ReportErrorInfo(int hr) { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio returns the window that owns its dialogs.
        /// </summary>
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.GetDialogOwnerHwnd(out System.IntPtr phwnd) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.EnableModeless(int fEnable) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.SaveDocDataToFile(Microsoft.VisualStudio.Shell.Interop.VSSAVEFLAGS grfSave, object pPersistFile, string pszUntitledPath, out string pbstrDocumentNew, out int pfCanceled) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.SetupToolbar(System.IntPtr hwnd, Microsoft.VisualStudio.Shell.Interop.IVsToolWindowToolbar ptwt, out Microsoft.VisualStudio.Shell.Interop.IVsToolWindowToolbarHost pptwth) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.SetForegroundWindow() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.TranslateAcceleratorAsACmd(Microsoft.VisualStudio.OLE.Interop.MSG[] pMsg) { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio refreshes the state of its commands.
        /// </summary>
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.UpdateCommandUI(int fImmediateUpdate) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.UpdateDocDataIsDirtyFeedback(uint docCookie, int fDirty) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.RefreshPropertyBrowser(int dispid) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.SetWaitCursor() { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.ShowContextMenu(uint dwCompRole, ref System.Guid rclsidActive, int nMenuId, Microsoft.VisualStudio.Shell.Interop.POINTS[] pos, Microsoft.VisualStudio.OLE.Interop.IOleCommandTarget pCmdTrgtActive) { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio shows a message box and returns the button pressed in pnResult; here a
        /// message box throws rather than being recorded as PostExecCommand records dialogs.
        /// </summary>
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.ShowMessageBox(uint dwCompRole, ref System.Guid rclsidComp, string pszTitle, string pszText, string pszHelpFile, uint dwHelpContextID, Microsoft.VisualStudio.Shell.Interop.OLEMSGBUTTON msgbtn, Microsoft.VisualStudio.Shell.Interop.OLEMSGDEFBUTTON msgdefbtn, Microsoft.VisualStudio.Shell.Interop.OLEMSGICON msgicon, int fSysAlert, out int pnResult) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.SetMRUComboText(ref System.Guid pguidCmdGroup, uint dwCmdID, string lpszText, int fAddToList) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.SetToolbarVisibleInFullScreen(System.Guid[] pguidCmdGroup, uint dwToolbarId, int fVisibleInFullScreen) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.FindToolWindowEx(uint grfFTW, ref System.Guid rguidPersistenceSlot, uint dwToolWinId, out Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame ppWindowFrame) { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio returns the name of the application.
        /// </summary>
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.GetAppName(out string pbstrAppName) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.GetVSSysColor(Microsoft.VisualStudio.Shell.Interop.VSSYSCOLOR dwSysColIndex, out uint pdwRGBval) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.SetMRUComboTextW(System.Guid[] pguidCmdGroup, uint dwCmdID, string pwszText, int fAddToList) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.PostSetFocusMenuCommand(ref System.Guid pguidCmdGroup, uint nCmdID) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.GetCurrentBFNavigationItem(out Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame ppWindowFrame, out string pbstrData, out object ppunk) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.AddNewBFNavigationItem(Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame pWindowFrame, string bstrData, object punk, int fReplaceCurrent) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.OnModeChange(Microsoft.VisualStudio.Shell.Interop.DBGMODE dbgmodeNew) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.GetErrorInfo(out string pbstrErrText) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.GetOpenFileNameViaDlg(Microsoft.VisualStudio.Shell.Interop.VSOPENFILENAMEW[] pOpenFileName) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.GetSaveFileNameViaDlg(Microsoft.VisualStudio.Shell.Interop.VSSAVEFILENAMEW[] pSaveFileName) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.GetDirectoryViaBrowseDlg(Microsoft.VisualStudio.Shell.Interop.VSBROWSEINFOW[] pBrowse) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.CenterDialogOnWindow(System.IntPtr hwndDialog, System.IntPtr hwndParent) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.GetPreviousBFNavigationItem(out Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame ppWindowFrame, out string pbstrData, out object ppunk) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.GetNextBFNavigationItem(out Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame ppWindowFrame, out string pbstrData, out object ppunk) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.GetURLViaDlg(string pszDlgTitle, string pszStaticLabel, string pszHelpTopic, out string pbstrURL) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.RemoveAdjacentBFNavigationItem(Microsoft.VisualStudio.Shell.Interop.RemoveBFDirection rdDir) { throw new NotImplementedException(); }
        int Microsoft.VisualStudio.Shell.Interop.IVsUIShell.RemoveCurrentNavigationDupes(Microsoft.VisualStudio.Shell.Interop.RemoveBFDirection rdDir) { throw new NotImplementedException(); }
    }

    public partial class StandInToolWindows
    {
        EnvDTE.CommandWindow EnvDTE80.ToolWindows.CommandWindow { get { throw new NotImplementedException(); } }
        /// <summary>
        /// Visual Studio returns the Error List window.
        /// </summary>
        EnvDTE80.ErrorList EnvDTE80.ToolWindows.ErrorList { get { throw new NotImplementedException(); } }
        /// <summary>
        /// Visual Studio returns the tool window with the given name.
        /// </summary>
        object EnvDTE80.ToolWindows.GetToolWindow(string Name) { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio returns the Output window and its panes.
        /// </summary>
        EnvDTE.OutputWindow EnvDTE80.ToolWindows.OutputWindow { get { throw new NotImplementedException(); } }
        EnvDTE.TaskList EnvDTE80.ToolWindows.TaskList { get { throw new NotImplementedException(); } }
        EnvDTE.ToolBox EnvDTE80.ToolWindows.ToolBox { get { throw new NotImplementedException(); } }
    }

    public partial class StandInUIHierarchy
    {
        void EnvDTE.UIHierarchy.DoDefaultAction() { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio finds the node by a backslash-separated path of names; here nodes are
        /// reached only through UIHierarchyItems.
        /// </summary>
        EnvDTE.UIHierarchyItem EnvDTE.UIHierarchy.GetItem(string Names) { throw new NotImplementedException(); }
        EnvDTE.Window EnvDTE.UIHierarchy.Parent { get { throw new NotImplementedException(); } }
        void EnvDTE.UIHierarchy.SelectDown(EnvDTE.vsUISelectionType How, int Count) { throw new NotImplementedException(); }
        void EnvDTE.UIHierarchy.SelectUp(EnvDTE.vsUISelectionType How, int Count) { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio returns the nodes selected in the tree.
        /// </summary>
        object EnvDTE.UIHierarchy.SelectedItems { get { throw new NotImplementedException(); } }
    }

    public partial class StandInUIHierarchyItem
    {
        /// <summary>
        /// Visual Studio tells whether the node is selected.
        /// </summary>
        bool EnvDTE.UIHierarchyItem.IsSelected { get { throw new NotImplementedException(); } }
        /// <summary>
        /// Visual Studio selects the node in the given way.
        /// </summary>
        void EnvDTE.UIHierarchyItem.Select(EnvDTE.vsUISelectionType How) { throw new NotImplementedException(); }
    }

    public partial class StandInUIHierarchyItems
    {
        object EnvDTE.UIHierarchyItems.Parent { get { throw new NotImplementedException(); } }
    }

    public partial class StandInSourceControl
    {
        /// <summary>
        /// Visual Studio checks the item out with the given options; unlike CheckOutItem here, this
        /// throws NotImplementedException.
        /// </summary>
        bool EnvDTE80.SourceControl2.CheckOutItem2(string ItemName, EnvDTE80.vsSourceControlCheckOutOptions Flags) { throw new NotImplementedException(); }
        bool EnvDTE80.SourceControl2.CheckOutItems2(ref object[] ItemNames, EnvDTE80.vsSourceControlCheckOutOptions Flags) { throw new NotImplementedException(); }
        void EnvDTE80.SourceControl2.UndoExcludeItem(string ProjectFile, string ItemName) { throw new NotImplementedException(); }
        void EnvDTE80.SourceControl2.UndoExcludeItems(string ProjectFile, ref object[] ItemNames) { throw new NotImplementedException(); }
        /// <summary>
        /// Visual Studio excludes the item of the project file from source control.
        /// </summary>
        void EnvDTE.SourceControl.ExcludeItem(string ProjectFile, string ItemName) { throw new NotImplementedException(); }
        void EnvDTE.SourceControl.ExcludeItems(string ProjectFile, ref object[] ItemNames) { throw new NotImplementedException(); }
        void EnvDTE80.SourceControl2.ExcludeItem(string ProjectFile, string ItemName) { throw new NotImplementedException(); }
        void EnvDTE80.SourceControl2.ExcludeItems(string ProjectFile, ref object[] ItemNames) { throw new NotImplementedException(); }
    }
}

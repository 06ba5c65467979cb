using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Telerik.WizardFramework;
using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.VSX.WizardEngine.Configuration
{
    /// <summary>
    /// A scenario read from its description file: the pages a wizard shows, the fields they
    /// collect data with, and the actions that then change the project.
    /// </summary>
    /// <remarks>
    /// <para>The scenario file format. A scenario is a folder holding its description file,
    /// <c>Scenario.xml</c> (<see cref="DescriptionFileName"/>), and the files the scenario refers
    /// to (images, templates). Relative paths in the file are taken from that folder
    /// (<see cref="BaseFolderPath"/>). Types are full type names, looked up in the assemblies
    /// registered with the type resolver.</para>
    /// <code>
    /// &lt;Scenario Name="Configure" Description="Shown in the scenario list" HelpLink="http://..."
    ///           Image="icon.png" PreviewImage="preview.png"&gt;
    ///   &lt;PredefinedData&gt;                              data every page sees from the start
    ///     &lt;Property Name="ShowThemes" Type="System.Boolean" Value="true" /&gt;   Type defaults to System.String
    ///   &lt;/PredefinedData&gt;
    ///   &lt;Wizard&gt;                                      pages in the order they are shown
    ///     &lt;Page Name="Themes" Title="Themes" Description="Help text of the page"&gt;
    ///       &lt;VisibilityCondition Type="Telerik.VSX.WizardEngine.PropertyNotMissingAndMatchCondition"&gt;
    ///         &lt;Property Name="PropertyName" Value="ShowThemes" /&gt;             given through IDescribableCondition.SetProperty
    ///         &lt;Property Name="ExpectedValue" Type="System.Boolean" Value="true" /&gt;
    ///       &lt;/VisibilityCondition&gt;                    no condition: the page is always shown
    ///       &lt;Field Name="Themes"&gt;
    ///         &lt;Editor Type="Full.Name.Of.A.WizardControl" Text="any other attribute" /&gt;
    ///         &lt;Input Name="MainAssemblyLoadInformation" /&gt;                      collected value handed to the control
    ///         &lt;Output Name="SelectedThemes" PropertyName="SelectedAssemblyReferences" /&gt;   control value handed on
    ///       &lt;/Field&gt;
    ///       &lt;Action Type="Full.Name.Of.An.Action" ContinueOnError="false"&gt;
    ///         &lt;Input Name="SelectedThemes" PropertyName="SelectedAssemblyReferences" /&gt;
    ///         &lt;ExecuteCondition Type="..."&gt; ...Property elements... &lt;/ExecuteCondition&gt;   all must pass
    ///         &lt;Files&gt;...&lt;/Files&gt;                   any other element: the action's own configuration
    ///       &lt;/Action&gt;
    ///     &lt;/Page&gt;
    ///     &lt;PageSet Type="Full.Name.Of.A.PageSet"&gt;     pages written in code
    ///       &lt;Input Name="..." /&gt; &lt;Output Name="..." /&gt;
    ///     &lt;/PageSet&gt;
    ///   &lt;/Wizard&gt;
    ///   &lt;CustomActions&gt;                               actions run before the page actions
    ///     &lt;Action Type="..." /&gt;
    ///   &lt;/CustomActions&gt;
    /// &lt;/Scenario&gt;
    /// </code>
    /// <para>An Input or Output maps the name a value has among the collected data (Name) to the
    /// name the field or action knows it by (PropertyName, which defaults to Name). A page's data
    /// is what its fields hand on; the actions of the pages passed run, in page order, once the
    /// wizard finishes, each with its inputs only, and only when all its execute conditions pass.
    /// The editor type is a wizard control (a <c>WizardControlBase</c>) built with the field, or a
    /// plain view whose properties of the same names take the editor's other attributes and the
    /// field's inputs, and give its outputs.</para>
    /// <para>The project management scenarios are the folders <c>ProjectManagement\NewProject</c>,
    /// <c>Convert</c>, <c>Configure</c>, <c>ConfigureDpl</c>, <c>ConfigureToolBox</c> and
    /// <c>Upgrade</c>, each with its description file; the item templates lie in the folder tree
    /// under <c>ControlScenarios</c>, read by <c>FileBasedScenarioFolder</c>.</para>
    /// </remarks>
    [XmlRoot("Scenario")]
    public class ScenarioDefinition : IScenarioDef
    {
        /// <summary>
        /// The name of the description file in a scenario folder.
        /// </summary>
        public const string DescriptionFileName = "Scenario.xml";

        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(ScenarioDefinition));

        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlAttribute("Description")]
        public string Description { get; set; }

        [XmlAttribute("HelpLink")]
        public string HelpLink { get; set; }

        [XmlAttribute("Image")]
        public string Image { get; set; }

        [XmlAttribute("PreviewImage")]
        public string PreviewImage { get; set; }

        [XmlArray("PredefinedData")]
        [XmlArrayItem("Property")]
        public List<PropertyInfo> PredefinedDataInfos { get; set; } = new List<PropertyInfo>();

        [XmlElement("Wizard")]
        public WizardInfo WizardInfo { get; set; } = new WizardInfo();

        [XmlArray("CustomActions")]
        [XmlArrayItem("Action")]
        public List<ActionInfo> CustomActionInfos { get; set; } = new List<ActionInfo>();

        /// <summary>
        /// The folder the scenario's relative paths are taken from.
        /// </summary>
        [XmlIgnore]
        public string BaseFolderPath { get; private set; }

        /// <summary>
        /// Where the scenario lies in its scenario folder tree: the names of the folders above it,
        /// joined with a backslash.
        /// </summary>
        [XmlIgnore]
        public string ScenarioPath { get; set; }

        [XmlIgnore]
        public IWizardDef Wizard
        {
            get { return this.WizardInfo; }
        }

        [XmlIgnore]
        public IList<IPredefinedDataDef> PredefinedData
        {
            get { return this.PredefinedDataInfos.Cast<IPredefinedDataDef>().ToList(); }
        }

        [XmlIgnore]
        public IList<IActionDef> CustomActions
        {
            get { return this.CustomActionInfos.Cast<IActionDef>().ToList(); }
        }

        [XmlIgnore]
        public string FullImagePath
        {
            get { return this.GetFullPath(this.Image); }
        }

        [XmlIgnore]
        public string FullPreviewImagePath
        {
            get { return this.GetFullPath(this.PreviewImage); }
        }

        /// <summary>
        /// Reads a scenario description file. Its folder is the scenario's base folder until
        /// <see cref="SetBaseFolder"/> says otherwise.
        /// </summary>
        public static ScenarioDefinition Deserialize(string path)
        {
            ScenarioDefinition scenario;
            using (var stream = File.OpenRead(path))
            {
                scenario = (ScenarioDefinition)Serializer.Deserialize(stream);
            }

            scenario.SetBaseFolder(Path.GetDirectoryName(Path.GetFullPath(path)));
            return scenario;
        }

        public void SetBaseFolder(string baseFolderPath)
        {
            this.BaseFolderPath = baseFolderPath;
        }

        public override string ToString()
        {
            return this.Name;
        }

        private string GetFullPath(string relativePath)
        {
            if (string.IsNullOrEmpty(relativePath))
            {
                return null;
            }

            return Path.Combine(this.BaseFolderPath ?? string.Empty, relativePath);
        }
    }
}

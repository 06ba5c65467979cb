// Part of the Visual Studio stand-in: EnvDTE.Globals of a project, persisted in the project file
// under ProjectExtensions/VisualStudio/UserProperties as Visual Studio does.
namespace DevEnv
{
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;
    using EnvDTE;

    public partial class ProjectGlobals : Globals
    {
        private readonly StandInProject project;

        public ProjectGlobals(StandInProject project)
        {
            this.project = project;
        }

        public DTE DTE
        {
            get { return this.project.DTE; }
        }

        public object Parent
        {
            get { return this.project; }
        }

        public object VariableNames
        {
            get
            {
                var userProperties = this.project.File.UserProperties(false);
                return userProperties == null ? new object[0] : userProperties.Attributes().Select(a => (object)XmlConvert.DecodeName(a.Name.LocalName)).ToArray();
            }
        }

        public object get_VariableValue(string VariableName)
        {
            var attribute = this.Attribute(VariableName);
            return attribute == null ? null : attribute.Value;
        }

        public void set_VariableValue(string VariableName, object pvar)
        {
            this.project.File.UserProperties(true).SetAttributeValue(XmlConvert.EncodeLocalName(VariableName), pvar == null ? null : pvar.ToString());
        }

        public bool get_VariablePersists(string VariableName)
        {
            // Any existing variable counts as persisting, as variables live only in the project
            // file.
            return this.get_VariableExists(VariableName);
        }

        public void set_VariablePersists(string VariableName, bool pResult)
        {
            // True saves at once and false is ignored; Visual Studio only marks the variable for
            // the next project save.
            if (pResult)
            {
                this.project.File.Save();
            }
        }

        public bool get_VariableExists(string Name)
        {
            return this.Attribute(Name) != null;
        }

        private XAttribute Attribute(string name)
        {
            var userProperties = this.project.File.UserProperties(false);
            return userProperties == null ? null : userProperties.Attribute(XmlConvert.EncodeLocalName(name));
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Telerik.VSX.Internal;
using Telerik.VSX.WizardEngine.Actions;
using Telerik.WizardFramework;
using Telerik.WizardFramework.Navigation;

namespace Telerik.VSX.WizardEngine.Configuration
{
    /// <summary>
    /// An Action element of a scenario file: the action's type, the collected values it receives,
    /// the conditions under which it runs, and any other elements, which a
    /// <see cref="ConfiguredActionBase"/> reads itself.
    /// </summary>
    public class ActionInfo : IActionDef
    {
        private IAction action;
        private XmlElement[] customElements = new XmlElement[0];

        [XmlAttribute("Type")]
        public string Type { get; set; }

        [XmlAttribute("ContinueOnError")]
        public bool ContinueOnError { get; set; }

        [XmlElement("Input")]
        public List<ArgumentInfo> Input { get; set; } = new List<ArgumentInfo>();

        [XmlElement("ExecuteCondition")]
        public List<ConditionInfo> ExecuteConditionInfos { get; set; } = new List<ConditionInfo>();

        /// <summary>
        /// Never null: an action without other elements has none.
        /// </summary>
        [XmlAnyElement]
        public XmlElement[] CustomElements
        {
            get { return this.customElements; }
            set { this.customElements = value ?? new XmlElement[0]; }
        }

        /// <summary>
        /// Created on first use from Type; a configured action is handed this description.
        /// </summary>
        [XmlIgnore]
        public IAction Action
        {
            get
            {
                if (this.action == null)
                {
                    Type actionType = TypeResolver.GetTypeFromString(this.Type);
                    if (actionType == null)
                    {
                        throw new InvalidOperationException(string.Format("Unknown action type '{0}'.", this.Type));
                    }

                    var created = (IAction)Activator.CreateInstance(actionType);
                    var configuredAction = created as ConfiguredActionBase;
                    if (configuredAction != null)
                    {
                        configuredAction.ActionInfo = this;
                    }

                    this.action = created;
                }

                return this.action;
            }
        }

        [XmlIgnore]
        public IList<ICondition> ExecuteConditions
        {
            get { return this.ExecuteConditionInfos.Select(c => c.GetCondition()).ToList(); }
        }

        IList<IArgument> IActionDef.Input
        {
            get { return this.Input.Cast<IArgument>().ToList(); }
        }
    }
}

/*
 * Holds a display title and a selected ResourceAction for one copy-resource choice. Each property
 * setter raises a change notification under the property's own name, so bound UI refreshes on
 * every assignment, even when the value is unchanged. GroupName gives each instance its own GUID
 * string.
 */
using System;
using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.VSX.Controls.Models
{
    public class CopyResourceActionViewModel : ViewModelBase
    {
        private string title;
        private ResourceAction resourceAction;
        /// <summary>
        /// Generated once per instance and never reassigned, so GroupName stays stable for the
        /// object's lifetime but differs between instances.
        /// </summary>
        private readonly string guid = Guid.NewGuid().ToString();

        public CopyResourceActionViewModel(string title)
        {
            Title = title;
            // Assigned through the property rather than the field, so a "ResourceAction"
            // notification is raised even during construction.
            this.ResourceAction = ResourceAction.OnlyUpdate;
        }

        public string GroupName
        {
            get { return guid; }
        }

        public string Title 
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
                RaisePropertyChanged("Title");
            }
        }

        public ResourceAction ResourceAction
        {
            get
            {
                return resourceAction;
            }
            set
            {
                resourceAction = value;
                RaisePropertyChanged("ResourceAction");
            }
        }
    }
}

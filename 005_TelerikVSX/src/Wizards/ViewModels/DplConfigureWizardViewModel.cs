/*
 * Holds the state of a wizard page that chooses a library: the current distribution token, the
 * available library metadata and the selected library, with a change notification raised only when
 * the selection changes.
 */
using System.Collections.Generic;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.DistributionListing.Serialization;
using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.VSX.Wizards.ViewModels
{
    public class DplConfigureWizardViewModel : ViewModelBase, IWizardControlModel
    {
        private LibraryMetadata selectedDplLibrary;
        public DistributionToken CurrentDistributionToken { get; set; }

        public IList<LibraryMetadata> DplLibraries { get; set; }

        public LibraryMetadata SelectedDplLibrary
        {
            get
            {
                return selectedDplLibrary;
            }
            set
            {
                // Uses !=, so assigning the same instance raises no notification.
                if (this.selectedDplLibrary != value)
                {
                    this.selectedDplLibrary = value;
                    RaisePropertyChanged("SelectedDplLibrary");
                }
            }
        }
    }
}

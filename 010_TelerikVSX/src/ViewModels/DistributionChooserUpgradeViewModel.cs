/*
 * Abstract upgrade-flavoured chooser over DistributionTokenContainer items that forwards
 * everything to UpdatableDistributionChooserViewModelBase. The short constructor supplies default
 * helpers: a new message box helper, the shared ProductsService instance, a new connection checker
 * and a new VS dispatcher.
 */
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.VSDispatcher;
using Telerik.VSX.WebServices;
using Telerik.VSX.WizardFramework;
using Telerik.VSX.Helpers;

namespace Telerik.VSX.ViewModels
{
    internal abstract class DistributionChooserUpgradeViewModel : UpdatableDistributionChooserViewModelBase<DistributionTokenContainer>
    {
        /// <summary>
        /// Production entry point; every collaborator except the context is created or fetched
        /// here.
        /// </summary>
        public DistributionChooserUpgradeViewModel(WizardContextUIComponentsBase context)
            : this(context,
                   new MessageBoxHelper(),
                   ProductsService.Instance,
                   new InternetConnectionChecker(),
                   new VSDispatcher.VSDispatcher())
        {
        }

        /// <summary>
        /// Takes each collaborator explicitly, so callers such as tests can pass their own checker
        /// and dispatcher instead of the defaults.
        /// </summary>
        public DistributionChooserUpgradeViewModel(WizardContextUIComponentsBase context,
                                                   MessageBoxHelper messageBoxHelper,
                                                   ProductsService productVersionServiceWrapper,
                                                   IInternetConnectionChecker internetChecker,
                                                   IVSDispatcher dispatcher)
            : base(context, messageBoxHelper, productVersionServiceWrapper, internetChecker, dispatcher)
        {
        }
    }
}

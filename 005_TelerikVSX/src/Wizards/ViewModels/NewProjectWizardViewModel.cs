/*
 * Fixes the generic new-project base to ProjectTypeModel and ProjectTypeSelectorViewModel.
 */
using Telerik.VSX.Models;
using Telerik.VSX.ViewModels;

namespace Telerik.VSX.Wizards.ViewModels
{
    internal abstract class NewProjectWizardViewModel : NewProjectWizardViewModelBase<ProjectTypeModel, ProjectTypeSelectorViewModel>
    {
    }
}

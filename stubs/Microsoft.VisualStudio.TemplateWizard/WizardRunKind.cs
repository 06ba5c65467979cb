// Stand-in for Microsoft.VisualStudio.TemplateWizard.WizardRunKind (assembly Microsoft.VisualStudio.TemplateWizard):
// what kind of template a wizard runs for.
namespace Microsoft.VisualStudio.TemplateWizard
{
    public enum WizardRunKind
    {
        AsNewItem = 1,
        AsNewProject = 2,
        AsMultiProject = 3
    }
}

namespace Telerik.VSX.WizardEngine.Controls.Models
{
    /// <summary>
    /// Shows the login dialog and keeps its outcome.
    /// </summary>
    public interface ILoginDialogService
    {
        bool IsDialogUsed { get; }

        bool IsCancelled { get; set; }

        bool HasError { get; set; }

        LoginDialogViewModel LoginDialogViewModel { get; }

        bool? ShowLoginDialog();
    }
}

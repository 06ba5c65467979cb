namespace Telerik.VSX.Controls.Models
{
    /// <summary>
    /// What is done with a resource that the wizard copies into the project.
    /// </summary>
    public enum ResourceAction
    {
        OnlyUpdate
    }
}

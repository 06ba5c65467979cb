using System.Resources;

namespace Telerik.VSX.Internal.ProjectManagement
{
    /// <summary>
    /// The image URIs of the wizard windows (title icons and background), read from the
    /// ProjectResources resources. The images are not part of the first commit, so the entries
    /// are empty and the wizards show no icon.
    /// </summary>
    public static class ProjectResources
    {
        private static readonly ResourceManager ResourceManager = new ResourceManager("Telerik.VSX.Internal.ProjectManagement.ProjectResources", typeof(ProjectResources).Assembly);

        public static string ProductIcon
        {
            get { return ResourceManager.GetString("ProductIcon"); }
        }

        public static string WizardFormBackground
        {
            get { return ResourceManager.GetString("WizardFormBackground"); }
        }

        public static string NewProject
        {
            get { return ResourceManager.GetString("NewProject"); }
        }

        public static string ConvertProject
        {
            get { return ResourceManager.GetString("ConvertProject"); }
        }

        public static string ConfigureProject
        {
            get { return ResourceManager.GetString("ConfigureProject"); }
        }

        public static string ConfigureToolbox
        {
            get { return ResourceManager.GetString("ConfigureToolbox"); }
        }

        public static string UpgradeProject
        {
            get { return ResourceManager.GetString("UpgradeProject"); }
        }
    }
}

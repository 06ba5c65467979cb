// Part of the Visual Studio stand-in: the automation root object (EnvDTE DTE/DTE2), which is also
// a service provider, as Visual Studio's DTE is.
namespace DevEnv
{
    using System;
    using EnvDTE;
    using EnvDTE80;
    using OleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

    public partial class Dte : DTE, DTE2, OleServiceProvider
    {
        private readonly ServiceContainer services;

        public Dte(ServiceContainer services, string installDirectory)
        {
            this.services = services;
            this.FullName = System.IO.Path.Combine(installDirectory, "devenv.exe");
            this.StandInSolution = new StandInSolution(this);
            this.StandInSelectedItems = new StandInSelectedItems(this);
        }

        public StandInSolution StandInSolution { get; private set; }

        public StandInSelectedItems StandInSelectedItems { get; private set; }

        /// <summary>
        /// Name, version, edition, locale, registry root, arguments and mode are fixed here; Visual
        /// Studio reports those of the running instance, such as debug mode while debugging.
        /// </summary>
        public string Name
        {
            get { return "Microsoft Visual Studio"; }
        }

        /// <summary>Visual Studio 2022.</summary>
        public string Version
        {
            get { return "17.0"; }
        }

        public string Edition
        {
            get { return "Community"; }
        }

        public string FullName { get; private set; }

        public string RegistryRoot
        {
            get { return @"Software\Microsoft\VisualStudio\17.0"; }
        }

        public int LocaleID
        {
            get { return 1033; }
        }

        public string CommandLineArguments
        {
            get { return string.Empty; }
        }

        public vsIDEMode Mode
        {
            get { return vsIDEMode.vsIDEModeDesign; }
        }

        public bool UserControl { get; set; }

        public DTE DTE
        {
            get { return this; }
        }

        public Solution Solution
        {
            get { return this.StandInSolution; }
        }

        public SelectedItems SelectedItems
        {
            get { return this.StandInSelectedItems; }
        }

        public int QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject)
        {
            return this.services.QueryService(ref guidService, ref riid, out ppvObject);
        }
    }
}

// Part of the Visual Studio stand-in: what Visual Studio does to start a package and drive its
// menu commands. Create the host first (it installs the global service provider), then construct
// the package, then Load it.
namespace DevEnv
{
    using System;
    using System.Reflection;
    using System.Threading;
    using System.Threading.Tasks;
    using EnvDTE;
    using EnvDTE80;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.OLE.Interop;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using Microsoft.VisualStudio.Threading;

    public class VsHost
    {
        private const uint OLECMDF_SUPPORTED = 1;
        private const uint OLECMDF_ENABLED = 2;
        private const uint OLECMDF_INVISIBLE = 0x10;

        /// <summary>
        /// Builds the shell's services on the calling thread, which becomes the UI thread, and installs
        /// them as the global service provider.
        /// </summary>
        public VsHost(string installDirectory = null)
        {
            this.Context = new JoinableTaskContext();
            this.Services = new ServiceContainer();
            this.ActivityLog = new ActivityLog();
            installDirectory = installDirectory ?? AppDomain.CurrentDomain.BaseDirectory;
            this.Dte = new Dte(this.Services, installDirectory);
            this.Solution = new VsSolution(this.Dte);

            this.Services.Add(new TaskSchedulerService(this.Context), typeof(SVsTaskSchedulerService), typeof(IVsTaskSchedulerService), typeof(IVsTaskSchedulerService2));
            this.Services.Add(this.ActivityLog, typeof(SVsActivityLog), typeof(IVsActivityLog));
            this.Services.Add(this.Dte, typeof(SDTE), typeof(DTE), typeof(DTE2));
            this.Services.Add(this.Solution, typeof(SVsSolution), typeof(IVsSolution));
            this.Services.Add(new VsShell(installDirectory), typeof(SVsShell), typeof(IVsShell));
            this.UIShell = new VsUIShell(this);
            this.Services.Add(this.UIShell, typeof(SVsUIShell), typeof(IVsUIShell));

            ServiceProvider.CreateFromSetSite(this.Services);
        }

        public JoinableTaskContext Context { get; private set; }

        public ServiceContainer Services { get; private set; }

        public ActivityLog ActivityLog { get; private set; }

        public Dte Dte { get; private set; }

        public VsSolution Solution { get; private set; }

        public VsUIShell UIShell { get; private set; }

        public AsyncPackage Package { get; private set; }

        /// <summary>
        /// Sites the package, gives it the asynchronous service provider and runs its InitializeAsync on a
        /// background thread while the UI thread waits, as Visual Studio loads a background-loadable package.
        /// </summary>
        public void Load(AsyncPackage package)
        {
            this.Package = package;
            this.Initialize(package);
        }

        /// <summary>
        /// Sites and initialises a further package beside the one the host drives (Load).
        /// </summary>
        public void Initialize(AsyncPackage package)
        {
            ErrorHandler.ThrowOnFailure(((IVsPackage)package).SetSite(this.Services));
            typeof(AsyncPackage).GetField("asyncProvider", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(package, this.Services);
            var initialize = typeof(AsyncPackage).GetMethod("InitializeAsync", BindingFlags.NonPublic | BindingFlags.Instance);
            this.Context.Factory.Run(async delegate
            {
                await Task.Run(() => (Task)initialize.Invoke(package, new object[] { CancellationToken.None, new Progress<ServiceProgressData>() }));
            });
        }

        public void OpenSolution(string path)
        {
            this.Solution.OpenSolution(path);
        }

        /// <summary>Selects the named project in Solution Explorer, or nothing for null.</summary>
        public void SelectProject(string name)
        {
            var project = name == null ? null : this.Dte.StandInSolution.ProjectList.Find(p => p.Name == name);
            if (name != null && project == null)
            {
                throw new ArgumentException("The solution has no project " + name);
            }
            this.Dte.StandInSelectedItems.Select(project);
        }

        /// <summary>Selects an item of the named project by its path in the project (e.g. "Form1.cs").</summary>
        public void SelectProjectItem(string projectName, string itemPath)
        {
            var project = this.Dte.StandInSolution.ProjectList.Find(p => p.Name == projectName);
            EnvDTE.ProjectItems items = project.ProjectItems;
            EnvDTE.ProjectItem item = null;
            foreach (var name in itemPath.Split('/', '\\'))
            {
                item = items.Item(name);
                items = item.ProjectItems;
            }
            this.Dte.StandInSelectedItems.Select(project, item);
        }

        /// <summary>
        /// Asks the package for a command's state, as Visual Studio does before it shows a menu.
        /// </summary>
        public CommandStatus QueryStatus(Guid commandSet, uint commandId)
        {
            var commands = new[] { new OLECMD { cmdID = commandId } };
            var hr = ((IOleCommandTarget)this.Package).QueryStatus(ref commandSet, 1, commands, IntPtr.Zero);
            if (ErrorHandler.Failed(hr))
            {
                return new CommandStatus();
            }
            var flags = commands[0].cmdf;
            return new CommandStatus
            {
                Supported = (flags & OLECMDF_SUPPORTED) != 0,
                Enabled = (flags & OLECMDF_ENABLED) != 0,
                Visible = (flags & OLECMDF_INVISIBLE) == 0,
            };
        }

        /// <summary>Runs a command, as a menu click does.</summary>
        public int Execute(Guid commandSet, uint commandId)
        {
            return ((IOleCommandTarget)this.Package).Exec(ref commandSet, commandId, 0, IntPtr.Zero, IntPtr.Zero);
        }
    }

    public class CommandStatus
    {
        public bool Supported { get; set; }

        public bool Enabled { get; set; }

        public bool Visible { get; set; }

        public override string ToString()
        {
            return !this.Supported ? "unsupported" : (this.Visible ? "visible" : "hidden") + ", " + (this.Enabled ? "enabled" : "disabled");
        }
    }
}

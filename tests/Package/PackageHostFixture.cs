/*
 * Builds the test environment once. The constructor copies data/Jobs to a new temporary folder,
 * writes a fake distribution and its registry key, then starts one STA background thread that runs
 * queued actions in order. The host, the package, the opened solution and the command table are
 * all created on that thread. OnUiThread is the only way in: it queues a function, blocks until it
 * finishes and passes its result or exception back. StatesFor and Execute both go through it.
 * Dispose ends the queue, removes the registry key and deletes the folder.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.ExceptionServices;
using System.Threading;
using DevEnv;
using Telerik.WinControls.VSX.VSPackage;
using Xunit;

namespace Tests.Package
{
    /// <summary>
    /// The WinForms package loaded in the Visual Studio stand-in the way the host example loads it,
    /// over a copy of data/Jobs: a WinForms project without the suite (Plain), one that references the
    /// suite's main assembly from an installed distribution (Suite), and that distribution, registered
    /// where the distribution searcher looks and holding a style builder that leaves a marker file.
    /// One per test run: the shell's global service provider and UI thread are set once per process.
    /// </summary>
    public sealed class PackageHostFixture : IDisposable
    {
        /// <summary>
        /// Registry path under HKLM beneath which the distribution is registered. VersionKey
        /// appends the first three parts of SuiteVersion to it.
        /// </summary>
        private const string InstallKey = @"Software\Telerik\" + Telerik.WinControls.VSX.GlobalConstants.RadControlsForWinFormsProductKeyName;
        /// <summary>
        /// ToString(3) gives 2024.1.130, so the key ends in \2024.1.130, while the built assembly
        /// carries all four parts, 2024.1.130.48.
        /// </summary>
        private static readonly Version SuiteVersion = new Version(2024, 1, 130, 48);

        /// <summary>
        /// Work for the UI thread. OnUiThread adds to it, and Dispose's CompleteAdding ends the
        /// consuming loop once the queued actions have run.
        /// </summary>
        private readonly BlockingCollection<Action> uiQueue = new BlockingCollection<Action>();
        private readonly Thread uiThread;

        public PackageHostFixture()
        {
            this.Folder = Path.Combine(Path.GetTempPath(), "package-jobs-" + Guid.NewGuid().ToString("N"));
            CopyFolder(Path.Combine(FindDataFolder(), "Jobs"), this.Folder);
            this.MakeDistribution(Path.Combine(this.Folder, "dist"));

            // GetConsumingEnumerable blocks while the queue is empty and finishes only after
            // CompleteAdding, so this thread lives as long as the fixture.
            this.uiThread = new Thread(() =>
            {
                foreach (var action in this.uiQueue.GetConsumingEnumerable())
                {
                    action();
                }
            });
            // SetApartmentState has to come before Start, and the single-threaded apartment is
            // what WinForms UI code expects.
            this.uiThread.SetApartmentState(ApartmentState.STA);
            // A background thread, so an action that never returns does not keep the test process
            // alive.
            this.uiThread.IsBackground = true;
            this.uiThread.Start();

            // Creating host, package and commands on the UI thread means every later call through
            // OnUiThread meets them on the thread that made them. The true return only fits the
            // Func signature.
            this.OnUiThread(() =>
            {
                this.Host = new VsHost();
                this.Package = new WinControlsVSXPackage();
                this.Host.Load(this.Package);
                this.Host.OpenSolution(Path.Combine(this.Folder, "Jobs.sln"));
                this.Commands = new CommandTable(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WinControlsVSX.vsct"));
                return true;
            });
        }

        public string Folder { get; private set; }

        public VsHost Host { get; private set; }

        public WinControlsVSXPackage Package { get; private set; }

        public CommandTable Commands { get; private set; }

        private string VersionKey
        {
            get { return InstallKey + @"\" + SuiteVersion.ToString(3); }
        }

        public string StyleBuilderMarker
        {
            get { return Path.Combine(this.Folder, "dist", "Bin40", "style-builder-started"); }
        }

        /// <summary>
        /// Selects the project (nothing for null), or an item of it, and asks the state of every command,
        /// as Visual Studio does before it shows the menus.
        /// </summary>
        public Dictionary<string, string> StatesFor(string project, string item = null)
        {
            return this.OnUiThread(() =>
            {
                if (item == null)
                {
                    this.Host.SelectProject(project);
                }
                else
                {
                    this.Host.SelectProjectItem(project, item);
                }
                // The value is the status enum's ToString text. ToDictionary throws if two
                // commands in the table share a name.
                return this.Commands.Commands.ToDictionary(c => c.Name, c => this.Host.QueryStatus(c.CommandSet, c.Id).ToString());
            });
        }

        /// <summary>Selects the project and clicks the command.</summary>
        public int Execute(string project, string command)
        {
            return this.OnUiThread(() =>
            {
                this.Host.SelectProject(project);
                var entry = this.Commands[command];
                return this.Host.Execute(entry.CommandSet, entry.Id);
            });
        }

        public T OnUiThread<T>(Func<T> function)
        {
            // result and error are written on the UI thread and read here only after done is set,
            // so the caller sees the values the action stored.
            T result = default(T);
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                this.uiQueue.Add(() =>
                {
                    try
                    {
                        result = function();
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                // Two minutes bounds a UI thread held up, for example by a modal dialog, before
                // the test fails with a TimeoutException.
                if (!done.Wait(TimeSpan.FromMinutes(2)))
                {
                    throw new TimeoutException("The stand-in's UI thread did not come back (a dialog waiting?)");
                }
            }
            if (error != null)
            {
                // Rethrows on the calling thread while keeping the stack trace from the UI thread.
                ExceptionDispatchInfo.Capture(error).Throw();
            }
            return result;
        }

        public void Dispose()
        {
            this.uiQueue.CompleteAdding();
            // The false argument means a key that is already gone raises no exception.
            Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(this.VersionKey, false);
            try
            {
                // A file still in use makes Delete throw IOException. The folder is then left
                // behind instead of failing the run.
                Directory.Delete(this.Folder, true);
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// An installed distribution: its Bin40 folder holds an assembly with the suite's main assembly
        /// name and a style builder that writes the marker; the registry names its folder.
        /// </summary>
        private void MakeDistribution(string installFolder)
        {
            var binFolder = Path.Combine(installFolder, "Bin40");
            Directory.CreateDirectory(binFolder);

            // A dynamic assembly named Telerik.WinControls with the full SuiteVersion and one
            // public type, RadControl. AssemblyBuilderAccess.Save allows it to be written to Bin40
            // as Telerik.WinControls.dll.
            var name = new AssemblyName("Telerik.WinControls") { Version = SuiteVersion };
            var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(name, AssemblyBuilderAccess.Save, binFolder);
            var module = assembly.DefineDynamicModule("Telerik.WinControls", "Telerik.WinControls.dll");
            module.DefineType("Telerik.WinControls.RadControl", TypeAttributes.Public).CreateType();
            assembly.Save("Telerik.WinControls.dll");

            var styleBuilder = Path.Combine(binFolder, "VisualStyleBuilder.exe");
            // A shell script under an .exe name. When run, it writes style-builder-started into
            // its own folder, the path StyleBuilderMarker names.
            File.WriteAllText(styleBuilder, "#!/bin/sh\necho started > \"$(dirname \"$0\")/style-builder-started\"\n");
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // Without the execute bit the script could not be started on Unix. WaitForExit
                // makes sure the bit is set before the constructor goes on.
                System.Diagnostics.Process.Start("chmod", "+x \"" + styleBuilder + "\"").WaitForExit();
            }

            using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(this.VersionKey))
            {
                // The value ends in a separator, for example <Folder>/dist/ on Unix.
                key.SetValue("InstallDir", installFolder + Path.DirectorySeparatorChar);
            }
        }

        private static string FindDataFolder()
        {
            var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the output folder to the first ancestor holding Package/data. If there
            // is none, folder becomes null and the Combine below throws NullReferenceException.
            while (folder != null && !Directory.Exists(Path.Combine(folder.FullName, "Package", "data")))
            {
                folder = folder.Parent;
            }
            return Path.Combine(folder.FullName, "Package", "data");
        }

        private static void CopyFolder(string source, string target)
        {
            Directory.CreateDirectory(target);
            // File.Copy does not overwrite, which is fine here because the target folder is new
            // and named by a GUID.
            foreach (var file in Directory.GetFiles(source))
            {
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
            }
            foreach (var folder in Directory.GetDirectories(source))
            {
                CopyFolder(folder, Path.Combine(target, Path.GetFileName(folder)));
            }
        }
    }

    /// <summary>
    /// Test classes marked [Collection("Package")] share one PackageHostFixture and one
    /// ServicesFixture, created once for the collection and disposed after its last test. xUnit
    /// does not run tests of one collection in parallel.
    /// </summary>
    [CollectionDefinition("Package")]
    public class PackageCollection : ICollectionFixture<PackageHostFixture>, ICollectionFixture<Tests.WebServices.ServicesFixture>
    {
    }
}

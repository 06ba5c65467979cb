using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Tests.Converter
{
    /// <summary>
    /// What a converter run needs on this machine: a display for the rewriters' DoEvents calls, a
    /// culture name for the workspace's build host, and a restored copy of a fixture solution
    /// (the fixture's C# files are stored as *.cs.txt so the test project does not compile them).
    /// </summary>
    public static class ConverterFixture
    {
        private static readonly object gate = new object();
        private static Process xvfb;

        public static void PrepareEnvironment()
        {
            lock (gate)
            {
                CopyBuildHostBesideShadowCopy();
                CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("en-US");
                CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("en-US");
                if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")) && xvfb == null)
                {
                    var display = ":" + (90 + Process.GetCurrentProcess().Id % 400);
                    xvfb = Process.Start(new ProcessStartInfo("Xvfb", display + " -nolisten tcp -terminate") { UseShellExecute = false, RedirectStandardError = true });
                    System.Threading.Thread.Sleep(500);
                    Environment.SetEnvironmentVariable("DISPLAY", display);
                    // -terminate ends the server when the test process, its only client, goes.
                    AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { xvfb.Kill(); } catch (InvalidOperationException) { } };
                }
            }
        }

        /// <summary>
        /// The workspace starts its build host from beside its own assembly; when the test runner
        /// runs a shadow copy of it, the build host is copied there from the output folder.
        /// </summary>
        private static void CopyBuildHostBesideShadowCopy()
        {
            var assembly = typeof(Microsoft.CodeAnalysis.MSBuild.MSBuildWorkspace).Assembly;
            var running = Path.GetDirectoryName(assembly.Location);
            var original = Path.GetDirectoryName(new Uri(assembly.CodeBase).LocalPath);
            var target = Path.Combine(running, "BuildHost-netcore");
            if (running == original || Directory.Exists(target))
            {
                return;
            }
            var source = Path.Combine(original, "BuildHost-netcore");
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                var destination = Path.Combine(target, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(destination));
                File.Copy(file, destination);
            }
        }

        /// <summary>
        /// Copies data/&lt;name&gt; to a new temporary folder, restores it and returns the path of
        /// its solution.
        /// </summary>
        public static string CopySolution(string name)
        {
            PrepareEnvironment();
            var source = Path.Combine(FindDataFolder(), name);
            var target = Path.Combine(Path.GetTempPath(), "conv-" + Guid.NewGuid().ToString("N").Substring(0, 8), name);
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                var relative = file.Substring(source.Length + 1);
                if (relative.EndsWith(".cs.txt"))
                {
                    relative = relative.Substring(0, relative.Length - 4);
                }
                var destination = Path.Combine(target, relative);
                Directory.CreateDirectory(Path.GetDirectoryName(destination));
                File.Copy(file, destination);
            }
            var solution = Directory.GetFiles(target, "*.sln").Single();
            var restore = Process.Start(new ProcessStartInfo("dotnet", "restore \"" + solution + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            restore.StandardOutput.ReadToEnd();
            restore.WaitForExit();
            return solution;
        }

        /// <summary>
        /// Text without blanks, so assertions do not depend on the spacing the rewriters leave.
        /// </summary>
        public static string Squeeze(string text)
        {
            return Regex.Replace(text, @"\s+", string.Empty);
        }

        private static string FindDataFolder()
        {
            var directory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (directory != null && !Directory.Exists(Path.Combine(directory.FullName, "Converter", "data")))
            {
                directory = directory.Parent;
            }
            return Path.Combine(directory.FullName, "Converter", "data");
        }
    }
}

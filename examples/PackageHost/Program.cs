using System;
using System.IO;
using System.Linq;
using DevEnv;
using Telerik.WinControls.Converter.VSPackage;
using Telerik.WinControls.VSX.VSPackage;

namespace PackageHost
{
    /// <summary>
    /// Plays Visual Studio for the WinForms package: creates the package, sites it in the Visual Studio
    /// stand-in, opens a solution, selects a project, prints the state of each of the package's commands
    /// and fires the command named on the command line ("Options" prints the package's options XML); a command
    /// of the converter's package (ConvertControls) is fired through that package.
    /// Usage: PackageHost solution.sln [project|-] [command]
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("Usage: PackageHost solution.sln [project|-] [command|Options]");
                return 2;
            }

            var host = new VsHost();
            var package = new WinControlsVSXPackage();
            host.Load(package);
            host.OpenSolution(args[0]);
            var selected = args.Length > 1 && args[1] != "-" ? args[1] : null;
            host.SelectProject(selected);

            var packageFolder = Path.GetDirectoryName(typeof(WinControlsVSXPackage).Assembly.Location);
            var commandTable = new CommandTable(Path.Combine(packageFolder, "WinControlsVSX.vsct"));
            Console.WriteLine("Solution: {0}", args[0]);
            Console.WriteLine("Selected: {0}", selected ?? "(nothing)");
            foreach (var command in commandTable.Commands)
            {
                Console.WriteLine("  {0,-32} {1}", command.Name, host.QueryStatus(command.CommandSet, command.Id));
            }

            if (args.Length > 2)
            {
                if (args[2] == "Options")
                {
                    Console.WriteLine(package.ProvideOptions());
                    return 0;
                }

                var command = commandTable.Commands.FirstOrDefault(c => c.Name == args[2]);
                if (command == null)
                {
                    // Not the WinForms package's command: the converter's package holds it.
                    host.Load(new WinFormsConverterPackage());
                    command = new CommandTable(Path.Combine(packageFolder, "WinFormsConverter.vsct"))[args[2]];
                }

                Console.WriteLine("Firing {0}", command.Name);
                var hr = host.Execute(command.CommandSet, command.Id);
                Console.WriteLine("Done (hr {0})", hr);
            }
            return 0;
        }
    }
}

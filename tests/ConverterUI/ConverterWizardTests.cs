using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevEnv;
using Microsoft.VisualStudio.OLE.Interop;
using Telerik.WinControls.Converter.VSPackage;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;
using Tests.Package;
using WinFormsConverterUI;
using Xunit;

namespace Tests.ConverterUI
{
    /// <summary>
    /// The converter's command opens the wizard over the open solution; the wizard is driven as a
    /// user drives it (tick controls, pick the mode, convert, finish). The converter's package is loaded
    /// beside the WinForms package in the fixture's Visual Studio stand-in, which also holds the
    /// installed distribution the wizard offers.
    /// </summary>
    [Collection("Package")]
    public class ConverterWizardTests
    {
        private static WinFormsConverterPackage converterPackage;

        private readonly PackageHostFixture fixture;

        public ConverterWizardTests(PackageHostFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Whole solution: only the ticked controls are converted, in every file; the project gets the
        /// distribution's reference, a backup, and the log names each changed file.
        /// </summary>
        [Fact]
        public void ConvertsTheTickedControlsOfTheWholeSolution()
        {
            var folder = CopySolution();
            int shownFiles = this.RunWizard(folder, wizard =>
            {
                TickOnly(wizard, "Button", "CheckBox");
                Field<RadButton>(wizard.mainScreenUserControl1, "btnConvert").PerformClick();
            });

            var project = Path.Combine(folder, "WinApp");
            var form2 = File.ReadAllText(Path.Combine(project, "Form2.cs"));
            Assert.Contains("Telerik.WinControls.UI.RadButton okButton", form2);
            Assert.Contains("Telerik.WinControls.UI.RadCheckBox agree", form2);
            var designer = File.ReadAllText(Path.Combine(project, "Form1.Designer.cs"));
            Assert.Contains("Telerik.WinControls.UI.RadButton button1", designer);
            Assert.Contains("System.Windows.Forms.TextBox textBox1", designer);
            Assert.Contains("System.Windows.Forms.Label label1", designer);

            Assert.Equal(2, shownFiles);
            var log = File.ReadAllText(Path.Combine(folder, "ConversionLog.txt"));
            Assert.Contains(Path.Combine(project, "Form2.cs"), log);
            Assert.Contains(Path.Combine(project, "Form1.Designer.cs"), log);
            Assert.Contains("Include=\"Telerik.WinControls", File.ReadAllText(Path.Combine(project, "WinApp.csproj")));
            Assert.Single(Directory.GetDirectories(project, "WinApp_Backup_*"));
        }

        /// <summary>
        /// Picked files: only the files ticked on the selection screen are converted, and their
        /// project still gets the distribution's reference.
        /// </summary>
        [Fact]
        public void ConvertsOnlyThePickedFiles()
        {
            var folder = CopySolution();
            var original = File.ReadAllText(Path.Combine(folder, "WinApp", "Form2.cs"));
            int shownFiles = this.RunWizard(folder, wizard =>
            {
                TickOnly(wizard, "Button", "CheckBox");
                Field<RadRadioButton>(wizard.mainScreenUserControl1, "convertFiles").IsChecked = true;
                Field<RadButton>(wizard.mainScreenUserControl1, "btnConvert").PerformClick();

                var selection = wizard.selectControlsToConvertUserControl1;
                Assert.True(selection.Visible);
                var tree = Field<TreeView>(selection, "treeViewFiles");
                tree.Nodes.Cast<TreeNode>().Single().Nodes.Cast<TreeNode>().Single(n => n.Text == "Form1.Designer.cs").Checked = true;
                Field<RadButton>(selection, "btnConvert").PerformClick();
            });

            var project = Path.Combine(folder, "WinApp");
            Assert.Equal(1, shownFiles);
            Assert.Equal(original, File.ReadAllText(Path.Combine(project, "Form2.cs")));
            Assert.Contains("Telerik.WinControls.UI.RadButton button1", File.ReadAllText(Path.Combine(project, "Form1.Designer.cs")));
            Assert.Contains("Include=\"Telerik.WinControls", File.ReadAllText(Path.Combine(project, "WinApp.csproj")));
        }

        /// <summary>
        /// Opens the solution, selects its project and fires the converter's command as the host
        /// example fires a command; the wizard is driven once its main screen is set up, then
        /// finished from the completion screen. Returns the number of files the completion screen
        /// lists. The fixture's solution is opened again afterwards.
        /// </summary>
        private int RunWizard(string folder, Action<MainFormWizard> drive)
        {
            int shownFiles = -1;
            Exception failure = null;
            this.fixture.OnUiThread(() =>
            {
                var package = ConverterPackage(this.fixture.Host);
                this.fixture.Host.OpenSolution(Path.Combine(folder, "WinApp.sln"));
                this.fixture.Host.SelectProject("WinApp");
                var commands = new CommandTable(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WinFormsConverter.vsct"));
                var command = commands["ConvertControls"];

                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (sender, e) =>
                {
                    // The main screen is set up once the wizard is shown: its list holds the controls.
                    var wizard = Application.OpenForms.OfType<MainFormWizard>().FirstOrDefault(
                        w => w.Visible && Field<RadCheckedListBox>(w.mainScreenUserControl1, "radCheckedListBox1").Items.Count > 0);
                    if (wizard == null)
                    {
                        return;
                    }

                    timer.Stop();
                    try
                    {
                        drive(wizard);
                        var completion = wizard.completionUserControl1;
                        Assert.False(wizard.progressScreenUserControl1.Visible);
                        shownFiles = Field<ListView>(completion, "listViewFiles").Items.Count;
                        Field<RadButton>(completion, "btnFinish").PerformClick();
                    }
                    catch (Exception ex)
                    {
                        failure = ex;
                        wizard.Close();
                    }
                };
                timer.Start();

                var commandSet = command.CommandSet;
                var hr = ((IOleCommandTarget)package).Exec(ref commandSet, command.Id, 0, IntPtr.Zero, IntPtr.Zero);
                timer.Dispose();
                this.fixture.Host.OpenSolution(Path.Combine(this.fixture.Folder, "Jobs.sln"));
                return hr;
            });

            if (failure != null)
            {
                throw failure;
            }

            return shownFiles;
        }

        /// <summary>
        /// The converter's package, sited in the host and initialised as the host loads a package,
        /// once per run; the host's own package stays the WinForms one.
        /// </summary>
        private static WinFormsConverterPackage ConverterPackage(VsHost host)
        {
            if (converterPackage == null)
            {
                var package = new WinFormsConverterPackage();
                host.Initialize(package);
                converterPackage = package;
            }

            return converterPackage;
        }

        private static void TickOnly(MainFormWizard wizard, params string[] controls)
        {
            var list = Field<RadCheckedListBox>(wizard.mainScreenUserControl1, "radCheckedListBox1");
            Field<RadButton>(wizard.mainScreenUserControl1, "btnClearAll").PerformClick();
            foreach (var control in controls)
            {
                list.Items.Single(i => i.Text == control).CheckState = ToggleState.On;
            }
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        private static string CopySolution()
        {
            var source = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(source.FullName, "ConverterUI", "data")))
            {
                source = source.Parent;
            }

            var from = Path.Combine(source.FullName, "ConverterUI", "data", "WinApp");
            var to = Path.Combine(Path.GetTempPath(), "converter-wizard-" + Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(to, file.Substring(from.Length + 1));
                if (target.EndsWith(".cs.txt"))
                {
                    target = target.Substring(0, target.Length - ".txt".Length);
                }

                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }

            return to;
        }
    }
}

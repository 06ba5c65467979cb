/*
 * Runs one conversion and shows its progress. StartConvert attaches the converter's event
 * handlers, sizes the progress bar, updates project references and then runs the whole solution
 * conversion. The converting handler filters documents and advances the bar. The converted handler
 * writes changed text to disk, keeps the prior text and logs the change. On completion, counts go
 * to analytics and the kept originals pass to the wizard's completion screen. Parent must be a
 * MainFormWizard.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using EnvDTE;
using Telerik.VSX.SolutionManagement;
using Telerik.WinControls.VSX.Helpers;
using WinFormsConverter;
using System.IO;
using Telerik.WinControls;
using Telerik.WinControls.Converter.VSPackage;
using Telerik.WinControls.UI;

namespace WinFormsConverterUI
{
    public partial class ProgressScreenUserControl : UserControl
    {
        private ISolutionStorage solutionStorage;
        /// <summary>
        /// Keyed by document path and project name, holding each written document's disk text from
        /// before the write; handed to the completion screen at the end.
        /// </summary>
        private Dictionary<Tuple<string, string>, string> modifiedFiles;
        private IServiceProvider serviceProvider;
        private WinFormsConvertor convertor;
        public RadProgressBar radProgressBar1;
        public RadSeparator radSeparator1;
        public RadButton btnConvert;
        public RoundRectShape roundRectShape1;
        public RadLabel referenceLabelForFutureReference;
        public RadLabel fileNameLabel;
        private string pathToSolution = string.Empty;
        private IContainer components = null;

        public ProgressScreenUserControl()
        {
            InitializeComponent();
        }

        public void StartConvert(IServiceProvider serviceProvider, WinFormsConvertor convertor)
        {
            this.serviceProvider = serviceProvider;
            this.convertor = convertor;
            var dte = serviceProvider.GetService(typeof(DTE)) as DTE;
            var pw = ProjectWrapFactory.Instance.GetForFirstSelectedProject(dte);
            var context = new WFWizardContext(pw, serviceProvider);
            Solution sln = context.DTE.Solution;

            // Handlers are attached before the conversion call below, since the progress,
            // write-back and hand-over steps all run inside them.
            this.convertor.SolutionConverted += new SolutionConverted(Convertor_SolutionConverted);
            this.convertor.DocumentConverting += new DocumentConverting(Convertor_DocumentConverting);
            this.convertor.DocumentConverted += new DocumentConverted(Convertor_DocumentConverted);
            this.pathToSolution = this.PathToSolution(sln);

            // An empty selection means the whole solution, so the bar is then sized from the
            // converter's own document count; 3 selected files give Maximum 3.
            int numberOfDocuments = ((MainFormWizard)this.Parent).SelectedFiles.Count();
            if(numberOfDocuments == 0)
            {
                numberOfDocuments = AsyncHelpers.RunSync(()=>convertor.GetNumberOfDocuments(pathToSolution));
            }
            this.radProgressBar1.Maximum = numberOfDocuments;
            this.radProgressBar1.Value1 = this.radProgressBar1.Minimum;
            this.fileNameLabel.Text = string.Empty;

            this.solutionStorage = SolutionStorageFactory.Create(context);
            this.modifiedFiles = new Dictionary<Tuple<string, string>, string>();

            // References are updated before any document is converted, and this text shows while
            // that call runs.
            this.fileNameLabel.Text = "Updating Projects References...";
            ((MainFormWizard)this.Parent).mainScreenUserControl1.UpdateReferences();
            this.fileNameLabel.Text = string.Empty;
            AsyncHelpers.RunSync(() => convertor.ConvertSolutionFromVSX(pathToSolution));
        }
        
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Visible = false;
        }

        private string PathToSolution(Solution solution)
        {
            return solution.Properties.Item("Path").Value as string;
        }

        private void Convertor_DocumentConverted(object sender, DocumentConvertedEventArgs e)
        {
            // Only documents whose new text differs from the current file are checked out,
            // written, recorded and logged; unchanged ones leave no trace.
            string snapshotText = File.ReadAllText(e.DocumentName);
            if (snapshotText != e.DocumentNewText)
            {
                this.solutionStorage.EnsureCheckedOut(e.DocumentName);
                File.WriteAllText(e.DocumentName, e.DocumentNewText);  
                var tupple = new Tuple<string, string>(e.DocumentName, e.ProjectName); 
                // Dictionary.Add throws if the same document and project pair arrives twice.
                this.modifiedFiles.Add(tupple, snapshotText);
                this.Log(e.DocumentName, e.Log);
            }
        }

        private void Log(string changedFile, string changes)
        {
            // The log sits beside the solution and is appended to, so it grows across runs: the
            // file path on one line, then the converter's log text.
            var fileName = Path.Combine(Path.GetDirectoryName(this.pathToSolution), "ConversionLog.txt");
            File.AppendAllText(fileName, string.Format("{0}{1}{2}{3}", changedFile, Environment.NewLine,
                changes, Environment.NewLine));
        }

        private void Convertor_DocumentConverting(object sender, DocumentConvertingCancelEventArgs e)
        {
            // With a non-empty selection, documents outside it are cancelled before the bar
            // advances, so Value1 counts only documents that go on to be processed.
            if (((MainFormWizard)this.Parent).SelectedFiles.Count() > 0)
            {
                if (!((MainFormWizard) this.Parent).SelectedFiles.ContainsKey(e.DocumentName))
                {
                    e.Cancel = true;
                    return;
                }
            }
            this.radProgressBar1.Value1++;
            // Lets queued window messages, such as the bar and label repaint, run while the
            // conversion is still going.
            Application.DoEvents();
            if (!string.IsNullOrEmpty(e.DocumentName))
            {
                this.fileNameLabel.Image = Resources.WaitingIndicator16x;
                // For the third of five documents this reads "Processing file Form1.cs (3/5)".
                this.fileNameLabel.Text = $"Processing file {Path.GetFileName(e.DocumentName)} ({this.radProgressBar1.Value1}/{this.radProgressBar1.Maximum})";
            }
        }

        private void Convertor_SolutionConverted(object sender, SolutionConvertedEventArgs e)
        {
            this.fileNameLabel.Image = null;
            MainFormWizard.AnalyticsMonitor.TrackFeatureValue("MainScreen.TotalNumberOfDocuments", radProgressBar1.Maximum);
            MainFormWizard.AnalyticsMonitor.TrackFeatureValue("MainScreen.NumberOfModifiedDocuments", modifiedFiles.Count);

            // Hides itself before the hand-over so the completion screen takes its place.
            this.Visible = false;
            ((MainFormWizard)this.Parent).completionUserControl1.FinishConvert(this.serviceProvider, this.convertor, this.modifiedFiles, this.pathToSolution);

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

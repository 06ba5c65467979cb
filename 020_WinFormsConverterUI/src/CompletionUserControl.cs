/*
 * Shows the outcome of a conversion run once FinishConvert has been called. That call stores the
 * map from each changed file to its original text, fills the list and points the log link at a
 * file beside the solution, then shows the screen. Picking a row reads that file's current text
 * from disk and compares it with the stored original through DescribeChanges. The finish button
 * closes the hosting form with an OK result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using WinFormsConverter;

namespace WinFormsConverterUI
{
    /// <summary>
    /// The last screen: the files the conversion changed, with the lines that changed in the one
    /// picked, the place of the conversion log, and the button that closes the wizard.
    /// </summary>
    public partial class CompletionUserControl : UserControl
    {
        private const string LogFileName = "ConversionLog.txt";

        private IServiceProvider serviceProvider;
        private WinFormsConvertor convertor;
        /// <summary>
        /// Keyed by (file path, project name), the same tuple each list row keeps in its Tag; the
        /// value is the file's text before conversion.
        /// </summary>
        private Dictionary<Tuple<string, string>, string> modifiedFiles;
        private IContainer components = null;
        private RadLabel radLabelResult;
        private ListView listViewFiles;
        private TextBox textBoxChanges;
        private LinkLabel linkLabelLog;
        private RadSeparator radSeparator1;
        private RadButton btnFinish;

        public CompletionUserControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Shows the outcome: modifiedFiles holds, for each changed file (keyed by its path and its
        /// project's name), the text it had before the conversion.
        /// </summary>
        public void FinishConvert(IServiceProvider serviceProvider, WinFormsConvertor convertor, Dictionary<Tuple<string, string>, string> modifiedFiles, string pathToSolution)
        {
            this.serviceProvider = serviceProvider;
            this.convertor = convertor;
            this.modifiedFiles = modifiedFiles;

            // For example, three entries give "The conversion is complete. 3 file(s) changed:".
            this.radLabelResult.Text = modifiedFiles.Count == 0
                ? "The conversion is complete. No file needed changes."
                : string.Format("The conversion is complete. {0} file(s) changed:", modifiedFiles.Count);

            this.listViewFiles.BeginUpdate();
            this.listViewFiles.Items.Clear();
            foreach (var modifiedFile in modifiedFiles.Keys)
            {
                // The columns are file name, project and full path. The Tag holds the key tuple so
                // the selection handler can look up the original text.
                var item = new ListViewItem(new[] { Path.GetFileName(modifiedFile.Item1), modifiedFile.Item2, modifiedFile.Item1 }) { Tag = modifiedFile };
                this.listViewFiles.Items.Add(item);
            }

            this.listViewFiles.EndUpdate();
            // The refilled list has no selection, so any diff shown from an earlier call is
            // cleared.
            this.textBoxChanges.Text = string.Empty;

            // The log is looked for next to the solution file: "C:\Src\App.sln" gives
            // "C:\Src\ConversionLog.txt". The link stays hidden when that file does not exist.
            var logPath = Path.Combine(Path.GetDirectoryName(pathToSolution), LogFileName);
            this.linkLabelLog.Text = logPath;
            this.linkLabelLog.Tag = logPath;
            this.linkLabelLog.Visible = File.Exists(logPath);

            this.Visible = true;
        }

        /// <summary>
        /// The lines of the file before the conversion that are gone from it (marked -), then the
        /// lines the conversion brought in (marked +), each in its file's order.
        /// </summary>
        private static string DescribeChanges(string oldText, string newText)
        {
            // Both texts are cut at LF after turning CRLF into LF, so a line compares equal
            // whatever its line ending. Lines are matched by set membership, not position: old
            // "a\nb\nc" and new "a\nc\nd" give "- b" then "+ d", and a line that only moved is not
            // listed.
            var oldLines = oldText.Replace("\r\n", "\n").Split('\n');
            var newLines = newText.Replace("\r\n", "\n").Split('\n');
            var oldSet = new HashSet<string>(oldLines);
            var newSet = new HashSet<string>(newLines);
            var changes = new StringBuilder();
            foreach (var line in oldLines.Where(l => !newSet.Contains(l)))
            {
                changes.Append("- ").Append(line).Append(Environment.NewLine);
            }

            foreach (var line in newLines.Where(l => !oldSet.Contains(l)))
            {
                changes.Append("+ ").Append(line).Append(Environment.NewLine);
            }

            return changes.ToString();
        }

        private void ListViewFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.listViewFiles.SelectedItems.Count == 0)
            {
                this.textBoxChanges.Text = string.Empty;
                return;
            }

            var modifiedFile = (Tuple<string, string>)this.listViewFiles.SelectedItems[0].Tag;
            // A file that no longer exists is compared as empty text, so every non-blank line it
            // had shows as removed.
            var newText = File.Exists(modifiedFile.Item1) ? File.ReadAllText(modifiedFile.Item1) : string.Empty;
            this.textBoxChanges.Text = DescribeChanges(this.modifiedFiles[modifiedFile], newText);
        }

        private void LinkLabelLog_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opening the log is left to the system; a failure leaves the wizard as it is.
            try
            {
                System.Diagnostics.Process.Start((string)this.linkLabelLog.Tag);
            }
            catch
            {
            }
        }

        private void BtnFinish_Click(object sender, EventArgs e)
        {
            // Setting DialogResult before Close lets whoever showed the form read OK as the
            // result.
            var form = this.FindForm();
            form.DialogResult = DialogResult.OK;
            form.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The result label sits at the top, then the file list and the diff box. The diff box is
        /// monospace, read-only and unwrapped so changed lines keep their columns. The log link,
        /// separator and finish button sit below, in an 800 by 500 area matching the wizard's other
        /// screens.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.radLabelResult = new Telerik.WinControls.UI.RadLabel();
            this.listViewFiles = new System.Windows.Forms.ListView();
            this.textBoxChanges = new System.Windows.Forms.TextBox();
            this.linkLabelLog = new System.Windows.Forms.LinkLabel();
            this.radSeparator1 = new Telerik.WinControls.UI.RadSeparator();
            this.btnFinish = new Telerik.WinControls.UI.RadButton();
            this.SuspendLayout();
            // 
            // radLabelResult
            // 
            this.radLabelResult.Font = new System.Drawing.Font("Arial", 10.5F);
            this.radLabelResult.ForeColor = System.Drawing.Color.FromArgb(62, 72, 77);
            this.radLabelResult.Location = new System.Drawing.Point(20, 5);
            this.radLabelResult.Name = "radLabelResult";
            this.radLabelResult.TabIndex = 0;
            // 
            // listViewFiles
            // 
            this.listViewFiles.Columns.Add("File", 200);
            this.listViewFiles.Columns.Add("Project", 140);
            this.listViewFiles.Columns.Add("Path", 400);
            this.listViewFiles.FullRowSelect = true;
            this.listViewFiles.HideSelection = false;
            this.listViewFiles.Location = new System.Drawing.Point(20, 30);
            this.listViewFiles.MultiSelect = false;
            this.listViewFiles.Name = "listViewFiles";
            this.listViewFiles.Size = new System.Drawing.Size(760, 150);
            this.listViewFiles.TabIndex = 1;
            this.listViewFiles.View = System.Windows.Forms.View.Details;
            this.listViewFiles.SelectedIndexChanged += new System.EventHandler(this.ListViewFiles_SelectedIndexChanged);
            // 
            // textBoxChanges
            // 
            this.textBoxChanges.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9F);
            this.textBoxChanges.Location = new System.Drawing.Point(20, 188);
            this.textBoxChanges.Multiline = true;
            this.textBoxChanges.Name = "textBoxChanges";
            this.textBoxChanges.ReadOnly = true;
            this.textBoxChanges.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxChanges.Size = new System.Drawing.Size(760, 220);
            this.textBoxChanges.TabIndex = 2;
            this.textBoxChanges.WordWrap = false;
            // 
            // linkLabelLog
            // 
            this.linkLabelLog.AutoSize = true;
            this.linkLabelLog.Location = new System.Drawing.Point(20, 418);
            this.linkLabelLog.Name = "linkLabelLog";
            this.linkLabelLog.TabIndex = 3;
            this.linkLabelLog.TabStop = true;
            this.linkLabelLog.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabelLog_LinkClicked);
            // 
            // radSeparator1
            // 
            this.radSeparator1.Location = new System.Drawing.Point(20, 448);
            this.radSeparator1.Name = "radSeparator1";
            this.radSeparator1.Size = new System.Drawing.Size(760, 4);
            this.radSeparator1.TabIndex = 4;
            // 
            // btnFinish
            // 
            this.btnFinish.BackColor = System.Drawing.Color.FromArgb(44, 177, 68);
            this.btnFinish.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold);
            this.btnFinish.ForeColor = System.Drawing.Color.White;
            this.btnFinish.Location = new System.Drawing.Point(640, 458);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(140, 34);
            this.btnFinish.TabIndex = 5;
            this.btnFinish.Text = "FINISH";
            this.btnFinish.Click += new System.EventHandler(this.BtnFinish_Click);
            // 
            // CompletionUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnFinish);
            this.Controls.Add(this.radSeparator1);
            this.Controls.Add(this.linkLabelLog);
            this.Controls.Add(this.textBoxChanges);
            this.Controls.Add(this.listViewFiles);
            this.Controls.Add(this.radLabelResult);
            this.Name = "CompletionUserControl";
            this.Size = new System.Drawing.Size(800, 500);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

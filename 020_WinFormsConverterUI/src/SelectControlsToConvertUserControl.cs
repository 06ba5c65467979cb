using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EnvDTE;
using Telerik.WinControls.UI;
using Telerik.WinControls.VSX.Helpers;
using WinFormsConverter;

namespace WinFormsConverterUI
{
    /// <summary>
    /// The screen on which the files to convert are picked: the solution's WinForms projects with
    /// their code files, each with a check box.
    /// </summary>
    public partial class SelectControlsToConvertUserControl : UserControl
    {
        private IServiceProvider serviceProvider;
        private WinFormsConvertor convertor;
        private IContainer components = null;
        private RadLabel radLabelSelectFiles;
        private TreeView treeViewFiles;
        private RadSeparator radSeparator1;
        private RadButton btnConvert;

        public SelectControlsToConvertUserControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Lists the code files of every project that references System.Windows.Forms, none
        /// ticked, and shows this screen. The files ticked here become the form's SelectedFiles
        /// when the convert button is clicked.
        /// </summary>
        public void FillTree(IServiceProvider serviceProvider, WinFormsConvertor convertor)
        {
            this.serviceProvider = serviceProvider;
            this.convertor = convertor;

            var dte = serviceProvider.GetService(typeof(DTE)) as DTE;
            var projectSearcher = new ProjectSearcher(dte.Solution);

            this.treeViewFiles.BeginUpdate();
            this.treeViewFiles.Nodes.Clear();
            foreach (var project in projectSearcher.GetProjectList())
            {
                var projectWrap = ProjectWrapFactory.Instance.GetForProject(project);
                if (projectWrap.GetAssemblyReference("System.Windows.Forms") == null)
                {
                    continue;
                }

                var projectNode = new TreeNode(projectWrap.ProjectName) { Tag = projectWrap.FullName };
                this.AddFiles(projectNode, project.ProjectItems);
                if (projectNode.Nodes.Count > 0)
                {
                    this.treeViewFiles.Nodes.Add(projectNode);
                }
            }

            this.treeViewFiles.ExpandAll();
            this.treeViewFiles.EndUpdate();

            this.btnConvert.Enabled = false;
            this.Visible = true;
        }

        /// <summary>
        /// Adds the C# and Visual Basic files among the items, and among their nested items, as
        /// children of the project's node; build output under obj is left out, as the converter
        /// leaves it out.
        /// </summary>
        private void AddFiles(TreeNode projectNode, ProjectItems projectItems)
        {
            if (projectItems == null)
            {
                return;
            }

            foreach (ProjectItem item in projectItems)
            {
                var fileName = item.FileCount > 0 ? item.FileNames[1] : null;
                var extension = Path.GetExtension(fileName ?? string.Empty).ToLowerInvariant();
                if ((extension == ".cs" || extension == ".vb") && !fileName.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar).Contains("obj"))
                {
                    projectNode.Nodes.Add(new TreeNode(Path.GetFileName(fileName)) { Tag = fileName, ToolTipText = fileName });
                }

                this.AddFiles(projectNode, item.ProjectItems);
            }
        }

        /// <summary>
        /// Ticking a project ticks all its files; the convert button is enabled while a file is
        /// ticked.
        /// </summary>
        private void TreeViewFiles_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Action != TreeViewAction.Unknown && e.Node.Parent == null)
            {
                foreach (TreeNode fileNode in e.Node.Nodes)
                {
                    fileNode.Checked = e.Node.Checked;
                }
            }

            this.btnConvert.Enabled = this.treeViewFiles.Nodes.Cast<TreeNode>().Any(p => p.Nodes.Cast<TreeNode>().Any(f => f.Checked));
        }

        /// <summary>
        /// Every ticked file is a key of SelectedFiles (its project's path is the value), and so is
        /// the path of each project that holds one (its name is the value): the progress screen
        /// converts only the files among the keys, and the main screen updates the references of
        /// only the projects among them.
        /// </summary>
        private void BtnConvert_Click(object sender, EventArgs e)
        {
            var wizard = (MainFormWizard)this.Parent;
            wizard.SelectedFiles.Clear();
            foreach (TreeNode projectNode in this.treeViewFiles.Nodes)
            {
                var projectPath = (string)projectNode.Tag;
                foreach (TreeNode fileNode in projectNode.Nodes)
                {
                    if (fileNode.Checked)
                    {
                        wizard.SelectedFiles[(string)fileNode.Tag] = projectPath;
                        wizard.SelectedFiles[projectPath] = projectNode.Text;
                    }
                }
            }

            this.Visible = false;
            wizard.progressScreenUserControl1.StartConvert(this.serviceProvider, this.convertor);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.radLabelSelectFiles = new Telerik.WinControls.UI.RadLabel();
            this.treeViewFiles = new System.Windows.Forms.TreeView();
            this.radSeparator1 = new Telerik.WinControls.UI.RadSeparator();
            this.btnConvert = new Telerik.WinControls.UI.RadButton();
            this.SuspendLayout();
            // 
            // radLabelSelectFiles
            // 
            this.radLabelSelectFiles.Font = new System.Drawing.Font("Arial", 10.5F);
            this.radLabelSelectFiles.ForeColor = System.Drawing.Color.FromArgb(62, 72, 77);
            this.radLabelSelectFiles.Location = new System.Drawing.Point(20, 5);
            this.radLabelSelectFiles.Name = "radLabelSelectFiles";
            this.radLabelSelectFiles.TabIndex = 0;
            this.radLabelSelectFiles.Text = "Select the files to convert:";
            // 
            // treeViewFiles
            // 
            this.treeViewFiles.CheckBoxes = true;
            this.treeViewFiles.Location = new System.Drawing.Point(20, 30);
            this.treeViewFiles.Name = "treeViewFiles";
            this.treeViewFiles.ShowNodeToolTips = true;
            this.treeViewFiles.Size = new System.Drawing.Size(760, 410);
            this.treeViewFiles.TabIndex = 1;
            this.treeViewFiles.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewFiles_AfterCheck);
            // 
            // radSeparator1
            // 
            this.radSeparator1.Location = new System.Drawing.Point(20, 448);
            this.radSeparator1.Name = "radSeparator1";
            this.radSeparator1.Size = new System.Drawing.Size(760, 4);
            this.radSeparator1.TabIndex = 2;
            // 
            // btnConvert
            // 
            this.btnConvert.BackColor = System.Drawing.Color.FromArgb(44, 177, 68);
            this.btnConvert.Enabled = false;
            this.btnConvert.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold);
            this.btnConvert.ForeColor = System.Drawing.Color.White;
            this.btnConvert.Location = new System.Drawing.Point(640, 458);
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.Size = new System.Drawing.Size(140, 34);
            this.btnConvert.TabIndex = 3;
            this.btnConvert.Text = "CONVERT";
            this.btnConvert.Click += new System.EventHandler(this.BtnConvert_Click);
            // 
            // SelectControlsToConvertUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnConvert);
            this.Controls.Add(this.radSeparator1);
            this.Controls.Add(this.treeViewFiles);
            this.Controls.Add(this.radLabelSelectFiles);
            this.Name = "SelectControlsToConvertUserControl";
            this.Size = new System.Drawing.Size(800, 500);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

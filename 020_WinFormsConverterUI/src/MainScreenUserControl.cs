using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.Localization;
using Telerik.WinControls.Themes;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using Telerik.WinControls.VSX.AssemblyDiscovery;
using Telerik.WinControls.VSX.Helpers;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.ProjectConfigurators;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Actions;
using Telerik.VSX.WizardEngine.Helpers;
using Telerik.VSX.WizardFramework;
using WinFormsConverter;
using System.Drawing;
using EnvDTE;
using System.IO;
using DistributionDiscovery = Telerik.VSX.DistributionListing.DistributionDiscovery;

namespace WinFormsConverterUI
{
    //The class serves as the main wizards screen
    public partial class MainScreenUserControl : UserControl
    {
        #region  Private fields

        private const string MissingNetForRichTextBoxMessage = "Converting System.Windows.Forms.RichTextBox requires " +
                   "project(s) to target .Net framework 4.0 and usage of the .Net 4.0 of the Telerik Assemblies.\n" +
                   "Click ‘Return’ button to back to wizard and select a version with .40 suffix to ensure RichTextBox instances are converted.\n" +
                   "Otherwise, click ‘Continue’ button to proceed conversion process without RichTextBox instances.";

        private IServiceProvider serviceProvider;

        private WFWizardContext context;

        private ProjectWrap projectWrap;

        private IDistribution distribution;

        private WinFormsConvertor convertor;

        private DTE dte;

        /// <summary>
        /// These file names are matched as suffixes of the distribution's load information strings.
        /// </summary>
        private readonly string[] mainAssemblies = new string[] 
        { 
            "TelerikCommon.dll",
            "Telerik.WinControls.dll",
            "Telerik.WinControls.UI.dll", 
            "Telerik.WinControls.GridView.dll", 
            "Telerik.WinControls.RichTextEditor.dll",
        };

        private RadListVisualItem lastHoveredDDLItem;

        private readonly System.Drawing.Font arial_10_5 = new System.Drawing.Font("Arial", 10.5f);

        private BaseListViewVisualItem lastHoveredItem;

        #endregion

        ////////////////////////////////////////////////////////////////////////////////////////////////////

        #region  Constructors

        public MainScreenUserControl()
        {
            this.InitializeComponent();

            // This must run after InitializeComponent, because it configures the drop-down created
            // there.
            this.SetupVersionDropDownList();
        }

        #endregion  Constructors

        ////////////////////////////////////////////////////////////////////////////////////////////////////

        private DistributionDiscovery.DistributionToken DistributionToken
        {
            // Throws when nothing is selected. SetupControls disables the convert button when no
            // distribution is found.
            get
            {
                return (DistributionDiscovery.DistributionToken)this.radDropDownList1.SelectedItem.DataBoundItem;
            }
        }

        public void UpdateReferences()
        {
            this.distribution = GetDistribution();
            var referenceKeys = GetAssemblyReferences(this.distribution);
            // Only distribution assemblies that match an entry of mainAssemblies survive this
            // filter. The RichTextEditor and GridView assemblies also depend on which types the
            // convertor has found.
            var referenceAssembliesInfos = this.GetFilteredAdditionalReferences(mainAssemblies, referenceKeys);

            var projectSearcher = this.GetProjectSearcher(dte.Solution);
            MainFormWizard.AnalyticsMonitor.TrackFeatureValue("MainScreen.NumberOfProjectsInSolution", projectSearcher.GetProjectList().Count);
            
            foreach (var project in projectSearcher.GetProjectList())
            {
                var projectWrap = ProjectWrapFactory.Instance.GetForProject(project);

                if (projectWrap.GetAssemblyReference("System.Windows.Forms") != null)
                {
                    // An empty SelectedFiles means every WinForms project is processed. Otherwise
                    // only projects whose FullName is a key in SelectedFiles are processed, and
                    // the rest are skipped before backup and reference changes.
                    if (((MainFormWizard)this.Parent).SelectedFiles.Any() 
                        && !((MainFormWizard)this.Parent).SelectedFiles.ContainsKey(projectWrap.FullName))
                    {
                        continue;
                    }
                            
                    if (this.checkBackupSolution.Checked)
                    {
                    CreateBackup(projectWrap);
                    }                   

                    foreach (var referenceKey in referenceKeys)
                    {
                        string fileName = Path.GetFileNameWithoutExtension(referenceKey);
                        // A project that already references one of the distribution's assemblies
                        // gets that name added, so the reference manager updates it too. The list
                        // is shared by the whole loop, so names added for one project stay for
                        // every later project.
                        if (projectWrap.GetAssemblyReference(fileName) != null && !referenceAssembliesInfos.Contains(referenceKey))
                        {
                            referenceAssembliesInfos.Add(fileName);
                        }
                    }

                    var referenceManager = CreateReferenceManager(projectWrap, referenceAssembliesInfos);

                    // Any failure while updating one project's references is swallowed, so the
                    // remaining projects are still processed.
                    try
                    {
                        referenceManager.UpdateReferences();
                    }
                    catch
                    {
                    }
                }
            }
        }

        public void CreateBackup(Telerik.VSX.Internal.ProjectManagement.IProjectWrap projectWrap)
        {
            var path = Path.GetFullPath(projectWrap.ProjectFolderPath);
            DirectoryInfo d = new DirectoryInfo(path);

            var backupFolderProvider = new BackupFolderProvider();
            // The backup folder is created inside the project folder it copies.
            string backupFolderName = backupFolderProvider.GetFolder(string.Empty, d.Name);
            backupFolderName = Path.Combine(path, backupFolderName);
            try
            {
                DirectoryInfo source = new DirectoryInfo(path);
                DirectoryInfo target = new DirectoryInfo(backupFolderName);

                // GetDirectories returns a snapshot taken before the target folder exists, so the
                // new backup is not copied into itself. Older folders whose name contains
                // "_Backup_" are skipped inside CopyFolderRecursive.
                CopyFolderRecursive(source, target);
                this.context.LogService.Success(projectWrap.ProjectName, "Backup", backupFolderName);
            }
            catch (Exception ex)
            {
                string description = string.Format("{0}; {1}", backupFolderName, ex.Message);
                this.context.LogService.Error(projectWrap.ProjectName, "Backup Error", description);
            }
        }

        public void SetupControls(IServiceProvider serviceProvder, WinFormsConvertor convertor)
        {
            this.serviceProvider = serviceProvder;

            this.convertor = convertor;

            this.dte = serviceProvider.GetService(typeof(DTE)) as DTE;
            this.projectWrap = ProjectWrapFactory.Instance.GetForFirstSelectedProject(this.dte);
            this.context = new WFWizardContext(projectWrap, serviceProvider);
            var distributionSearcher = new WFDistributionSearcher();
            var disList = distributionSearcher.GetDistributions();
            this.radDropDownList1.DataSource = disList;

            // With no distribution to pick, conversion cannot start.
            if (disList == null || !disList.Any())
            {
                this.btnConvert.Enabled = false;
            }

            this.FillCheckedListBoxCore();
        }

        #region  Support methods

        /// <summary>
        /// Subfolders are copied first. The existence check below covers folders without
        /// subfolders, where CreateSubdirectory never created the target. Existing files in the
        /// target are overwritten.
        /// </summary>
        private static void CopyFolderRecursive(DirectoryInfo source, DirectoryInfo target)
        {
            foreach (DirectoryInfo dir in source.GetDirectories())
            {
                if (dir.Name.Contains("_Backup_"))
                {
                    continue;
                }

                DirectoryInfo tempDirs = target.CreateSubdirectory(dir.Name);
                CopyFolderRecursive(dir, tempDirs);
            }

            if (!Directory.Exists(target.FullName))
            {
                Directory.CreateDirectory(target.FullName);
            }

            foreach (FileInfo file in source.GetFiles())
            {
                file.CopyTo(Path.Combine(target.ToString(), file.Name), true);
            }
        }

        /// <summary>
        /// Keeps each load information string that ends with one of the additionalReferences file
        /// names, adding it once at the first accepted match. Strings matching no name are dropped.
        /// An empty result from ContainsTypeToConvert is read as "type not present".
        /// </summary>
        private IList<string> GetFilteredAdditionalReferences(IList<string> additionalReferences, IList<string> selectedReferencesLoadInfos)
        {
            List<string> result = new List<string>();

            foreach (var selectedReferencesLoadInfo in selectedReferencesLoadInfos)
            {
                foreach (var additionalReference in additionalReferences)
                {
                    if (selectedReferencesLoadInfo.EndsWith(additionalReference))
                    {
                        // RichTextEditor is needed only when RichTextBox instances are converted.
                        // The continue moves on to the next file name rather than to the next load
                        // information.
                        if (additionalReference == "Telerik.WinControls.RichTextEditor.dll" &&
                            string.IsNullOrEmpty(this.convertor.RootNode.ContainsTypeToConvert("System.Windows.Forms.RichTextBox")))
                        {
                            continue;
                        }

                        // GridView is kept when either DataGridView or CheckedListBox is present.
                        if (additionalReference == "Telerik.WinControls.GridView.dll" &&
                            string.IsNullOrEmpty(this.convertor.RootNode.ContainsTypeToConvert("System.Windows.Forms.DataGridView"))
                             && string.IsNullOrEmpty(this.convertor.RootNode.ContainsTypeToConvert("System.Windows.Forms.CheckedListBox")))
                        {
                            continue;
                        }
                        result.Add(selectedReferencesLoadInfo);
                        break;
                    }
                }
            }

            return result;
        }

        private void FillCheckedListBoxCore()
        {
            this.radCheckedListBox1.BeginUpdate();
            // The handler is detached while items are rebuilt, so setting the initial CheckState
            // does not write back into Node.Enable.
            this.radCheckedListBox1.ItemCheckedChanged -= RadCheckedListBox1_ItemCheckedChanged;
            this.radCheckedListBox1.Items.Clear();



            foreach (var node in this.convertor.RootNode.ChildNodes)
            {
                // Only control nodes become check list items. Each item's Value is the Node
                // itself, which the ItemCheckedChanged handler casts back.
                if (node.NodeType == NodeType.WinFormsControl || node.NodeType == NodeType.ExtendedWinFormsControl)
                {
                    ListViewDataItem dataItem = new ListViewDataItem(node);
                    dataItem.CheckState = node.Enable ? Telerik.WinControls.Enumerations.ToggleState.On : Telerik.WinControls.Enumerations.ToggleState.Off;
                    this.radCheckedListBox1.Items.Add(dataItem);
                }
            }
            this.radCheckedListBox1.ItemCheckedChanged += RadCheckedListBox1_ItemCheckedChanged;
            this.radCheckedListBox1.EndUpdate();
        }

        private void RadCheckedListBox1_ItemCheckedChanged(object sender, ListViewItemEventArgs e)
        {
            ((Node)e.Item.Value).Enable = e.Item.CheckState == Telerik.WinControls.Enumerations.ToggleState.On;
        }

        private IDistribution GetDistribution()
        {
            DistributionFactory distributionFactory = new DistributionFactory();
            Distribution distribution = distributionFactory.CreateDistribution(this.DistributionToken.GetLoadInformation(), this.context.DistributionInfo);
            return distribution;
        }

        private Telerik.VSX.ProjectListing.ProjectSearcher GetProjectSearcher(Solution solution)
        {
            return new ProjectSearcher(solution);
        }

        private IList<string> GetAssemblyReferences(IDistribution distribution)
        {
            List<string> result = new List<string>();
            foreach (var item in distribution.Items)
            {
                result.Add(item.AssemblyWrap.LoadInformation);
            }

            return result;
        }

        private ApplicationReferenceManager CreateReferenceManager(IProjectWrapUIComponents projectWrap, IList<string> assemblyReferenceKeys)
        {
            var referenceManager = new ApplicationReferenceManager(this.context, projectWrap, assemblyReferenceKeys, CheckShouldRemoveReference);
            // Hint paths are enforced so the updated references point at the chosen distribution's
            // files.
            referenceManager.ShouldEnsureHintPaths = true;
            return referenceManager;
        }

        /// <summary>
        /// A reference is removed when its assembly conforms to the chosen distribution or its name
        /// matches the distribution's name masks. A reference without an assembly name is judged by
        /// name alone.
        /// </summary>
        private bool CheckShouldRemoveReference(Telerik.VSX.ProjectConfiguration.IReferenceInfo referenceInfo)
        {
            var referencedAssemblyName = referenceInfo.GetAssemblyName();

            bool isAssemblyReferenceByVersion = false;
            if (referencedAssemblyName != null)
            {
                isAssemblyReferenceByVersion = this.distribution.CheckAssemblyConforms(referencedAssemblyName, false);
            }

            bool isAssemblyReferenceByName = this.context.DistributionInfo.CheckReferenceNameMatchesAssemblyNameMasks(referenceInfo.ReferenceName);

            return isAssemblyReferenceByVersion || isAssemblyReferenceByName;
        }

        #endregion   Support methods

        private void BtnConvert_Click(object sender, EventArgs e)
        {
            // This warning appears only for a distribution whose version revision is 20 and only
            // when RichTextBox is among the types to convert. OK disables the RichTextBox node and
            // continues, while Cancel leaves the user on this screen.
            if (this.DistributionToken.Version.Revision == 20 && !string.IsNullOrEmpty(this.convertor.RootNode.ContainsTypeToConvert("System.Windows.Forms.RichTextBox")))
            {
                if (RadMessageBox.Instance.ThemeName != "TelerikMetro")
                {
                    // Creating the theme instance makes the TelerikMetro theme available before
                    // its name is assigned.
                    TelerikMetroTheme tmr = new TelerikMetroTheme();
                    RadMessageBox.Instance.ThemeName = "TelerikMetro";
                }
                // CurrentProvider is static, so every later RadMessageBox uses this provider as
                // well.
                LocalizationProvider<RadMessageLocalizationProvider>.CurrentProvider = new DialogMessageLocalizationProvider();
                var result = RadMessageBox.Show(MissingNetForRichTextBoxMessage, "  Information.", MessageBoxButtons.OKCancel);
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    convertor.RootNode.ChildNodes.
                        Where(n => n.OldType == "System.Windows.Forms.RichTextBox").First().Enable = false;
                }
                else { return; }
            }
            MainFormWizard.AnalyticsMonitor.TrackFeature("MainScreen.ConvertButtonClick");

            foreach (var checkedItem in this.radCheckedListBox1.CheckedItems)
            {
                MainFormWizard.AnalyticsMonitor.TrackFeature("MainScreen.SelectedControlToConvert." + checkedItem.Text);
            }
            MainFormWizard.AnalyticsMonitor.TrackFeature("MainScreen.VersionToConvertTo." + this.radDropDownList1.SelectedItem.Text);
            this.Visible = false;
            // The button text is the only record of the chosen mode.
            // ConvertWholeSolution_CheckStateChanged sets it, so changing either string breaks
            // this branch.
            if (btnConvert.Text != "NEXT")
            {
                ((MainFormWizard)this.Parent).progressScreenUserControl1.StartConvert(serviceProvider, this.convertor);
            }
            else
            {
                ((MainFormWizard)this.Parent).selectControlsToConvertUserControl1.FillTree(serviceProvider, this.convertor);
            }
        }

        private void ConvertWholeSolution_CheckStateChanged(object sender, EventArgs e)
        {
            // Only convertFiles is tested. Any other state, including convertWholeSolution being
            // checked, means direct conversion.
            if (this.convertFiles.IsChecked)
            {
                this.btnConvert.Text = "NEXT";
            }
            else
            {
                this.btnConvert.Text = "CONVERT";
            }
        }

        private void RadDropDownList1_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {

        }

        private void LinkLabelGetLatest_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) { }

        private void RadTextBox1_TextChanged(object sender, EventArgs e)
        {
            // Clearing first keeps a single filter, which matches item text containing the typed
            // string. Empty text matches every item.
            this.radCheckedListBox1.FilterDescriptors.Clear();
            FilterDescriptor filterDescriptor = new FilterDescriptor("Text", FilterOperator.Contains, this.radTextBox1.Text);
            this.radCheckedListBox1.FilterDescriptors.Add(filterDescriptor);
        }

        private void BtnSelectAll_Click(object sender, EventArgs e)
        {
            this.radCheckedListBox1.CheckAllItems();
        }

        private void BtnClearAll_Click(object sender, EventArgs e)
        {
            this.radCheckedListBox1.UncheckAllItems();
        }

        private void RadDropDownList1_VisualListItemFormatting(object sender, VisualItemFormattingEventArgs args)
        {
            args.VisualItem.DrawBorder = false;
            // One shared font instance is reused instead of allocating a new font on every
            // formatting event.
            args.VisualItem.Font = this.arial_10_5;
            args.VisualItem.ForeColor = System.Drawing.Color.FromArgb(62, 72, 77);
            args.VisualItem.GradientStyle = Telerik.WinControls.GradientStyles.Solid;

            if (args.VisualItem.Selected)
            {
                args.VisualItem.BackColor = System.Drawing.Color.FromArgb(235, 236, 238); ;
            }
            else
            {
                // Resetting the local value lets the theme's back color apply again instead of a
                // stale hover or selection color.
                args.VisualItem.ResetValue(Telerik.WinControls.VisualElement.BackColorProperty, Telerik.WinControls.ValueResetFlags.Local);
            }
        }

        private void ListElement_MouseMove(object sender, MouseEventArgs e)
        {
            var visualItem =
                this.radDropDownList1.DropDownListElement.ListElement.ElementTree.GetElementAtPoint(e.Location)
                as Telerik.WinControls.UI.RadListVisualItem;
            if (visualItem != null)
            {
                // The previously hovered item loses its highlight unless it is selected. The
                // current item keeps the hover color until another item is hovered.
                if (this.lastHoveredDDLItem != null && this.lastHoveredDDLItem != visualItem && !this.lastHoveredDDLItem.Selected)
                {
                    this.lastHoveredDDLItem.ResetValue(Telerik.WinControls.VisualElement.BackColorProperty, Telerik.WinControls.ValueResetFlags.Local);
                }

                visualItem.BackColor = System.Drawing.Color.FromArgb(235, 236, 238);
                this.lastHoveredDDLItem = visualItem;
            }
        }

        private void SetupVersionDropDownList()
        {
            this.radDropDownList1.DropDownListElement.ItemHeight = 35;
            this.radDropDownList1.DropDownListElement.Popup.MouseMove += ListElement_MouseMove;
            this.radDropDownList1.DropDownListElement.ListElement.BorderColor = System.Drawing.Color.FromArgb(192, 197, 202);
            this.radDropDownList1.DropDownListElement.ListElement.BorderWidth = 2;
            this.radDropDownList1.DropDownListElement.ListElement.Shape = new Telerik.WinControls.RoundRectShape(3);
        }

        private void RadCheckedListBox1_VisualItemFormatting(object sender, ListViewVisualItemEventArgs e)
        {
            var checkElement = (Telerik.WinControls.UI.RadCheckBoxElement)e.VisualItem.ToggleElement;
            checkElement.Padding = new System.Windows.Forms.Padding(0, 0, 7, 0);
            checkElement.CheckMarkPrimitive.CheckElement.UseFixedCheckSize = false;
            checkElement.CheckMarkPrimitive.CheckElement.MinSize = new System.Drawing.Size(21, 21);
            checkElement.CheckMarkPrimitive.Border.ForeColor = System.Drawing.Color.FromArgb(150, 159, 168);
            checkElement.CheckMarkPrimitive.Border.Shape = new Telerik.WinControls.RoundRectShape(1);
            checkElement.CheckMarkPrimitive.Fill.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;

            e.VisualItem.DrawBorder = false;
            e.VisualItem.GradientStyle = Telerik.WinControls.GradientStyles.Solid;

            // Visual items are recycled, so the color must be set or reset on every formatting
            // pass.
            if (this.radCheckedListBox1.SelectedItem == e.VisualItem.Data)
            {
                e.VisualItem.BackColor = System.Drawing.Color.FromArgb(235, 236, 238);
            }
            else
            {
                e.VisualItem.ResetValue(Telerik.WinControls.VisualElement.BackColorProperty, Telerik.WinControls.ValueResetFlags.Local);
            }
        }

        private void RadCheckedListBox1_MouseMove(object sender, MouseEventArgs e)
        {
            var visualItem = this.radCheckedListBox1.ElementTree.GetElementAtPoint(e.Location) as Telerik.WinControls.UI.BaseListViewVisualItem;
            if (visualItem != null)
            {
                if (this.lastHoveredItem != null && this.lastHoveredItem != visualItem && !this.lastHoveredItem.Selected)
                {
                    this.lastHoveredItem.ResetValue(Telerik.WinControls.VisualElement.BackColorProperty, Telerik.WinControls.ValueResetFlags.Local);
                }

                visualItem.BackColor = System.Drawing.Color.FromArgb(235, 236, 238);
                this.lastHoveredItem = visualItem;
            }
        }

        private void BtnConvert_MouseEnter(object sender, EventArgs e)
        {
            this.btnConvert.BackColor = System.Drawing.Color.FromArgb(75, 188, 96);
        }

        private void BtnConvert_MouseLeave(object sender, EventArgs e)
        {
            this.btnConvert.BackColor = System.Drawing.Color.FromArgb(44, 177, 68);
        }

        private void BtnConvert_MouseDown(object sender, MouseEventArgs e)
        {
            this.btnConvert.BackColor = System.Drawing.Color.FromArgb(37, 150, 58);
        }

        private void BtnConvert_MouseUp(object sender, MouseEventArgs e)
        {
            this.btnConvert.BackColor = System.Drawing.Color.FromArgb(44, 177, 68);
        }

        private void BtnSelectAll_MouseEnter(object sender, EventArgs e)
        {
            RadButton btn = (RadButton)sender;
            
            btn.BackColor = System.Drawing.Color.FromArgb(190, 202, 207);
        }

        private void BtnSelectAll_MouseLeave(object sender, EventArgs e)
        {
            RadButton btn = (RadButton)sender;
            btn.BackColor = System.Drawing.Color.FromArgb(192, 197, 202);
        }

        private void BtnSelectAll_MouseDown(object sender, MouseEventArgs e)
        {
            RadButton btn = (RadButton)sender;
            btn.BackColor = System.Drawing.Color.FromArgb(173, 177, 182);
        }

        private void BtnSelectAll_MouseUp(object sender, MouseEventArgs e)
        {
            RadButton btn = (RadButton)sender;
            btn.BackColor = System.Drawing.Color.FromArgb(192, 197, 202);
        }
    }
}

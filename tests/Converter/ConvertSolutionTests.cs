/*
 * Each test copies a sample WinForms solution, hooks the converter's events to capture each
 * document's log or new text, runs a conversion, and checks the resulting code by substring.
 * ConvertSolution is expected to write the converted files to disk, while ConvertSolutionFromVSX
 * must leave them unchanged and hand the text out through DocumentConverted. Before a run, the
 * converter's RootNode tree of type mappings can be edited: disabling an entry keeps that control
 * as it is, and added accessor nodes map events to nested members. DocumentConverting can cancel a
 * document before it is converted.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WinFormsConverter;
using Xunit;
using static Tests.Converter.ConverterFixture;

namespace Tests.Converter
{
    /// <summary>
    /// The converter run on a small WinForms solution of each language, as Program.Main and the
    /// wizard run it.
    /// </summary>
    public class ConvertSolutionTests
    {
        [Fact]
        public void CSharpSolutionIsRewrittenToTheSuitesControls()
        {
            // Each test works on its own copy of the sample, so files written by one run never
            // reach another.
            var sln = CopySolution("CsApp");
            var folder = Path.Combine(Path.GetDirectoryName(sln), "CsApp");
            var logs = new Dictionary<string, string>();
            var convertor = new WinFormsConvertor();
            // Logs are keyed by bare file name, so a later document with the same name would
            // overwrite an earlier entry.
            convertor.DocumentConverted += (s, e) => logs[Path.GetFileName(e.DocumentName)] = e.Log;

            // Wait blocks until the whole solution is converted, so the files read below already
            // hold the new text.
            convertor.ConvertSolution(sln).Wait();

            // The expected strings below are written without spaces so they match the squeezed
            // text whatever the formatting.
            var designer = Squeeze(File.ReadAllText(Path.Combine(folder, "Form1.Designer.cs")));
            var form = Squeeze(File.ReadAllText(Path.Combine(folder, "Form1.cs")));
            // fields, creations and events
            Assert.Contains("privateTelerik.WinControls.UI.RadButtonbutton1;", designer);
            Assert.Contains("this.button1=newTelerik.WinControls.UI.RadButton();", designer);
            // Handlers keep their names even where the event is renamed, as the CheckStateChanged
            // and ItemCheckedChanged lines show.
            Assert.Contains("this.button1.Click+=this.button1_Click;", designer);
            Assert.Contains("this.checkBox1.CheckStateChanged+=this.checkBox1_CheckedChanged;", designer);
            Assert.Contains("this.checkedListBox1.ItemCheckedChanged+=this.checkedListBox1_ItemCheck;", designer);
            // Properties with no counterpart are dropped, and the designer log must report each
            // removal.
            Assert.DoesNotContain("UseVisualStyleBackColor", designer);
            Assert.DoesNotContain("MainMenuStrip", designer);
            // items follow their containers
            Assert.Contains("privateTelerik.WinControls.UI.RadMenuItemexitToolStripMenuItem;", designer);
            Assert.Contains("this.fileToolStripMenuItem.Items.AddRange(newTelerik.WinControls.RadItem[]{", designer);
            Assert.Contains("this.tabControl1.Pages.Add(this.tabPage1);", designer);
            // Tree nodes built in the designer keep their text and children as RadTreeNode
            // arguments.
            Assert.Contains("Telerik.WinControls.UI.RadTreeNodetreeNode2=newTelerik.WinControls.UI.RadTreeNode(\"Root\",newTelerik.WinControls.UI.RadTreeNode[]{", designer);
            // the form's code
            Assert.Contains("classForm1:Telerik.WinControls.UI.RadForm", form);
            Assert.Contains("comboBox1_SelectedIndexChanged(objectsender,Telerik.WinControls.UI.Data.PositionChangedEventArgse)", form);
            Assert.Contains("checkedListBox1_ItemCheck(objectsender,Telerik.WinControls.UI.ListViewItemEventArgse)", form);
            Assert.Contains("button1_Click(objectsender,EventArgse)", form);
            Assert.Contains("this.checkBox1.ToggleState==Telerik.WinControls.Enumerations.ToggleState.On", form);
            // Member accesses in user code are rewritten too, not only in the designer file.
            Assert.Contains("this.progressBar1.Value1=50;", form);
            Assert.Contains("this.tabControl1.SelectedPage=tabControl1.Pages[1];", form);
            Assert.Contains("selected=tabControl1.Pages.IndexOf(this.tabControl1.SelectedPage);", form);
            Assert.Contains("newTelerik.WinControls.UI.RadTreeNode[]{newTelerik.WinControls.UI.RadTreeNode(\"Child\")}", form);
            Assert.Contains("this.radioButton1.IsChecked=", form);
            // the log tells what changed
            Assert.Contains("Changed System.Windows.Forms.Button with Telerik.WinControls.UI.RadButton", logs["Form1.Designer.cs"]);
            Assert.Contains("Removed UseVisualStyleBackColor", logs["Form1.Designer.cs"]);
            // A document with nothing to change still raises DocumentConverted, with an empty log.
            Assert.Equal(string.Empty, logs["Program.cs"]);
        }

        [Fact]
        public void VisualBasicSolutionIsConvertedForTheWizardWithoutWritingFiles()
        {
            var sln = CopySolution("VbApp");
            var folder = Path.Combine(Path.GetDirectoryName(sln), "VbApp");
            // The original text is kept to prove that this run writes nothing back to disk.
            var original = File.ReadAllText(Path.Combine(folder, "Form1.Designer.vb"));
            var texts = new Dictionary<string, string>();
            var convertor = new WinFormsConvertor();
            // Here the event carries the whole new text, since the files themselves stay
            // untouched.
            convertor.DocumentConverted += (s, e) => texts[Path.GetFileName(e.DocumentName)] = e.DocumentNewText;
            var converted = false;
            convertor.SolutionConverted += (s, e) => converted = true;

            // The sample's document count must be 3 before the conversion runs.
            Assert.Equal(3, AsyncHelpers.RunSync(() => convertor.GetNumberOfDocuments(sln)));
            AsyncHelpers.RunSync(() => convertor.ConvertSolutionFromVSX(sln));

            Assert.True(converted);
            Assert.Equal(original, File.ReadAllText(Path.Combine(folder, "Form1.Designer.vb")));
            var designer = texts["Form1.Designer.vb"];
            var form = texts["Form1.vb"];
            Assert.Contains("Friend WithEvents Button1 As Telerik.WinControls.UI.RadButton", designer);
            Assert.Contains("Me.Button1 = New Telerik.WinControls.UI.RadButton()", designer);
            Assert.Contains("Inherits Telerik.WinControls.UI.RadForm", designer);
            Assert.DoesNotContain("UseVisualStyleBackColor", designer);
            Assert.Contains("Me.FileToolStripMenuItem.Items.AddRange(New Telerik.WinControls.RadItem() {Me.ExitToolStripMenuItem})", designer);
            Assert.Contains("Friend WithEvents ExitToolStripMenuItem As Telerik.WinControls.UI.RadMenuItem", designer);
            // the split container gets its panels, and what went to Panel1 goes to the first one
            Assert.Contains("Dim SplitContainer1Panel1 As New Telerik.WinControls.UI.SplitPanel()", designer);
            Assert.Contains("SplitContainer1Panel1.Controls.Add(Me.Label1)", designer);
            Assert.DoesNotContain("Me.SplitContainer1.Panel1.SuspendLayout()", designer);
            // handlers: renamed events keep their line, event arguments follow the event
            Assert.Contains("Handles CheckBox1.CheckStateChanged\n", form.Replace("\r\n", "\n"));
            Assert.Contains("ByVal e As Telerik.WinControls.UI.Data.PositionChangedEventArgs) Handles ComboBox1.SelectedIndexChanged", form);
            Assert.Contains("ByVal e As System.EventArgs) Handles Button1.Click", form);
            Assert.Contains("Me.TabControl1.SelectedPage= TabControl1.Pages(1)", form);
            Assert.Contains("Selected = Me.TabControl1.Pages.IndexOf(Me.TabControl1.SelectedPage)", form);
            Assert.Contains("Dim Node As New Telerik.WinControls.UI.RadTreeNode(\"Root\")", form);
        }

        [Fact]
        public void VisualBasicHandlersOfEventsMovedToNestedMembersAreAddedInTheExistingConstructor()
        {
            var sln = CopySolution("VbApp");
            var formFile = Path.Combine(Path.GetDirectoryName(sln), "VbApp", "Form1.vb");
            // A constructor calling InitializeComponent is inserted so the handlers have an
            // existing constructor to go into.
            File.WriteAllText(formFile, File.ReadAllText(formFile).Replace("    Inherits Form\n", "    Inherits Form\n\n    Public Sub New()\n        InitializeComponent()\n    End Sub\n"));
            var texts = new Dictionary<string, string>();
            var convertor = new WinFormsConvertor();
            convertor.DocumentConverted += (s, e) => texts[Path.GetFileName(e.DocumentName)] = e.DocumentNewText;
            // two events of the form whose new names are on nested members
            new Node(convertor.RootNode.ChildNodes.Single(n => n.OldType == "System.Windows.Forms.Button").ChildNodes[0]) { NodeType = NodeType.Accessor, OldType = "Click", NewType = "ButtonElement.Click" };
            new Node(convertor.RootNode.ChildNodes.Single(n => n.OldType == "System.Windows.Forms.ComboBox").ChildNodes[0]) { NodeType = NodeType.Accessor, OldType = "SelectedIndexChanged", NewType = "DropDownListElement.SelectedIndexChanged" };

            AsyncHelpers.RunSync(() => convertor.ConvertSolutionFromVSX(sln));

            var form = Squeeze(texts["Form1.vb"]);
            // Both AddHandler lines must follow InitializeComponent in order, inside the existing
            // constructor, before End Sub.
            Assert.Contains("InitializeComponent()AddHandlerButton1.ButtonElement.Click,AddressOfButton1_ClickAddHandlerComboBox1.DropDownListElement.SelectedIndexChanged,AddressOfComboBox1_SelectedIndexChangedEndSub", form);
        }

        [Fact]
        public void CancelledDocumentsAndDisabledControlsAreLeftAsTheyAre()
        {
            var sln = CopySolution("CsApp");
            var texts = new Dictionary<string, string>();
            var convertor = new WinFormsConvertor();
            // Setting Cancel for Form1.cs skips that document, so DocumentConverted must not fire
            // for it.
            convertor.DocumentConverting += (s, e) => e.Cancel = Path.GetFileName(e.DocumentName) == "Form1.cs";
            convertor.DocumentConverted += (s, e) => texts[Path.GetFileName(e.DocumentName)] = Squeeze(e.DocumentNewText);
            // as the wizard's list does when a control is unchecked
            convertor.RootNode.ChildNodes.Single(n => n.OldType == "System.Windows.Forms.MenuStrip").Enable = false;
            // Unticking an entry in the wizard sets Enable to false; such controls must keep their
            // standard types.
            convertor.RootNode.ChildNodes.Single(n => n.OldType == "System.Windows.Forms.Button").Enable = false;

            convertor.ConvertSolutionFromVSX(sln).Wait();

            // The cancelled document leaves no converted text behind.
            Assert.False(texts.ContainsKey("Form1.cs"));
            var designer = texts["Form1.Designer.cs"];
            Assert.Contains("privateSystem.Windows.Forms.Buttonbutton1;", designer);
            Assert.Contains("this.button1=newSystem.Windows.Forms.Button();", designer);
            // items of a menu strip that is not converted stay standard items
            Assert.Contains("privateSystem.Windows.Forms.MenuStripmenuStrip1;", designer);
            Assert.Contains("privateSystem.Windows.Forms.ToolStripMenuItemexitToolStripMenuItem;", designer);
            Assert.Contains("this.fileToolStripMenuItem=newSystem.Windows.Forms.ToolStripMenuItem();", designer);
            Assert.Contains("this.menuStrip1.Items.AddRange(newSystem.Windows.Forms.ToolStripItem[]{", designer);
            // The menu items keep their standard types and collections because their container
            // stays a MenuStrip.
            Assert.Contains("this.fileToolStripMenuItem.DropDownItems.AddRange(", designer);
            // the rest is converted
            Assert.Contains("privateTelerik.WinControls.UI.RadLabellabel1;", designer);
        }
    }
}

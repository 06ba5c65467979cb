/*
 * Each test queries the converter's mapping tree with old type names, container types, event names
 * or member names, and compares the answer with the expected new name, an empty string where
 * nothing is mapped, or a boolean. The tests are independent because xUnit builds a new instance
 * of the class for each test, so every test reads RootNode of its own WinFormsConvertor. Only one
 * test changes that tree, by disabling two controls.
 */
using System.Linq;
using WinFormsConverter;
using Xunit;

namespace Tests.Converter
{
    /// <summary>
    /// The lookups of the Node tree the rewriters rest on, over the mapping data the converter
    /// ships with.
    /// </summary>
    public class MappingRulesTests
    {
        /// <summary>
        /// Built anew for every test, so the Enable changes made in one test start from a fresh
        /// convertor in the next.
        /// </summary>
        private readonly Node root = new WinFormsConvertor().RootNode;

        [Fact]
        public void NamesMatchWholeDottedSegmentsIgnoringCase()
        {
            // Only a whole last dotted segment matches. System.Windows.Forms.Button against Button
            // is true, while RadButton or MyButton against Button are false even though they end
            // in the same letters.
            Assert.True(Node.Compare("System.Windows.Forms.Button", "Button"));
            // Blanks around a name and letter case do not count.
            Assert.True(Node.Compare(" button ", "System.Windows.Forms.BUTTON"));
            Assert.False(Node.Compare("System.Windows.Forms.Button", "RadButton"));
            Assert.False(Node.Compare("MyButton", "Button"));
            // Null behaves like an empty string: it matches empty but not Button.
            Assert.True(Node.Compare(null, string.Empty));
            Assert.False(Node.Compare(null, "Button"));
        }

        [Fact]
        public void TheControlsTheCodeNamesAreOfferedAndConvertible()
        {
            // The list the wizard shows: every top-level entry is a control named by its type.
            var controls = this.root.ChildNodes.Where(n => n.NodeType == NodeType.WinFormsControl || n.NodeType == NodeType.ExtendedWinFormsControl).ToList();
            // ToString of a top-level node gives the short control name, and RichTextBox sits
            // among the extended controls rather than the plain ones.
            Assert.Contains(controls, n => n.ToString() == "RichTextBox" && n.NodeType == NodeType.ExtendedWinFormsControl);
            Assert.Contains(controls, n => n.ToString() == "Form");
            // The types the rewriters and the wizard test for by name.
            foreach (var type in new[] { "System.Windows.Forms.RichTextBox", "System.Windows.Forms.DataGridView", "System.Windows.Forms.CheckedListBox",
                "Telerik.WinControls.UI.RadPageView", "Telerik.WinControls.UI.RadRichTextEditor", "System.Windows.Forms.TreeView", "SplitContainer" })
            {
                // A non-empty answer means the type is convertible. SplitContainer shows that a
                // short name is accepted as well as a full one.
                Assert.NotEqual(string.Empty, this.root.ContainsTypeToConvert(type));
            }
            Assert.Equal("Telerik.WinControls.UI.RadTreeNode", this.root.ContainsTypeToConvert("System.Windows.Forms.TreeNode"));
            // ContainsTypeToInherit gives the base class a form switches to, and
            // ContainsSyntaxToRemove gives back the very type that is to be removed.
            Assert.Equal("Telerik.WinControls.UI.RadForm", this.root.ContainsTypeToInherit("System.Windows.Forms.Form"));
            Assert.Equal("System.EventHandler", this.root.ContainsSyntaxToRemove("System.EventHandler"));
        }

        [Fact]
        public void DisablingAControlDisablesEverythingBelowIt()
        {
            var richTextBox = this.root.ChildNodes.First(n => n.OldType == "System.Windows.Forms.RichTextBox");
            var menu = this.root.ChildNodes.First(n => n.OldType == "System.Windows.Forms.MenuStrip");
            // The two nodes are found by OldType among the top-level entries. Turning them off
            // must hide the node itself and every mapping beneath it.
            richTextBox.Enable = false;
            menu.Enable = false;

            // Disabled means an empty answer for the control itself, for ToolStripMenuItem under
            // MenuStrip, and false for the menu's DropDownItems accessor.
            Assert.Equal(string.Empty, this.root.ContainsTypeToConvert("System.Windows.Forms.RichTextBox"));
            Assert.Equal(string.Empty, this.root.ContainsTypeToConvertWithParentType("System.Windows.Forms.ToolStripMenuItem", "System.Windows.Forms.MenuStrip"));
            Assert.False(this.root.ContainsMappedAccessorsWithType("DropDownItems", "System.Windows.Forms.MenuStrip"));
            // The same item type still converts in a context menu.
            Assert.Equal("Telerik.WinControls.UI.RadMenuItem", this.root.ContainsTypeToConvertWithParentType("System.Windows.Forms.ToolStripMenuItem", "System.Windows.Forms.ContextMenuStrip"));
        }

        [Fact]
        public void ItemsTakeTheTargetOfTheirContainer()
        {
            // The container picks the mapping. ToolStripItem under MenuStrip becomes RadItem, and
            // ToolStripMenuItem under a parent already converted to RadMenuItem becomes
            // RadMenuItem.
            Assert.Equal("Telerik.WinControls.RadItem", this.root.ContainsTypeToConvertWithParentType("System.Windows.Forms.ToolStripItem", "System.Windows.Forms.MenuStrip"));
            Assert.Equal("Telerik.WinControls.UI.RadMenuItem", this.root.ContainsTypeToConvertWithParentType("System.Windows.Forms.ToolStripMenuItem", "Telerik.WinControls.UI.RadMenuItem"));
            Assert.Equal("Telerik.WinControls.UI.RadLabelElement", this.root.ContainsTypeToConvertWithParentType("System.Windows.Forms.ToolStripStatusLabel", "System.Windows.Forms.StatusStrip"));
            // ToolStripStatusLabel is mapped only under StatusStrip, so under MenuStrip the answer
            // is empty.
            Assert.Equal(string.Empty, this.root.ContainsTypeToConvertWithParentType("System.Windows.Forms.ToolStripStatusLabel", "System.Windows.Forms.MenuStrip"));
            // With no container the top-level mapping applies, where there is one.
            Assert.Equal("Telerik.WinControls.UI.RadMenuItem", this.root.ContainsTypeToConvertWithParentType("System.Windows.Forms.ToolStripMenuItem", string.Empty));
            Assert.Equal(string.Empty, this.root.ContainsTypeToConvertWithParentType("System.Windows.Forms.ToolStripStatusLabel", string.Empty));
            // The find-usages flag is kept per target type: it is true for RadMenuItem and false
            // for Button.
            Assert.True(this.root.ContainsFindUsagesForThisType("Telerik.WinControls.UI.RadMenuItem"));
            Assert.False(this.root.ContainsFindUsagesForThisType("System.Windows.Forms.Button"));
            // An accessor of an item in a menu is found through the menu.
            Assert.Equal("Items", this.root.ContainsMappedAccessorsWithParentAndParentParent("DropDownItems", "Telerik.WinControls.UI.RadMenuItem", "System.Windows.Forms.MenuStrip"));
            // The same accessor with a StatusStrip grandparent has no mapping.
            Assert.Equal(string.Empty, this.root.ContainsMappedAccessorsWithParentAndParentParent("DropDownItems", "Telerik.WinControls.UI.RadMenuItem", "System.Windows.Forms.StatusStrip"));
        }

        [Fact]
        public void EventArgumentsFollowTheEventTheHandlerIsWiredTo()
        {
            // Plain EventArgs becomes PositionChangedEventArgs only for SelectedIndexChanged. For
            // Click, or with no event name at all, the answer is empty.
            Assert.Equal("Telerik.WinControls.UI.Data.PositionChangedEventArgs", this.root.ContainsTypeToConvertInEvent("System.EventArgs", "SelectedIndexChanged"));
            Assert.Equal(string.Empty, this.root.ContainsTypeToConvertInEvent("System.EventArgs", "Click"));
            Assert.Equal(string.Empty, this.root.ContainsTypeToConvertInEvent("System.EventArgs", string.Empty));
            // Argument types that belong to one control's events need no event name.
            Assert.Equal("Telerik.WinControls.UI.ListViewItemEventArgs", this.root.ContainsTypeToConvertInEvent("System.Windows.Forms.ItemCheckEventArgs", "ItemCheckedChanged"));
        }

        [Fact]
        public void MembersAndEnumValuesAreMappedOnlyUnderTheirType()
        {
            // Checked becomes IsChecked under RadRadioButton but has no mapping under RadCheckBox.
            // Under old types, ProgressBar.Value becomes Value1 and CheckBox.CheckedChanged
            // becomes CheckStateChanged.
            Assert.Equal("IsChecked", this.root.ContainsMappedAccessorsWithParent("Checked", "Telerik.WinControls.UI.RadRadioButton"));
            Assert.Equal(string.Empty, this.root.ContainsMappedAccessorsWithParent("Checked", "Telerik.WinControls.UI.RadCheckBox"));
            Assert.Equal("Value1", this.root.ContainsMappedAccessorsWithParent("Value", "System.Windows.Forms.ProgressBar"));
            Assert.Equal("CheckStateChanged", this.root.ContainsMappedAccessorsWithParent("CheckedChanged", "System.Windows.Forms.CheckBox"));
            // CheckBox.CheckState == CheckState.Checked: the enum follows the property it is compared with.
            var newEnum = this.root.ContainsMappedAccessorsWithParent("System.Windows.Forms.CheckState", "CheckState");
            // The enum type is looked up with the property name CheckState as its parent. The new
            // enum type found there then keys the value lookup: Checked becomes On under
            // ToggleState but has no mapping under DialogResult.
            Assert.Equal("Telerik.WinControls.Enumerations.ToggleState", newEnum);
            Assert.Equal("On", this.root.ContainsMappedEnumValue("Checked", newEnum));
            Assert.Equal(string.Empty, this.root.ContainsMappedEnumValue("Checked", "System.Windows.Forms.DialogResult"));
        }

        [Fact]
        public void RemovalsApplyToTheNearestMappedTypeOnly()
        {
            // A removal is bound to the type it is listed under: CheckState goes on CheckBox but
            // stays on RadioButton.
            Assert.True(this.root.ContainsPropertiesToRemoveWithType("CheckState", "System.Windows.Forms.CheckBox"));
            Assert.False(this.root.ContainsPropertiesToRemoveWithType("CheckState", "System.Windows.Forms.RadioButton"));
            // Size goes on menu items, which are not controls, but stays on the menu itself.
            Assert.True(this.root.ContainsPropertiesToRemoveWithType("Size", "System.Windows.Forms.ToolStripMenuItem"));
            Assert.False(this.root.ContainsPropertiesToRemoveWithType("Size", "System.Windows.Forms.MenuStrip"));
        }
    }
}

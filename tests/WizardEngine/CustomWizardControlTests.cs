/*
 * Checks that CustomWizardControl creates its editor from the type name in the field's EditorInfo.
 * It sets the editor's properties by name from the XML attributes, converting text to the property
 * type, and takes inputs through Init. It then reports the editor's Value under the argument named
 * in the field's Output. CountEditor is a plain class with settable properties and no UI code.
 */
using System.Xml;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.VSX.WizardFramework.Pages;
using Telerik.WizardFramework;
using Xunit;

namespace Tests.WizardEngine
{
    /// <summary>A plain editor view, as the spin editor is: settable properties only.</summary>
    public class CountEditor
    {
        public string Title { get; set; }
        public decimal Maximum { get; set; }
        public decimal Value { get; set; }
    }

    public class CustomWizardControlTests
    {
        [Fact]
        public void APlainEditorTakesItsAttributesAndInputsAndHandsOnItsValue()
        {
            var document = new XmlDocument();
            // Local helper for the attribute list; the text "10" must become the decimal Maximum
            // of 10.
            XmlAttribute Attribute(string name, string value)
            {
                var attribute = document.CreateAttribute(name);
                attribute.Value = value;
                return attribute;
            }

            var field = new FieldInfo
            {
                Editor = new EditorInfo
                {
                    Type = typeof(CountEditor).AssemblyQualifiedName,
                    CustomAttributes = new[] { Attribute("Title", "&Count"), Attribute("Maximum", "10") }
                }
            };
            // Maps the editor property Value to the collected key ItemCount.
            field.Output.Add(new ArgumentInfo("ItemCount", "Value"));
            var control = new CustomWizardControl(field);

            control.CreateChildren();
            // The page hands the control its inputs under their property names; text is converted.
            control.Init(new PropertyDataDictionary { { "Value", PropertyData.Create("7") } }, null);
            var collected = new PropertyDataDictionary();
            control.PopulateCollectedValues(collected);

            // UI is reached through the IWizardControl interface, hence the cast.
            var editor = (CountEditor)((IWizardControl)control).UI;
            Assert.Equal("&Count", editor.Title);
            Assert.Equal(10m, editor.Maximum);
            // The input "7", given as text, ends up collected as the decimal 7.
            Assert.Equal(7m, collected["ItemCount"].Value);
        }
    }
}

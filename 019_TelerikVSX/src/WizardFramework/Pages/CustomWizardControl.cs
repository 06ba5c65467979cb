using System;
using System.Collections.Generic;
using System.Xml;
using Telerik.VSX.Internal;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.VSX.WizardEngine.Controls;
using Telerik.WizardFramework;
using PropertyInfo = System.Reflection.PropertyInfo;

namespace Telerik.VSX.WizardFramework.Pages
{
    /// <summary>
    /// Edits a field whose editor is a plain view rather than a wizard control (for example the
    /// spin editor or the text box): the editor's attributes and the field's inputs are set on the
    /// view's properties of the same names, and the outputs are read from them.
    /// </summary>
    internal class CustomWizardControl : WizardControlBase
    {
        private object editor;

        public CustomWizardControl(FieldInfo fieldInfo)
            : base(fieldInfo)
        {
            // A plain view holds no rule of its own, so its value is always accepted.
            this.SetValidState(true);
        }

        public override void CreateChildren()
        {
            Type editorType = TypeResolver.GetTypeFromString(this.FieldInfo.Editor.Type);
            if (editorType == null)
            {
                throw new InvalidOperationException(string.Format("Unknown editor type '{0}'.", this.FieldInfo.Editor.Type));
            }

            this.editor = Activator.CreateInstance(editorType);

            if (this.FieldInfo.Editor.CustomAttributes != null)
            {
                foreach (XmlAttribute attribute in this.FieldInfo.Editor.CustomAttributes)
                {
                    PropertyInfo property = this.GetProperty(attribute.Name);
                    property.SetValue(this.editor, ConvertValue(attribute.Value, property.PropertyType), null);
                }
            }
        }

        public override void Init(IPropertyDataDictionary allPropertyValues, WizardContext context)
        {
            foreach (KeyValuePair<string, PropertyData> value in allPropertyValues)
            {
                PropertyInfo property = this.GetProperty(value.Key);
                object propertyValue = value.Value.Value;
                if (propertyValue is string && property.PropertyType != typeof(string))
                {
                    propertyValue = ConvertValue((string)propertyValue, property.PropertyType);
                }

                property.SetValue(this.editor, propertyValue, null);
            }
        }

        public override object GetPropertyValue(string propertyName)
        {
            return this.GetProperty(propertyName).GetValue(this.editor, null);
        }

        protected override object GetUI()
        {
            return this.editor;
        }

        private PropertyInfo GetProperty(string name)
        {
            PropertyInfo property = this.editor.GetType().GetProperty(name);
            if (property == null)
            {
                throw new ArgumentException(string.Format("Editor {0} has no property {1}.", this.editor.GetType(), name));
            }

            return property;
        }
    }
}

using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.WizardFramework;

namespace Telerik.VSX.WizardEngine.Controls
{
    /// <summary>
    /// Base of the wizard controls a scenario field's editor names: keeps the valid and busy
    /// state, and hands the values of the field's outputs to the page.
    /// </summary>
    public abstract class WizardControlBase : IWizardControl
    {
        private bool isValid;
        private bool isBusy;

        protected WizardControlBase(FieldInfo fieldInfo)
        {
            this.FieldInfo = fieldInfo;
        }

        public event EventHandler ValidStateChanged;

        public event EventHandler BusyStateChanged;

        public event EventHandler StateChanged;

        public FieldInfo FieldInfo { get; private set; }

        public bool IsValid
        {
            get { return this.isValid; }
        }

        public bool IsBusy
        {
            get { return this.isBusy; }
        }

        object IWizardControl.UI
        {
            get { return this.GetUI(); }
        }

        public abstract void CreateChildren();

        public abstract void Init(IPropertyDataDictionary allPropertyValues, WizardContext context);

        /// <summary>
        /// By default the control is filled again from scratch.
        /// </summary>
        public virtual void ReInit(IPropertyDataDictionary allPropertyValues, WizardContext context)
        {
            this.Init(allPropertyValues, context);
        }

        /// <summary>
        /// The value the control holds under one of its property names.
        /// </summary>
        public abstract object GetPropertyValue(string propertyName);

        /// <summary>
        /// Each output of the field gets the control's value of its PropertyName under its Name.
        /// </summary>
        public virtual void PopulateCollectedValues(IPropertyDataDictionary collectedValues)
        {
            foreach (ArgumentInfo output in this.FieldInfo.Output)
            {
                object value = this.GetPropertyValue(output.PropertyName);
                collectedValues[output.Name] = new PropertyData(value, value == null ? typeof(object) : value.GetType());
            }
        }

        public virtual StopProcessingResult StopProcessing()
        {
            return StopProcessingResult.OK;
        }

        public virtual void PostAddToControls()
        {
        }

        void IWizardControl.Init(IPropertyDataDictionary allPropertyValues, IWizardContext context)
        {
            this.Init(allPropertyValues, (WizardContext)context);
        }

        void IWizardControl.ReInit(IPropertyDataDictionary allPropertyValues, IWizardContext context)
        {
            this.ReInit(allPropertyValues, (WizardContext)context);
        }

        /// <summary>
        /// The value of the named editor attribute converted to T, or the default when the
        /// attribute is absent.
        /// </summary>
        protected static T SafeGetAttributeValue<T>(XmlAttribute[] attributes, string name, T defaultValue)
        {
            if (attributes == null)
            {
                return defaultValue;
            }

            foreach (XmlAttribute attribute in attributes)
            {
                if (attribute.Name == name)
                {
                    return (T)ConvertValue(attribute.Value, typeof(T));
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Converts attribute text to a property type, through the type's converter.
        /// </summary>
        protected static object ConvertValue(string value, Type targetType)
        {
            if (targetType == typeof(string) || targetType == typeof(object))
            {
                return value;
            }

            return TypeDescriptor.GetConverter(targetType).ConvertFromString(null, CultureInfo.InvariantCulture, value);
        }

        protected abstract object GetUI();

        protected void SetValidState(bool valid)
        {
            if (this.isValid == valid)
            {
                return;
            }

            this.isValid = valid;
            this.Raise(this.ValidStateChanged);
        }

        protected void SetBusyState(bool busy)
        {
            if (this.isBusy == busy)
            {
                return;
            }

            this.isBusy = busy;
            this.Raise(this.BusyStateChanged);
        }

        protected void OnStateChanged()
        {
            this.Raise(this.StateChanged);
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}

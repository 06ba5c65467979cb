/*
 * Hosts a numeric spin box in a wizard page and exposes its range, step and value as decimal
 * properties, converting to and from the double values the inner control stores. Minimum, Maximum
 * and Increment pass straight through to the inner control, while the Value setter clamps against
 * the current bounds, so callers should set Minimum and Maximum before Value. Title keeps the raw
 * text and shows an accelerator-translated copy in the label.
 */
using System;
using System.Windows.Controls;
using SysCont = System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Telerik.VSX.Controls
{
    public partial class SpinEditor : Telerik.VSX.WizardEngine.Controls.UI.ScenarioWizardControl
    {
        private string title;

        public SpinEditor()
        {
            this.InitializeComponent();
            // A fresh NumberFormatInfo with an empty group separator makes large numbers show
            // without digit grouping, for example 1000 rather than 1,000.
            radSpinEditor1.NumberFormatInfo = new System.Globalization.NumberFormatInfo();
            radSpinEditor1.NumberFormatInfo.NumberGroupSeparator = string.Empty;
        }

        public string Title
        {
            get { return this.title; }
            set
            {
                this.title = value;
                // The raw title is kept in the field, so the getter returns the untranslated text,
                // not what the label shows.
                radLabel1.Text = Telerik.VSX.WizardEngine.Helpers.WinFormsToWpfAcceleratorTranslator.TranslateAccelerators(this.title);
            }
        }

        public decimal Value
        {
            set
            {
                // Out-of-range input is clamped rather than rejected: with Minimum 0 and Maximum
                // 10, setting 15 stores 10 and setting -3 stores 0.
                if (value > this.Maximum)
                {

                    this.radSpinEditor1.Value = Convert.ToDouble(this.Maximum);
                }
                else if (value < this.Minimum)
                {
                    this.radSpinEditor1.Value = Convert.ToDouble(this.Minimum);
                }
                else
                    this.radSpinEditor1.Value = Convert.ToDouble(value);
                
            }
            get
            {
                // The stored double is converted back to decimal, so a value that double cannot
                // represent exactly may not read back exactly as it was set.
                return Convert.ToDecimal(this.radSpinEditor1.Value);
            }

        }
        public decimal Maximum
        {
            get
            {
                return Convert.ToDecimal(this.radSpinEditor1.Maximum);
            }
            set
            {
                this.radSpinEditor1.Maximum = Convert.ToDouble(value);
            }
        }
        public decimal Minimum
        {
            get
            {
                return Convert.ToDecimal(this.radSpinEditor1.Minimum);
            }
            set
            {
                this.radSpinEditor1.Minimum = Convert.ToDouble(value);
            }
        }
        public decimal Increment
        {
            get
            {
                return Convert.ToDecimal(this.radSpinEditor1.SmallChange);
            }
            set
            {
                this.radSpinEditor1.SmallChange = Convert.ToDouble(value);
            }
        }

        public string AutomationId
        {
            get
            {
                return System.Windows.Automation.AutomationProperties.GetAutomationId(this.radSpinEditor1);
            }

            set
            {
                // Null, empty or unchanged ids are ignored, so the existing automation id on the
                // inner control is kept.
                if (!string.IsNullOrEmpty(value) && value != this.AutomationId)
                {
                    System.Windows.Automation.AutomationProperties.SetAutomationId(this.radSpinEditor1, value);
                }
            }
        }

    }
}

// Stand-in for the plain controls of the vendor's WinForms controls assembly (Telerik.WinControls.UI):
// RadButton, RadLabel, RadPanel, RadTextBox, RadCheckBox, RadRadioButton, RadProgressBar,
// RadSeparator and RadTitleBar, each a standard WinForms control.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public class RadButton : Button
    {
        public RadButton()
        {
            this.FlatStyle = FlatStyle.Flat;
            this.FlatAppearance.BorderSize = 0;
        }
    }

    public class RadLabel : Label
    {
        public RadLabel()
        {
            this.AutoSize = true;
            this.ImageAlign = ContentAlignment.MiddleLeft;
            this.TextAlign = ContentAlignment.MiddleLeft;
        }
    }

    public class RadPanel : Panel
    {
    }

    public class RadTextBox : TextBox
    {
    }

    public class RadCheckBox : CheckBox
    {
    }

    /// <summary>
    /// A radio button whose state is read as IsChecked and reported by CheckStateChanged.
    /// </summary>
    public class RadRadioButton : RadioButton
    {
        public event EventHandler CheckStateChanged;

        public bool IsChecked
        {
            get { return this.Checked; }
            set { this.Checked = value; }
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            this.CheckStateChanged?.Invoke(this, e);
        }
    }

    /// <summary>
    /// A progress bar whose (first) value is Value1.
    /// </summary>
    public class RadProgressBar : ProgressBar
    {
        public int Value1
        {
            get { return this.Value; }
            set { this.Value = value; }
        }
    }

    /// <summary>
    /// A horizontal line.
    /// </summary>
    public class RadSeparator : Control
    {
        public RadSeparator()
        {
            this.SetStyle(ControlStyles.Selectable, false);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.ForeColor = Color.FromArgb(192, 197, 202);
            this.Height = 4;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var pen = new Pen(this.ForeColor))
            {
                int y = this.ClientSize.Height / 2;
                e.Graphics.DrawLine(pen, 0, y, this.ClientSize.Width, y);
            }
        }
    }

    /// <summary>
    /// The caption of a borderless form, with a button that closes the form.
    /// </summary>
    public class RadTitleBar : Panel
    {
        private readonly Label caption;
        private readonly Button closeButton;

        public RadTitleBar()
        {
            this.Height = 30;
            this.caption = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(8, 0, 0, 0) };
            this.closeButton = new Button { Dock = DockStyle.Right, Width = 30, Text = "\u00d7", FlatStyle = FlatStyle.Flat, TabStop = false };
            this.closeButton.FlatAppearance.BorderSize = 0;
            this.closeButton.Click += (sender, e) => this.FindForm()?.Close();
            this.Controls.Add(this.caption);
            this.Controls.Add(this.closeButton);
        }

        public override string Text
        {
            get { return this.caption.Text; }
            set { this.caption.Text = value; }
        }
    }
}

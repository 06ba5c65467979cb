/*
 * An empty user control whose only setup creates a components container and sets font-based
 * scaling; Dispose releases that container.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace WinFormsConverterUI
{
    public class Screen1 : UserControl
    {
        private IContainer components = null;

        public Screen1()
        {
            InitializeComponent();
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
            components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}

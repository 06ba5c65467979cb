namespace WinFormsConverterUI
{
    partial class ProgressScreenUserControl
    {
        #region Component Designer generated code

        /// <summary>
        /// The progress bar with the file being processed under it, and the disabled convert
        /// button that stands while the conversion runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.roundRectShape1 = new Telerik.WinControls.RoundRectShape(this.components);
            this.referenceLabelForFutureReference = new Telerik.WinControls.UI.RadLabel();
            this.radProgressBar1 = new Telerik.WinControls.UI.RadProgressBar();
            this.fileNameLabel = new Telerik.WinControls.UI.RadLabel();
            this.radSeparator1 = new Telerik.WinControls.UI.RadSeparator();
            this.btnConvert = new Telerik.WinControls.UI.RadButton();
            this.SuspendLayout();
            // 
            // roundRectShape1
            // 
            this.roundRectShape1.Radius = 3;
            // 
            // referenceLabelForFutureReference
            // 
            this.referenceLabelForFutureReference.Font = new System.Drawing.Font("Arial", 10.5F);
            this.referenceLabelForFutureReference.ForeColor = System.Drawing.Color.FromArgb(62, 72, 77);
            this.referenceLabelForFutureReference.Location = new System.Drawing.Point(20, 150);
            this.referenceLabelForFutureReference.Name = "referenceLabelForFutureReference";
            this.referenceLabelForFutureReference.TabIndex = 0;
            this.referenceLabelForFutureReference.Text = "Converting the solution...";
            // 
            // radProgressBar1
            // 
            this.radProgressBar1.Location = new System.Drawing.Point(20, 180);
            this.radProgressBar1.Name = "radProgressBar1";
            this.radProgressBar1.Size = new System.Drawing.Size(760, 24);
            this.radProgressBar1.TabIndex = 1;
            // 
            // fileNameLabel
            // 
            this.fileNameLabel.AutoSize = false;
            this.fileNameLabel.ForeColor = System.Drawing.Color.FromArgb(62, 72, 77);
            this.fileNameLabel.Location = new System.Drawing.Point(20, 212);
            this.fileNameLabel.Name = "fileNameLabel";
            this.fileNameLabel.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.fileNameLabel.Size = new System.Drawing.Size(760, 24);
            this.fileNameLabel.TabIndex = 2;
            // 
            // radSeparator1
            // 
            this.radSeparator1.Location = new System.Drawing.Point(20, 448);
            this.radSeparator1.Name = "radSeparator1";
            this.radSeparator1.Size = new System.Drawing.Size(760, 4);
            this.radSeparator1.TabIndex = 3;
            // 
            // btnConvert
            // 
            this.btnConvert.BackColor = System.Drawing.Color.FromArgb(192, 197, 202);
            this.btnConvert.Enabled = false;
            this.btnConvert.Font = new System.Drawing.Font("Arial", 10.5F, System.Drawing.FontStyle.Bold);
            this.btnConvert.ForeColor = System.Drawing.Color.White;
            this.btnConvert.Location = new System.Drawing.Point(640, 458);
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.Size = new System.Drawing.Size(140, 34);
            this.btnConvert.TabIndex = 4;
            this.btnConvert.Text = "CONVERT";
            // 
            // ProgressScreenUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnConvert);
            this.Controls.Add(this.radSeparator1);
            this.Controls.Add(this.fileNameLabel);
            this.Controls.Add(this.radProgressBar1);
            this.Controls.Add(this.referenceLabelForFutureReference);
            this.Name = "ProgressScreenUserControl";
            this.Size = new System.Drawing.Size(800, 500);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

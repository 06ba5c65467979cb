namespace WinFormsConverterUI
{
    partial class MainFormWizard
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// The form's header (title bar, logo, description, help link) over its four screens. The
        /// screens fill the same area as direct children: the main screen in front, then the file
        /// selection screen (shown by FillTree), the progress screen and the completion screen, so
        /// each screen that hides itself uncovers the next one.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.radTitleBar1 = new Telerik.WinControls.UI.RadTitleBar();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelDesc = new Telerik.WinControls.UI.RadLabel();
            this.mainFormlinkLabel = new System.Windows.Forms.LinkLabel();
            this.pictureBoxHelp = new System.Windows.Forms.PictureBox();
            this.mainScreenUserControl1 = new WinFormsConverterUI.MainScreenUserControl();
            this.selectControlsToConvertUserControl1 = new WinFormsConverterUI.SelectControlsToConvertUserControl();
            this.progressScreenUserControl1 = new WinFormsConverterUI.ProgressScreenUserControl();
            this.completionUserControl1 = new WinFormsConverterUI.CompletionUserControl();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHelp)).BeginInit();
            this.SuspendLayout();
            // 
            // radTitleBar1
            // 
            this.radTitleBar1.BackColor = System.Drawing.Color.White;
            this.radTitleBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.radTitleBar1.Location = new System.Drawing.Point(0, 0);
            this.radTitleBar1.Name = "radTitleBar1";
            this.radTitleBar1.Size = new System.Drawing.Size(800, 30);
            this.radTitleBar1.TabIndex = 0;
            this.radTitleBar1.Text = "WinForms Converter";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(20, 40);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 48);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // labelDesc
            // 
            this.labelDesc.AutoSize = false;
            this.labelDesc.Font = new System.Drawing.Font("Arial", 10.5F);
            this.labelDesc.ForeColor = System.Drawing.Color.FromArgb(62, 72, 77);
            this.labelDesc.Location = new System.Drawing.Point(80, 40);
            this.labelDesc.Name = "labelDesc";
            this.labelDesc.Size = new System.Drawing.Size(600, 48);
            this.labelDesc.TabIndex = 2;
            this.labelDesc.Text = "Converts the standard WinForms controls of the solution's projects to the suite's controls and updates the projects' references.";
            // 
            // mainFormlinkLabel
            // 
            this.mainFormlinkLabel.AutoSize = true;
            this.mainFormlinkLabel.Location = new System.Drawing.Point(720, 56);
            this.mainFormlinkLabel.Name = "mainFormlinkLabel";
            this.mainFormlinkLabel.Size = new System.Drawing.Size(30, 15);
            this.mainFormlinkLabel.TabIndex = 3;
            this.mainFormlinkLabel.TabStop = true;
            this.mainFormlinkLabel.Text = "Help";
            this.mainFormlinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabel1_LinkClicked);
            // 
            // pictureBoxHelp
            // 
            this.pictureBoxHelp.Location = new System.Drawing.Point(700, 56);
            this.pictureBoxHelp.Name = "pictureBoxHelp";
            this.pictureBoxHelp.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxHelp.TabIndex = 4;
            this.pictureBoxHelp.TabStop = false;
            // 
            // mainScreenUserControl1
            // 
            this.mainScreenUserControl1.Location = new System.Drawing.Point(0, 100);
            this.mainScreenUserControl1.Name = "mainScreenUserControl1";
            this.mainScreenUserControl1.Size = new System.Drawing.Size(800, 500);
            this.mainScreenUserControl1.TabIndex = 5;
            // 
            // selectControlsToConvertUserControl1
            // 
            this.selectControlsToConvertUserControl1.Location = new System.Drawing.Point(0, 100);
            this.selectControlsToConvertUserControl1.Name = "selectControlsToConvertUserControl1";
            this.selectControlsToConvertUserControl1.Size = new System.Drawing.Size(800, 500);
            this.selectControlsToConvertUserControl1.TabIndex = 6;
            this.selectControlsToConvertUserControl1.Visible = false;
            // 
            // progressScreenUserControl1
            // 
            this.progressScreenUserControl1.Location = new System.Drawing.Point(0, 100);
            this.progressScreenUserControl1.Name = "progressScreenUserControl1";
            this.progressScreenUserControl1.Size = new System.Drawing.Size(800, 500);
            this.progressScreenUserControl1.TabIndex = 7;
            // 
            // completionUserControl1
            // 
            this.completionUserControl1.Location = new System.Drawing.Point(0, 100);
            this.completionUserControl1.Name = "completionUserControl1";
            this.completionUserControl1.Size = new System.Drawing.Size(800, 500);
            this.completionUserControl1.TabIndex = 8;
            // 
            // MainFormWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.mainScreenUserControl1);
            this.Controls.Add(this.selectControlsToConvertUserControl1);
            this.Controls.Add(this.progressScreenUserControl1);
            this.Controls.Add(this.completionUserControl1);
            this.Controls.Add(this.pictureBoxHelp);
            this.Controls.Add(this.mainFormlinkLabel);
            this.Controls.Add(this.labelDesc);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.radTitleBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "MainFormWizard";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WinForms Converter";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHelp)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

namespace Solar_Installer.CustomControls
{
    partial class WiFiBootloader
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelStatusBox = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.buttonGo = new System.Windows.Forms.Button();
            this.buttonOpenFolder = new System.Windows.Forms.Button();
            this.labelFirmwareFolder = new System.Windows.Forms.Label();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.textBoxFolder = new System.Windows.Forms.TextBox();
            this.progressBarWiFiBootload = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // labelStatusBox
            // 
            this.labelStatusBox.Location = new System.Drawing.Point(3, 83);
            this.labelStatusBox.Name = "labelStatusBox";
            this.labelStatusBox.Size = new System.Drawing.Size(320, 49);
            this.labelStatusBox.TabIndex = 33;
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new System.Drawing.Point(3, 70);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(37, 13);
            this.labelStatus.TabIndex = 32;
            this.labelStatus.Text = "Status";
            // 
            // buttonGo
            // 
            this.buttonGo.Enabled = false;
            this.buttonGo.Location = new System.Drawing.Point(269, 135);
            this.buttonGo.Name = "buttonGo";
            this.buttonGo.Size = new System.Drawing.Size(54, 23);
            this.buttonGo.TabIndex = 31;
            this.buttonGo.Text = "Go";
            this.buttonGo.UseVisualStyleBackColor = true;
            this.buttonGo.Click += new System.EventHandler(this.buttonGo_Click);
            // 
            // buttonOpenFolder
            // 
            this.buttonOpenFolder.Location = new System.Drawing.Point(269, 27);
            this.buttonOpenFolder.Name = "buttonOpenFolder";
            this.buttonOpenFolder.Size = new System.Drawing.Size(54, 23);
            this.buttonOpenFolder.TabIndex = 30;
            this.buttonOpenFolder.Text = "Open";
            this.buttonOpenFolder.UseVisualStyleBackColor = true;
            this.buttonOpenFolder.Click += new System.EventHandler(this.buttonOpenFolder_Click);
            // 
            // labelFirmwareFolder
            // 
            this.labelFirmwareFolder.AutoSize = true;
            this.labelFirmwareFolder.Location = new System.Drawing.Point(3, 13);
            this.labelFirmwareFolder.Name = "labelFirmwareFolder";
            this.labelFirmwareFolder.Size = new System.Drawing.Size(108, 13);
            this.labelFirmwareFolder.TabIndex = 34;
            this.labelFirmwareFolder.Text = "WiFi Firmware Folder ";
            // 
            // textBoxFolder
            // 
            this.textBoxFolder.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::Solar_Installer.Properties.Settings.Default, "WiFiFirmwareFolder", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textBoxFolder.Location = new System.Drawing.Point(3, 29);
            this.textBoxFolder.Name = "textBoxFolder";
            this.textBoxFolder.ReadOnly = true;
            this.textBoxFolder.Size = new System.Drawing.Size(260, 20);
            this.textBoxFolder.TabIndex = 29;
            this.textBoxFolder.Text = global::Solar_Installer.Properties.Settings.Default.WiFiFirmwareFolder;
            // 
            // progressBarWiFiBootload
            // 
            this.progressBarWiFiBootload.ForeColor = System.Drawing.Color.Green;
            this.progressBarWiFiBootload.Location = new System.Drawing.Point(3, 135);
            this.progressBarWiFiBootload.Name = "progressBarWiFiBootload";
            this.progressBarWiFiBootload.Size = new System.Drawing.Size(260, 23);
            this.progressBarWiFiBootload.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBarWiFiBootload.TabIndex = 35;
            this.progressBarWiFiBootload.Click += new System.EventHandler(this.progressBarWiFiBootload_Click);
            // 
            // WiFiBootloader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.progressBarWiFiBootload);
            this.Controls.Add(this.labelFirmwareFolder);
            this.Controls.Add(this.labelStatusBox);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.buttonGo);
            this.Controls.Add(this.buttonOpenFolder);
            this.Controls.Add(this.textBoxFolder);
            this.Name = "WiFiBootloader";
            this.Size = new System.Drawing.Size(326, 168);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelStatusBox;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Button buttonGo;
        private System.Windows.Forms.Button buttonOpenFolder;
        private System.Windows.Forms.TextBox textBoxFolder;
        private System.Windows.Forms.Label labelFirmwareFolder;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.ProgressBar progressBarWiFiBootload;
    }
}

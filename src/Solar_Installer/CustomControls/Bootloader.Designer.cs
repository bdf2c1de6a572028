namespace Solar_Installer.CustomControls
{
    partial class Bootloader
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialog_HexFile = new System.Windows.Forms.OpenFileDialog();
            this.checkBox_SaveRestore = new System.Windows.Forms.CheckBox();
            this.groupBoxTargetInformation = new System.Windows.Forms.GroupBox();
            this.label_Hash = new System.Windows.Forms.Label();
            this.labelHash = new System.Windows.Forms.Label();
            this.button_RefreshInfo = new System.Windows.Forms.Button();
            this.label_FirmwareVersion = new System.Windows.Forms.Label();
            this.label_SigID = new System.Windows.Forms.Label();
            this.label_Product = new System.Windows.Forms.Label();
            this.labelFirmwareVersion = new System.Windows.Forms.Label();
            this.labelProduct = new System.Windows.Forms.Label();
            this.labelSigID = new System.Windows.Forms.Label();
            this.button_Program = new System.Windows.Forms.Button();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.textBox_FirmwareFilename = new System.Windows.Forms.TextBox();
            this.labelFirmwareFilename = new System.Windows.Forms.Label();
            this.groupBoxTargetInformation.SuspendLayout();
            this.SuspendLayout();
            // 
            // openFileDialog_HexFile
            // 
            this.openFileDialog_HexFile.Filter = "Firmware Files | *.hex";
            // 
            // checkBox_SaveRestore
            // 
            this.checkBox_SaveRestore.AutoSize = true;
            this.checkBox_SaveRestore.Checked = true;
            this.checkBox_SaveRestore.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_SaveRestore.Location = new System.Drawing.Point(68, 45);
            this.checkBox_SaveRestore.Name = "checkBox_SaveRestore";
            this.checkBox_SaveRestore.Size = new System.Drawing.Size(93, 17);
            this.checkBox_SaveRestore.TabIndex = 17;
            this.checkBox_SaveRestore.Text = "Save/Restore";
            this.checkBox_SaveRestore.UseVisualStyleBackColor = true;
            // 
            // groupBoxTargetInformation
            // 
            this.groupBoxTargetInformation.Controls.Add(this.label_Hash);
            this.groupBoxTargetInformation.Controls.Add(this.labelHash);
            this.groupBoxTargetInformation.Controls.Add(this.button_RefreshInfo);
            this.groupBoxTargetInformation.Controls.Add(this.label_FirmwareVersion);
            this.groupBoxTargetInformation.Controls.Add(this.label_SigID);
            this.groupBoxTargetInformation.Controls.Add(this.label_Product);
            this.groupBoxTargetInformation.Controls.Add(this.labelFirmwareVersion);
            this.groupBoxTargetInformation.Controls.Add(this.labelProduct);
            this.groupBoxTargetInformation.Controls.Add(this.labelSigID);
            this.groupBoxTargetInformation.Location = new System.Drawing.Point(13, 206);
            this.groupBoxTargetInformation.Name = "groupBoxTargetInformation";
            this.groupBoxTargetInformation.Size = new System.Drawing.Size(296, 139);
            this.groupBoxTargetInformation.TabIndex = 16;
            this.groupBoxTargetInformation.TabStop = false;
            this.groupBoxTargetInformation.Text = "Bootloader Information";
            // 
            // label_Hash
            // 
            this.label_Hash.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Hash.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label_Hash.Location = new System.Drawing.Point(142, 81);
            this.label_Hash.Name = "label_Hash";
            this.label_Hash.Size = new System.Drawing.Size(95, 20);
            this.label_Hash.TabIndex = 12;
            // 
            // labelHash
            // 
            this.labelHash.AutoSize = true;
            this.labelHash.Location = new System.Drawing.Point(6, 83);
            this.labelHash.Name = "labelHash";
            this.labelHash.Size = new System.Drawing.Size(80, 13);
            this.labelHash.TabIndex = 11;
            this.labelHash.Text = "Firmware Hash:";
            // 
            // button_RefreshInfo
            // 
            this.button_RefreshInfo.Location = new System.Drawing.Point(159, 109);
            this.button_RefreshInfo.Name = "button_RefreshInfo";
            this.button_RefreshInfo.Size = new System.Drawing.Size(130, 23);
            this.button_RefreshInfo.TabIndex = 10;
            this.button_RefreshInfo.Text = "Read";
            this.button_RefreshInfo.UseVisualStyleBackColor = true;
            this.button_RefreshInfo.Click += new System.EventHandler(this.button_RefreshInfo_Click);
            // 
            // label_FirmwareVersion
            // 
            this.label_FirmwareVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_FirmwareVersion.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label_FirmwareVersion.Location = new System.Drawing.Point(142, 58);
            this.label_FirmwareVersion.Name = "label_FirmwareVersion";
            this.label_FirmwareVersion.Size = new System.Drawing.Size(95, 20);
            this.label_FirmwareVersion.TabIndex = 7;
            // 
            // label_SigID
            // 
            this.label_SigID.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_SigID.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label_SigID.Location = new System.Drawing.Point(142, 38);
            this.label_SigID.Name = "label_SigID";
            this.label_SigID.Size = new System.Drawing.Size(95, 20);
            this.label_SigID.TabIndex = 6;
            // 
            // label_Product
            // 
            this.label_Product.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Product.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label_Product.Location = new System.Drawing.Point(142, 18);
            this.label_Product.Name = "label_Product";
            this.label_Product.Size = new System.Drawing.Size(95, 20);
            this.label_Product.TabIndex = 3;
            // 
            // labelFirmwareVersion
            // 
            this.labelFirmwareVersion.AutoSize = true;
            this.labelFirmwareVersion.Location = new System.Drawing.Point(6, 60);
            this.labelFirmwareVersion.Name = "labelFirmwareVersion";
            this.labelFirmwareVersion.Size = new System.Drawing.Size(90, 13);
            this.labelFirmwareVersion.TabIndex = 2;
            this.labelFirmwareVersion.Text = "Firmware Version:";
            // 
            // labelProduct
            // 
            this.labelProduct.AutoSize = true;
            this.labelProduct.Location = new System.Drawing.Point(6, 20);
            this.labelProduct.Name = "labelProduct";
            this.labelProduct.Size = new System.Drawing.Size(47, 13);
            this.labelProduct.TabIndex = 1;
            this.labelProduct.Text = "Product:";
            // 
            // labelSigID
            // 
            this.labelSigID.AutoSize = true;
            this.labelSigID.Location = new System.Drawing.Point(6, 40);
            this.labelSigID.Name = "labelSigID";
            this.labelSigID.Size = new System.Drawing.Size(69, 13);
            this.labelSigID.TabIndex = 0;
            this.labelSigID.Text = "Signature ID:";
            // 
            // button_Program
            // 
            this.button_Program.Enabled = false;
            this.button_Program.Location = new System.Drawing.Point(172, 41);
            this.button_Program.Name = "button_Program";
            this.button_Program.Size = new System.Drawing.Size(131, 23);
            this.button_Program.TabIndex = 15;
            this.button_Program.Text = "Program";
            this.button_Program.UseVisualStyleBackColor = true;
            this.button_Program.Click += new System.EventHandler(this.button_Program_Click);
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new System.Drawing.Point(13, 128);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(296, 72);
            this.richTextBox1.TabIndex = 13;
            this.richTextBox1.Text = "";
            // 
            // textBox_FirmwareFilename
            // 
            this.textBox_FirmwareFilename.Location = new System.Drawing.Point(110, 15);
            this.textBox_FirmwareFilename.Name = "textBox_FirmwareFilename";
            this.textBox_FirmwareFilename.ReadOnly = true;
            this.textBox_FirmwareFilename.Size = new System.Drawing.Size(199, 20);
            this.textBox_FirmwareFilename.TabIndex = 12;
            this.textBox_FirmwareFilename.Text = "Open File";
            this.textBox_FirmwareFilename.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBox_FirmwareFilename.Click += new System.EventHandler(this.button_OpenFirmwareFile_Click);
            // 
            // labelFirmwareFilename
            // 
            this.labelFirmwareFilename.AutoSize = true;
            this.labelFirmwareFilename.Location = new System.Drawing.Point(10, 18);
            this.labelFirmwareFilename.Name = "labelFirmwareFilename";
            this.labelFirmwareFilename.Size = new System.Drawing.Size(94, 13);
            this.labelFirmwareFilename.TabIndex = 11;
            this.labelFirmwareFilename.Text = "Firmware Filename";
            // 
            // Bootloader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBox_SaveRestore);
            this.Controls.Add(this.groupBoxTargetInformation);
            this.Controls.Add(this.button_Program);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.textBox_FirmwareFilename);
            this.Controls.Add(this.labelFirmwareFilename);
            this.Name = "Bootloader";
            this.Size = new System.Drawing.Size(326, 355);
            this.groupBoxTargetInformation.ResumeLayout(false);
            this.groupBoxTargetInformation.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog_HexFile;
        private System.Windows.Forms.CheckBox checkBox_SaveRestore;
        private System.Windows.Forms.GroupBox groupBoxTargetInformation;
        private System.Windows.Forms.Label label_Hash;
        private System.Windows.Forms.Label labelHash;
        private System.Windows.Forms.Button button_RefreshInfo;
        private System.Windows.Forms.Label label_FirmwareVersion;
        private System.Windows.Forms.Label label_SigID;
        private System.Windows.Forms.Label label_Product;
        private System.Windows.Forms.Label labelFirmwareVersion;
        private System.Windows.Forms.Label labelProduct;
        private System.Windows.Forms.Label labelSigID;
        private System.Windows.Forms.Button button_Program;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.TextBox textBox_FirmwareFilename;
        private System.Windows.Forms.Label labelFirmwareFilename;
    }
}

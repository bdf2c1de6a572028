namespace Solar_Installer.CustomControls
{
    partial class GridSettings
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button button_Unlock;
        private System.Windows.Forms.TextBox Text_UID;
        private System.Windows.Forms.Label label_Dash;
        private System.Windows.Forms.TextBox text_UKey;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label LastChangedByLabel;
        private System.Windows.Forms.TextBox LastChangedByText;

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
            this.button_Unlock = new System.Windows.Forms.Button();
            this.Text_UID = new System.Windows.Forms.TextBox();
            this.label_Dash = new System.Windows.Forms.Label();
            this.text_UKey = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.LastChangedByLabel = new System.Windows.Forms.Label();
            this.LastChangedByText = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // button_Unlock
            // 
            this.button_Unlock.BackColor = System.Drawing.SystemColors.Control;
            this.button_Unlock.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_Unlock.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_Unlock.Location = new System.Drawing.Point(243, 4);
            this.button_Unlock.Name = "button_Unlock";
            this.button_Unlock.Size = new System.Drawing.Size(65, 23);
            this.button_Unlock.TabIndex = 3;
            this.button_Unlock.Text = "Unlock";
            this.button_Unlock.UseVisualStyleBackColor = false;
            this.button_Unlock.Click += new System.EventHandler(this.button_Unlock_Click);
            // 
            // Text_UID
            // 
            this.Text_UID.Location = new System.Drawing.Point(117, 7);
            this.Text_UID.Name = "Text_UID";
            this.Text_UID.Size = new System.Drawing.Size(66, 20);
            this.Text_UID.TabIndex = 4;
            this.Text_UID.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label_Dash
            // 
            this.label_Dash.AutoSize = true;
            this.label_Dash.Location = new System.Drawing.Point(183, 9);
            this.label_Dash.Name = "label_Dash";
            this.label_Dash.Size = new System.Drawing.Size(10, 13);
            this.label_Dash.TabIndex = 5;
            this.label_Dash.Text = "-";
            // 
            // text_UKey
            // 
            this.text_UKey.Location = new System.Drawing.Point(192, 7);
            this.text_UKey.Name = "text_UKey";
            this.text_UKey.PasswordChar = '*';
            this.text_UKey.Size = new System.Drawing.Size(33, 20);
            this.text_UKey.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Installer ID";
            // 
            // LastChangedByLabel
            // 
            this.LastChangedByLabel.AutoSize = true;
            this.LastChangedByLabel.Location = new System.Drawing.Point(10, 40);
            this.LastChangedByLabel.Name = "LastChangedByLabel";
            this.LastChangedByLabel.Size = new System.Drawing.Size(88, 13);
            this.LastChangedByLabel.TabIndex = 8;
            this.LastChangedByLabel.Text = "Last Changed By";
            // 
            // LastChangedByText
            // 
            this.LastChangedByText.Location = new System.Drawing.Point(243, 33);
            this.LastChangedByText.Name = "LastChangedByText";
            this.LastChangedByText.ReadOnly = true;
            this.LastChangedByText.Size = new System.Drawing.Size(66, 20);
            this.LastChangedByText.TabIndex = 9;
            // 
            // GridSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LastChangedByText);
            this.Controls.Add(this.LastChangedByLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.text_UKey);
            this.Controls.Add(this.label_Dash);
            this.Controls.Add(this.Text_UID);
            this.Controls.Add(this.button_Unlock);
            this.Name = "GridSettings";
            this.Size = new System.Drawing.Size(326, 350);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

namespace Solar_Installer.Dialogs
{
    partial class PasswordDialog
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonCreate = new System.Windows.Forms.Button();
            this.textBoxUPW = new System.Windows.Forms.TextBox();
            this.labelSPI3 = new System.Windows.Forms.Label();
            this.buttonDisable = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // buttonCreate
            // 
            this.buttonCreate.Font = new System.Drawing.Font("Arial Unicode MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCreate.Location = new System.Drawing.Point(201, 6);
            this.buttonCreate.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.buttonCreate.Name = "buttonCreate";
            this.buttonCreate.Size = new System.Drawing.Size(72, 23);
            this.buttonCreate.TabIndex = 24;
            this.buttonCreate.Text = "Create";
            this.buttonCreate.UseVisualStyleBackColor = true;
            this.buttonCreate.Click += new System.EventHandler(this.buttonCreate_Click);
            // 
            // textBoxUPW
            // 
            this.textBoxUPW.Font = new System.Drawing.Font("Arial Unicode MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxUPW.Location = new System.Drawing.Point(101, 6);
            this.textBoxUPW.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.textBoxUPW.Name = "textBoxUPW";
            this.textBoxUPW.Size = new System.Drawing.Size(94, 24);
            this.textBoxUPW.TabIndex = 23;
            // 
            // labelSPI3
            // 
            this.labelSPI3.AutoSize = true;
            this.labelSPI3.Font = new System.Drawing.Font("Arial Unicode MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSPI3.Location = new System.Drawing.Point(20, 9);
            this.labelSPI3.Name = "labelSPI3";
            this.labelSPI3.Size = new System.Drawing.Size(62, 16);
            this.labelSPI3.TabIndex = 22;
            this.labelSPI3.Text = "Password";
            // 
            // buttonDisable
            // 
            this.buttonDisable.Font = new System.Drawing.Font("Arial Unicode MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDisable.Location = new System.Drawing.Point(279, 6);
            this.buttonDisable.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.buttonDisable.Name = "buttonDisable";
            this.buttonDisable.Size = new System.Drawing.Size(72, 23);
            this.buttonDisable.TabIndex = 25;
            this.buttonDisable.Text = "Disable";
            this.buttonDisable.UseVisualStyleBackColor = true;
            this.buttonDisable.Click += new System.EventHandler(this.buttonDisable_Click);
            // 
            // PasswordDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(364, 35);
            this.Controls.Add(this.buttonDisable);
            this.Controls.Add(this.buttonCreate);
            this.Controls.Add(this.textBoxUPW);
            this.Controls.Add(this.labelSPI3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "PasswordDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "New Password Dialog";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonCreate;
        private System.Windows.Forms.TextBox textBoxUPW;
        private System.Windows.Forms.Label labelSPI3;
        private System.Windows.Forms.Button buttonDisable;
    }
}

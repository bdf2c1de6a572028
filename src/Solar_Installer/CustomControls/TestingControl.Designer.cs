namespace Solar_Installer.CustomControls
{
    partial class TestingControl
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.divideBy1001DpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.divideBy1002DpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hex4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aSCIIToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.button2 = new System.Windows.Forms.Button();
            this.textBox_Var = new System.Windows.Forms.TextBox();
            this.textBox_Value = new System.Windows.Forms.TextBox();
            this.textBox_Addr = new System.Windows.Forms.TextBox();
            this.textBox_Data = new System.Windows.Forms.TextBox();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.divideBy1001DpToolStripMenuItem,
            this.divideBy1002DpToolStripMenuItem,
            this.hex4ToolStripMenuItem,
            this.aSCIIToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(107, 136);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(106, 22);
            this.toolStripMenuItem1.Text = "Int";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(106, 22);
            this.toolStripMenuItem2.Text = "UInt";
            // 
            // divideBy1001DpToolStripMenuItem
            // 
            this.divideBy1001DpToolStripMenuItem.Name = "divideBy1001DpToolStripMenuItem";
            this.divideBy1001DpToolStripMenuItem.Size = new System.Drawing.Size(106, 22);
            this.divideBy1001DpToolStripMenuItem.Text = "div10";
            // 
            // divideBy1002DpToolStripMenuItem
            // 
            this.divideBy1002DpToolStripMenuItem.Name = "divideBy1002DpToolStripMenuItem";
            this.divideBy1002DpToolStripMenuItem.Size = new System.Drawing.Size(106, 22);
            this.divideBy1002DpToolStripMenuItem.Text = "div100";
            // 
            // hex4ToolStripMenuItem
            // 
            this.hex4ToolStripMenuItem.Name = "hex4ToolStripMenuItem";
            this.hex4ToolStripMenuItem.Size = new System.Drawing.Size(106, 22);
            this.hex4ToolStripMenuItem.Text = "Hex 4";
            // 
            // aSCIIToolStripMenuItem
            // 
            this.aSCIIToolStripMenuItem.Name = "aSCIIToolStripMenuItem";
            this.aSCIIToolStripMenuItem.Size = new System.Drawing.Size(106, 22);
            this.aSCIIToolStripMenuItem.Text = "ASCII";
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.SystemColors.Control;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.button2.Location = new System.Drawing.Point(252, 1);
            this.button2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(53, 21);
            this.button2.TabIndex = 7;
            this.button2.Text = "Read";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // textBox_Var
            // 
            this.textBox_Var.Location = new System.Drawing.Point(35, 2);
            this.textBox_Var.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBox_Var.Name = "textBox_Var";
            this.textBox_Var.Size = new System.Drawing.Size(33, 20);
            this.textBox_Var.TabIndex = 1;
            this.textBox_Var.Text = "LF";
            // 
            // textBox_Value
            // 
            this.textBox_Value.ContextMenuStrip = this.contextMenuStrip1;
            this.textBox_Value.Location = new System.Drawing.Point(3, 30);
            this.textBox_Value.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBox_Value.Multiline = true;
            this.textBox_Value.Name = "textBox_Value";
            this.textBox_Value.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox_Value.Size = new System.Drawing.Size(302, 95);
            this.textBox_Value.TabIndex = 2;
            // 
            // textBox_Addr
            // 
            this.textBox_Addr.Location = new System.Drawing.Point(3, 2);
            this.textBox_Addr.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBox_Addr.Name = "textBox_Addr";
            this.textBox_Addr.Size = new System.Drawing.Size(26, 20);
            this.textBox_Addr.TabIndex = 0;
            this.textBox_Addr.Text = "12";
            // 
            // textBox_Data
            // 
            this.textBox_Data.Location = new System.Drawing.Point(74, 2);
            this.textBox_Data.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBox_Data.Name = "textBox_Data";
            this.textBox_Data.Size = new System.Drawing.Size(172, 20);
            this.textBox_Data.TabIndex = 8;
            this.textBox_Data.Text = "00010000000A";
            // 
            // TestingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBox_Data);
            this.Controls.Add(this.textBox_Addr);
            this.Controls.Add(this.textBox_Var);
            this.Controls.Add(this.textBox_Value);
            this.Controls.Add(this.button2);
            this.Name = "TestingControl";
            this.Size = new System.Drawing.Size(326, 140);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.TextBox textBox_Var;
        private System.Windows.Forms.TextBox textBox_Value;
        private System.Windows.Forms.TextBox textBox_Addr;
        private System.Windows.Forms.ToolStripMenuItem divideBy1001DpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem divideBy1002DpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hex4ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aSCIIToolStripMenuItem;
        private System.Windows.Forms.TextBox textBox_Data;
    }
}

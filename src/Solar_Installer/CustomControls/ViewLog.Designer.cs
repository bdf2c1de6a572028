namespace Solar_Installer.CustomControls
{
	partial class ViewLog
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
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.button1 = new System.Windows.Forms.Button();
			this.label_count = new System.Windows.Forms.Label();
			this.label_Title = new System.Windows.Forms.Label();
			this.button2 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.buttonExportLog = new System.Windows.Forms.Button();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.textBoxNumb = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGridView1
			// 
			this.dataGridView1.AllowUserToAddRows = false;
			this.dataGridView1.AllowUserToResizeRows = false;
			this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
			this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this.dataGridView1.Location = new System.Drawing.Point(9, 29);
			this.dataGridView1.MaximumSize = new System.Drawing.Size(652, 392);
			this.dataGridView1.Name = "dataGridView1";
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.dataGridView1.RowHeadersVisible = false;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Info;
			this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle3;
			this.dataGridView1.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
			this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridView1.Size = new System.Drawing.Size(652, 392);
			this.dataGridView1.TabIndex = 0;
			this.dataGridView1.ColumnAdded += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridView1_ColumnAdded);
			this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
			// 
			// button1
			// 
			this.button1.BackColor = System.Drawing.SystemColors.Control;
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.button1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.button1.Location = new System.Drawing.Point(9, 423);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(65, 30);
			this.button1.TabIndex = 2;
			this.button1.Text = "Read All";
			this.button1.UseVisualStyleBackColor = false;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// label_count
			// 
			this.label_count.Location = new System.Drawing.Point(347, 10);
			this.label_count.Name = "label_count";
			this.label_count.Size = new System.Drawing.Size(314, 13);
			this.label_count.TabIndex = 3;
			this.label_count.Text = "0";
			this.label_count.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label_count.Click += new System.EventHandler(this.label_count_Click);
			// 
			// label_Title
			// 
			this.label_Title.AutoSize = true;
			this.label_Title.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this.label_Title.Location = new System.Drawing.Point(6, 10);
			this.label_Title.Name = "label_Title";
			this.label_Title.Size = new System.Drawing.Size(0, 17);
			this.label_Title.TabIndex = 4;
			// 
			// button2
			// 
			this.button2.BackColor = System.Drawing.SystemColors.Control;
			this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.button2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.button2.Location = new System.Drawing.Point(518, 423);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 30);
			this.button2.TabIndex = 5;
			this.button2.Text = "Delete Log";
			this.button2.UseVisualStyleBackColor = false;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// button3
			// 
			this.button3.BackColor = System.Drawing.SystemColors.Control;
			this.button3.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.button3.ForeColor = System.Drawing.SystemColors.WindowText;
			this.button3.Location = new System.Drawing.Point(78, 423);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(114, 30);
			this.button3.TabIndex = 6;
			this.button3.Text = "Read Last";
			this.button3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.button3.UseVisualStyleBackColor = false;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// buttonExportLog
			// 
			this.buttonExportLog.BackColor = System.Drawing.SystemColors.Control;
			this.buttonExportLog.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonExportLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonExportLog.ForeColor = System.Drawing.SystemColors.WindowText;
			this.buttonExportLog.Location = new System.Drawing.Point(599, 423);
			this.buttonExportLog.Name = "buttonExportLog";
			this.buttonExportLog.Size = new System.Drawing.Size(62, 30);
			this.buttonExportLog.TabIndex = 7;
			this.buttonExportLog.Text = "Export";
			this.buttonExportLog.UseVisualStyleBackColor = false;
			this.buttonExportLog.Click += new System.EventHandler(this.buttonExportLog_Click);
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.Filter = "CSV Files|*.csv";
			this.saveFileDialog1.OverwritePrompt = false;
			// 
			// textBoxNumb
			// 
			this.textBoxNumb.BackColor = System.Drawing.SystemColors.Control;
			this.textBoxNumb.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::Solar_Installer.Properties.Settings.Default, "LogsToDownload", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.textBoxNumb.Location = new System.Drawing.Point(156, 429);
			this.textBoxNumb.Name = "textBoxNumb";
			this.textBoxNumb.Size = new System.Drawing.Size(34, 20);
			this.textBoxNumb.TabIndex = 8;
			this.textBoxNumb.Text = global::Solar_Installer.Properties.Settings.Default.LogsToDownload;
			this.textBoxNumb.TextChanged += new System.EventHandler(this.textBoxNumb_TextChanged);
			// 
			// ViewLog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.textBoxNumb);
			this.Controls.Add(this.buttonExportLog);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.label_Title);
			this.Controls.Add(this.label_count);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.dataGridView1);
			this.MaximumSize = new System.Drawing.Size(675, 455);
			this.Name = "ViewLog";
			this.Size = new System.Drawing.Size(675, 455);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.DataGridView dataGridView1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label_count;
		private System.Windows.Forms.Label label_Title;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Button buttonExportLog;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.TextBox textBoxNumb;
	}
}

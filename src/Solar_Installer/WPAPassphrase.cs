/*
 * Prompts for a WPA passphrase while the owner form is disabled. Connect becomes clickable at 8
 * characters and, when clicked, accepts lengths 8 to 63, storing the text unchanged in the
 * supplied settings' Phrase and closing with OK. Cancel, the close box and OnClosing all re-enable
 * the owner and leave DialogResult as Cancel unless OK was set.
 */
using System;
using System.Windows.Forms;
using static Solar_Installer.CustomControls.WiFi2;

namespace Solar_Installer
{
	/// <summary>
	/// Summary description for WPAPassphrase.
	/// </summary>
	public class WPAPassphrase : Form
	{
		private Form						_parent;
		private Common						_common;
		/// <summary>
		/// Only Phrase is written, and only on a successful Connect.
		/// </summary>
		private WifiSettingsStruct			_WifiTempSettings;
		private System.Windows.Forms.TextBox textBoxPassphrase;
		private System.Windows.Forms.TextBox textBoxWEPCaption;
		private System.Windows.Forms.Button buttonWPACancel;
		private System.Windows.Forms.Button buttonWPAConnect;
		private System.Windows.Forms.Label labelPassphrase;
		private System.ComponentModel.Container components = null;

		public WPAPassphrase(Common common, Form Parent, WifiSettingsStruct WifiTempSettings)
		{
			_common = common;

			InitializeComponent();

			this.Text = _common._config.getDisplayText("WiFi Network Key");
			labelPassphrase.Text = _common._config.getDisplayText("WPA Passphrase");
			buttonWPAConnect.Text = _common._config.getDisplayText("Connect");
			buttonWPACancel.Text = _common._config.getDisplayText("Cancel");
			textBoxWEPCaption.Text = _common._config.getDisplayText("Please enter the networks WPA Passphrase");
			_parent = Parent;
			_WifiTempSettings = WifiTempSettings;
			// Re-enabled by Connect, Cancel or OnClosing.
			_parent.Enabled = false;
			buttonWPAConnect.Enabled = false;
		}

		private void textBoxPassphrase_TextChanged(object sender, EventArgs e)
		{
			// The 63-character upper limit is not applied while typing, so a 64-character entry
			// still enables Connect and is rejected on click.
			if(textBoxPassphrase.Text.Length < 8)
			{
				buttonWPAConnect.Enabled = false;
			}
			else
			{
				buttonWPAConnect.Enabled = true;
			}
		}

		private void buttonWPAConnect_Click(object sender, EventArgs e)
		{
			// On failure the message shows and the dialog stays open with the text intact.
			if(checkWPAFormat())
			{
				_WifiTempSettings.Phrase = textBoxPassphrase.Text;
				this.DialogResult = DialogResult.OK;
				_parent.Enabled = true;
				Close();
			}
			else
			{
				MessageBox.Show(_common._config.getDisplayText("WPA Passphrase must be between 8 and 63 characters long"));
			}
		}

		private bool checkWPAFormat()
		{
			// For example, 8 and 63 characters pass, while 7 and 64 fail.
			if(textBoxPassphrase.Text.Length < 8 || textBoxPassphrase.Text.Length > 63)
				return false;
			else
				return true;
		}


		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);

			// Title-bar closes arrive with no result set by a button, so they are reported as
			// Cancel.
			if(this.DialogResult != DialogResult.OK)
			{
				this.DialogResult = DialogResult.Cancel;
			}

			_parent.Enabled = true;
		}

		private void buttonWPACancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			_parent.Enabled = true;
			Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBoxPassphrase = new System.Windows.Forms.TextBox();
			this.textBoxWEPCaption = new System.Windows.Forms.TextBox();
			this.buttonWPACancel = new System.Windows.Forms.Button();
			this.buttonWPAConnect = new System.Windows.Forms.Button();
			this.labelPassphrase = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// textBoxPassphrase
			// 
			this.textBoxPassphrase.Location = new System.Drawing.Point(12, 67);
			this.textBoxPassphrase.Name = "textBoxPassphrase";
			this.textBoxPassphrase.Size = new System.Drawing.Size(289, 20);
			this.textBoxPassphrase.TabIndex = 1;
			this.textBoxPassphrase.TextChanged += new System.EventHandler(this.textBoxPassphrase_TextChanged);
			// 
			// textBoxWEPCaption
			// 
			this.textBoxWEPCaption.BackColor = System.Drawing.SystemColors.Control;
			this.textBoxWEPCaption.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxWEPCaption.ForeColor = System.Drawing.SystemColors.WindowText;
			this.textBoxWEPCaption.Location = new System.Drawing.Point(12, 12);
			this.textBoxWEPCaption.Multiline = true;
			this.textBoxWEPCaption.Name = "textBoxWEPCaption";
			this.textBoxWEPCaption.Size = new System.Drawing.Size(289, 28);
			this.textBoxWEPCaption.TabIndex = 36;
			this.textBoxWEPCaption.TabStop = false;
			this.textBoxWEPCaption.Text = "Please enter the networks WPA Passphrase";
			// 
			// buttonWPACancel
			// 
			this.buttonWPACancel.BackColor = System.Drawing.SystemColors.Control;
			this.buttonWPACancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonWPACancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonWPACancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonWPACancel.ForeColor = System.Drawing.SystemColors.WindowText;
			this.buttonWPACancel.Location = new System.Drawing.Point(226, 93);
			this.buttonWPACancel.Name = "buttonWPACancel";
			this.buttonWPACancel.Size = new System.Drawing.Size(75, 23);
			this.buttonWPACancel.TabIndex = 3;
			this.buttonWPACancel.Text = "Cancel";
			this.buttonWPACancel.UseVisualStyleBackColor = false;
			this.buttonWPACancel.Click += new System.EventHandler(this.buttonWPACancel_Click);
			// 
			// buttonWPAConnect
			// 
			this.buttonWPAConnect.BackColor = System.Drawing.SystemColors.Control;
			this.buttonWPAConnect.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonWPAConnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonWPAConnect.ForeColor = System.Drawing.SystemColors.WindowText;
			this.buttonWPAConnect.Location = new System.Drawing.Point(12, 94);
			this.buttonWPAConnect.Name = "buttonWPAConnect";
			this.buttonWPAConnect.Size = new System.Drawing.Size(75, 23);
			this.buttonWPAConnect.TabIndex = 2;
			this.buttonWPAConnect.Text = "Connect";
			this.buttonWPAConnect.UseVisualStyleBackColor = false;
			this.buttonWPAConnect.Click += new System.EventHandler(this.buttonWPAConnect_Click);
			// 
			// labelPassphrase
			// 
			this.labelPassphrase.AutoSize = true;
			this.labelPassphrase.Location = new System.Drawing.Point(12, 51);
			this.labelPassphrase.Name = "labelPassphrase";
			this.labelPassphrase.Size = new System.Drawing.Size(90, 13);
			this.labelPassphrase.TabIndex = 39;
			this.labelPassphrase.Text = "WPA Passphrase";
			// 
			// WPAPassphrase
			// 
			this.AcceptButton = this.buttonWPAConnect;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonWPACancel;
			this.ClientSize = new System.Drawing.Size(313, 129);
			this.Controls.Add(this.labelPassphrase);
			this.Controls.Add(this.buttonWPAConnect);
			this.Controls.Add(this.buttonWPACancel);
			this.Controls.Add(this.textBoxWEPCaption);
			this.Controls.Add(this.textBoxPassphrase);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WPAPassphrase";
			this.Text = "WiFi Network Key";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}

/*
 * Prompts for a WEP key while the owner form is disabled, enabling Connect only once something has
 * been typed. On Connect the key's length and format are checked; a valid key is written to the
 * supplied settings' Phrase, with hex input converted to characters first, together with the
 * authentication index, and the form closes with OK. Every exit path, including the window's close
 * box, re-enables the owner and leaves DialogResult as OK or Cancel.
 */
using System;
using System.Windows.Forms;
using static Solar_Installer.CustomControls.WiFi2;

namespace Solar_Installer
{
	/// <summary>
	/// Summary description for WEPKey.
	/// </summary>
	public class WEPKey : Form
	{
		private Form						_parent;
		private Common						_common;
		/// <summary>
		/// Receives Phrase and Authentication only through a successful Connect; Cancel leaves both
		/// as they were passed in.
		/// </summary>
		private WifiSettingsStruct			_WifiTempSettings;
		private System.Windows.Forms.TextBox textBoxPassphrase;
		private System.Windows.Forms.ComboBox comboBoxWEPA;
		private System.Windows.Forms.Label labelWEPA;
		private System.Windows.Forms.Label labelPassphrase;
		private System.Windows.Forms.Button buttonWEPConnect;
		private System.Windows.Forms.Button buttonWEPCancel;
		private System.Windows.Forms.TextBox textBoxWEPCaption;
		private System.ComponentModel.Container components = null;

		public WEPKey(Common common, Form Parent, WifiSettingsStruct WifiTempSettings)
		{
			_common = common;

			InitializeComponent();

			this.Text = _common._config.getDisplayText("WiFi Network Key");
			labelPassphrase.Text = _common._config.getDisplayText("WEP Key");
			labelWEPA.Text = _common._config.getDisplayText("Authentication");
			buttonWEPConnect.Text = _common._config.getDisplayText("Connect");
			buttonWEPCancel.Text = _common._config.getDisplayText("Cancel");
			textBoxWEPCaption.Text = _common._config.getDisplayText("Please enter the networks WEP Key");
			_parent = Parent;
			_WifiTempSettings = WifiTempSettings;
			// The owner stays disabled until Connect succeeds, Cancel is pressed or OnClosing
			// runs.
			_parent.Enabled = false;
			// Index 0 is Open and 1 is Shared; that index itself is what Connect stores as
			// Authentication.
			comboBoxWEPA.Items.Insert(0, _common._config.getDisplayText("Open"));
			comboBoxWEPA.Items.Insert(1, _common._config.getDisplayText("Shared"));
			comboBoxWEPA.SelectedIndex = 0;
			buttonWEPConnect.Enabled = false;
		}

		private void textBoxPassphrase_TextChanged(object sender, EventArgs e)
		{
			// Only emptiness is checked while typing; the allowed lengths are enforced when
			// Connect is clicked.
			if(textBoxPassphrase.Text.Length == 0)
			{
				buttonWEPConnect.Enabled = false;
			}
			else
			{
				buttonWEPConnect.Enabled = true;
			}
		}

		private void buttonWEPConnect_Click(object sender, EventArgs e)
		{
			// checkWEPFormat writes Phrase as a side effect, so Phrase is already set when
			// Authentication is assigned; on failure the message shows and the dialog stays open.
			if(checkWEPFormat())
			{
				_WifiTempSettings.Authentication = comboBoxWEPA.SelectedIndex;
				this.DialogResult = DialogResult.OK;
				_parent.Enabled = true;
				Close();
			}
			else
			{
				MessageBox.Show(_common._config.getDisplayText("WEP Key must be in the format of 26/10 Hexadecimal Characters or 13/5 ASICII Characters"));
			}
		}

		/// <summary>
		/// Lengths 5 and 13 are stored as typed; 10 and 26 must be all hex digits and are packed
		/// into 5 or 13 characters; every other length, including 0, returns false.
		/// </summary>
		private bool checkWEPFormat()
		{
			string tempstring = "";
			switch(textBoxPassphrase.Text.Length)
			{
				// ASCII Strings
				case 5: //40 bit
				case 13: //128 bit
					_WifiTempSettings.Phrase = textBoxPassphrase.Text;
					break;
				// HEX Strings
				case 10: //40 bit
					tempstring = ASICIIStringToHexString(textBoxPassphrase.Text);
					// A non-hex digit gives null, so the key is rejected and Phrase is left
					// unchanged.
					if(tempstring != null)
					{
						_WifiTempSettings.Phrase = tempstring;
					}
					else
					{
						return false;
					}
					break;
				case 26: //128 bit
					tempstring = ASICIIStringToHexString(textBoxPassphrase.Text);
					if(tempstring != null)
					{
						_WifiTempSettings.Phrase = tempstring;
					}
					else
					{
						return false;
					}
					break;
				default:
					return false;
			}
			return true;

		}

		private void buttonWEPCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			_parent.Enabled = true;
			Close();
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);

			// Covers closes through the title bar, where neither button set a result.
			if(this.DialogResult != DialogResult.OK)
			{
				this.DialogResult = DialogResult.Cancel;
			}

			_parent.Enabled = true;
		}
		/// <summary>
		/// Turns each pair of hex digits into one character, high digit first; for example "4a"
		/// gives 4 * 16 + 10 = 74, the character 'J'.
		/// </summary>
		private string ASICIIStringToHexString(string astr) 
		{
			int idxA = 0, tmph;
			string bstr = "";

			// Callers here only pass lengths 10 or 26, so this branch does not trigger from
			// checkWEPFormat.
			if(astr.Length%2 == 1) 
			{
					/* odd no of characters - decyphering fails */
				return(null);
			}
			while(idxA < astr.Length) 
			{
				// Each digit is tested before use so one bad character rejects the whole string.
				if(ASCIItoHEX(astr[idxA]) == 100) 
				{
					return(null);
				}
				tmph = ASCIItoHEX(astr[idxA++]);
				if(ASCIItoHEX(astr[idxA]) == 100) 
				{
					return(null);
				}
				tmph = (tmph << 4) + ASCIItoHEX(astr[idxA++]);
				bstr += (char)tmph;
			}
			return(bstr);
		}
		/// <summary>
		/// Maps 0 to 9 and A to F in either case to 0 to 15; any other character gives 100, a value
		/// no hex digit can produce, which callers test for.
		/// </summary>
		private int ASCIItoHEX(char ch) 
		{
			ch = char.ToUpper(ch);
			if(ch >= '0' && ch <= '9') 
			{
				return(ch-'0');
			}
			if(ch >= 'A' && ch <= 'F') 
			{
				return(ch-'A'+10);
			}
			return(100);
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
			this.comboBoxWEPA = new System.Windows.Forms.ComboBox();
			this.labelWEPA = new System.Windows.Forms.Label();
			this.labelPassphrase = new System.Windows.Forms.Label();
			this.buttonWEPConnect = new System.Windows.Forms.Button();
			this.buttonWEPCancel = new System.Windows.Forms.Button();
			this.textBoxWEPCaption = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// textBoxPassphrase
			// 
			this.textBoxPassphrase.Location = new System.Drawing.Point(12, 67);
			this.textBoxPassphrase.Name = "textBoxPassphrase";
			this.textBoxPassphrase.Size = new System.Drawing.Size(190, 20);
			this.textBoxPassphrase.TabIndex = 1;
			this.textBoxPassphrase.TextChanged += new System.EventHandler(this.textBoxPassphrase_TextChanged);
			// 
			// comboBoxWEPA
			// 
			this.comboBoxWEPA.FormattingEnabled = true;
			this.comboBoxWEPA.Location = new System.Drawing.Point(224, 67);
			this.comboBoxWEPA.Name = "comboBoxWEPA";
			this.comboBoxWEPA.Size = new System.Drawing.Size(77, 21);
			this.comboBoxWEPA.TabIndex = 2;
			// 
			// labelWEPA
			// 
			this.labelWEPA.AutoSize = true;
			this.labelWEPA.Location = new System.Drawing.Point(221, 51);
			this.labelWEPA.Name = "labelWEPA";
			this.labelWEPA.Size = new System.Drawing.Size(75, 13);
			this.labelWEPA.TabIndex = 30;
			this.labelWEPA.Text = "Authentication";
			// 
			// labelPassphrase
			// 
			this.labelPassphrase.AutoSize = true;
			this.labelPassphrase.Location = new System.Drawing.Point(12, 51);
			this.labelPassphrase.Name = "labelPassphrase";
			this.labelPassphrase.Size = new System.Drawing.Size(53, 13);
			this.labelPassphrase.TabIndex = 31;
			this.labelPassphrase.Text = "WEP Key";
			// 
			// buttonWEPConnect
			// 
			this.buttonWEPConnect.BackColor = System.Drawing.SystemColors.Control;
			this.buttonWEPConnect.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonWEPConnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonWEPConnect.ForeColor = System.Drawing.SystemColors.WindowText;
			this.buttonWEPConnect.Location = new System.Drawing.Point(12, 94);
			this.buttonWEPConnect.Name = "buttonWEPConnect";
			this.buttonWEPConnect.Size = new System.Drawing.Size(75, 23);
			this.buttonWEPConnect.TabIndex = 3;
			this.buttonWEPConnect.Text = "Connect";
			this.buttonWEPConnect.UseVisualStyleBackColor = false;
			this.buttonWEPConnect.Click += new System.EventHandler(this.buttonWEPConnect_Click);
			// 
			// buttonWEPCancel
			// 
			this.buttonWEPCancel.BackColor = System.Drawing.SystemColors.Control;
			this.buttonWEPCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonWEPCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonWEPCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonWEPCancel.ForeColor = System.Drawing.SystemColors.WindowText;
			this.buttonWEPCancel.Location = new System.Drawing.Point(226, 94);
			this.buttonWEPCancel.Name = "buttonWEPCancel";
			this.buttonWEPCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonWEPCancel.TabIndex = 4;
			this.buttonWEPCancel.Text = "Cancel";
			this.buttonWEPCancel.UseVisualStyleBackColor = false;
			this.buttonWEPCancel.Click += new System.EventHandler(this.buttonWEPCancel_Click);
			// 
			// textBoxWEPCaption
			// 
			this.textBoxWEPCaption.BackColor = System.Drawing.SystemColors.Control;
			this.textBoxWEPCaption.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxWEPCaption.ForeColor = System.Drawing.SystemColors.WindowText;
			this.textBoxWEPCaption.Location = new System.Drawing.Point(12, 12);
			this.textBoxWEPCaption.Multiline = true;
			this.textBoxWEPCaption.Name = "textBoxWEPCaption";
			this.textBoxWEPCaption.ReadOnly = true;
			this.textBoxWEPCaption.Size = new System.Drawing.Size(289, 28);
			this.textBoxWEPCaption.TabIndex = 0;
			this.textBoxWEPCaption.TabStop = false;
			this.textBoxWEPCaption.Text = "Please enter the networks WEP Key";
			// 
			// WEPKey
			// 
			this.AcceptButton = this.buttonWEPConnect;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonWEPCancel;
			this.ClientSize = new System.Drawing.Size(313, 129);
			this.Controls.Add(this.textBoxWEPCaption);
			this.Controls.Add(this.buttonWEPCancel);
			this.Controls.Add(this.buttonWEPConnect);
			this.Controls.Add(this.labelPassphrase);
			this.Controls.Add(this.labelWEPA);
			this.Controls.Add(this.comboBoxWEPA);
			this.Controls.Add(this.textBoxPassphrase);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WEPKey";
			this.Text = "WiFi Network Key";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}

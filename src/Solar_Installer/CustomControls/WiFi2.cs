/*
 * Reads the module's network settings as one raw string from monitor variable "NN" at 0x0C and
 * shows the SSID and security mode. On Connect it builds a new record of the same shape and writes
 * it through WiFi.WriteSettings. The region and channel bytes are the one state carried from the
 * last read into the next write. The caller must set the ControlList position before construction,
 * because SetUp places the control from it. A read happens at start-up only when auto-scan is on.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Solar_Installer.CustomControls
{
	/// <summary>
	/// Configures the WiFi2 module (product 173 in WiFi.cs): shows the network it holds in NN at
	/// 0x0C, and on Connect asks for the key of the chosen security in a dialog, writes NN in the
	/// layout WiFi.cs uses and resets the network micro.
	/// </summary>
	public class WiFi2 : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// This limit cuts the SSID on read and sets the zero-padding width on write, which puts
		/// the region byte at offset 32; Text_SSID.MaxLength uses the same 32.
		/// </summary>
		private const int Max_SSID_Length = 32;

		/// <summary>
		/// WEPKey and WPAPassphrase write the key into the object they are handed, so it must be
		/// a class.
		/// </summary>
		public class WifiSettingsStruct
		{
			public string Phrase;
			public int Authentication;
		}

		private TortaRia.ControlList _control;
		private Common _common;
		// Region and the two channel-mask bytes (offsets 32-34) as last read, written back as
		// they are. Until a read they hold FCC with channels 1-11.
		private string _regionChannels = "\0\u0007\u00FF";
		private System.Windows.Forms.TextBox Text_SSID;
		private System.Windows.Forms.Label label_SSID;
		private System.Windows.Forms.ComboBox comboBox_Security;
		private System.Windows.Forms.Label label_security;
		private System.Windows.Forms.Button button_Read;
		private System.Windows.Forms.Button button_Connect;

		public WiFi2(Common common, System.Windows.Forms.GroupBox gb, TortaRia.ControlList cont)
		{
			_common = common;
			_control = cont;
			InitializeComponent();
			SetUp();
			gb.Controls.Add(this);
			// SizeAndMove returns the control to this remembered position when the scale is 1 or
			// more.
			_control.X = this.Left;
			_control.Y = this.Top;
		}

		public WiFi2(Common common, System.Windows.Forms.TabPage tp, TortaRia.ControlList cont)
		{
			_common = common;
			_control = cont;
			InitializeComponent();
			SetUp();
			tp.Controls.Add(this);
			_control.X = this.Left;
			_control.Y = this.Top;
		}

		public WiFi2(Common common, System.Windows.Forms.Panel pnl, TortaRia.ControlList cont)
		{
			_common = common;
			_control = cont;
			InitializeComponent();
			SetUp();
			pnl.Controls.Add(this);
			_control.X = this.Left;
			_control.Y = this.Top;
		}

		public static int VerticalOffset
		{
			get
			{
				return 90;
			}
		}

		/// <summary>
		/// When the layout shrinks and the control sits at x 340 or more, it moves to the left edge
		/// at NextPosition. For example, scale 0.8 at x 400 moves it to (0, NextPosition).
		/// </summary>
		public void SizeAndMove(SizeF ScaleFactor, Size ParentSize, int NextPosition)
		{
			if (ScaleFactor.Width < 1)
			{
				if (Location.X >= 340)
				{
					Location = new Point(0, NextPosition);
				}
			}
			else
			{
				Location = new Point(_control.X, _control.Y);
			}
		}

		/// <summary>
		/// As WiFi: only the "ignorecheckbox" mode rereads the device.
		/// </summary>
		public void RefreshControl(string mode)
		{
			if (mode == "ignorecheckbox")
			{
				Read_Wifi_Settings();
			}
		}

		public void SetUp()
		{
			Left = _control.X;
			Top = _control.Y;
			label_SSID.Text = _common._config.getDisplayText("SSID");
			label_security.Text = _common._config.getDisplayText("Security Mode");
			button_Read.Text = _common._config.getDisplayText("Refresh");
			button_Connect.Text = _common._config.getDisplayText("Connect");
			comboBox_Security.Items.Insert(0, _common._config.getDisplayText("Open - None"));
			comboBox_Security.Items.Insert(1, _common._config.getDisplayText("Secured - WEP"));
			comboBox_Security.Items.Insert(2, _common._config.getDisplayText("Secured - WPA2-PSK"));
			// The item indexes 0-2 are the security byte itself, both read from offset 35 and
			// written back, so the insert order matters.
			comboBox_Security.SelectedIndex = 0;
			if (_common.mAutoScan)
			{
				Read_Wifi_Settings();
			}
		}

		private void button_Read_Click(object sender, System.EventArgs e)
		{
			Read_Wifi_Settings();
		}

		/// <summary>
		/// The layout WiFi.cs parses: SSID zero-padded in 0-31, region in 32, channel mask in
		/// 33-34, security mode in 35.
		/// </summary>
		private void Read_Wifi_Settings()
		{
			string str = _common._monitor.ReadVariable_Raw("NN", "", '\u000C');
			// Needs at least 37 chars. A mode byte above 2 has no combo item, so it counts as a
			// failed read, and the fields keep their old values.
			if (str == null || str.Length < 37 || str[35] > 2)
			{
				_common.ShowStatusMessage("ReadFail", 100);
				return;
			}
			Text_SSID.Text = str.Substring(0, Max_SSID_Length).TrimEnd('\0');
			_regionChannels = str.Substring(32, 3);
			comboBox_Security.SelectedIndex = str[35];
			_common.ShowStatusMessage("ReadSuccess", 100);
		}

		/// <summary>
		/// As WiFi.cs writes for product 173: the WEP key as hex text (the dialog gives it as raw
		/// chars, "ABCDE" becomes "4142434445"), the WPA2 passphrase as typed. A cancelled dialog
		/// writes nothing.
		/// </summary>
		private void button_Connect_Click(object sender, System.EventArgs e)
		{
			// Empty SSIDs are refused here.
			if (Text_SSID.Text.Length == 0 || Text_SSID.Text.Length > Max_SSID_Length)
			{
				_common.ShowStatusMessage("WriteFail", 100);
				return;
			}
			WifiSettingsStruct settings = new WifiSettingsStruct();
			// Because of the short-circuit, a key dialog opens only for its own mode. In open
			// mode, settings keeps Phrase null and Authentication 0.
			if (comboBox_Security.SelectedIndex == 1 && new WEPKey(_common, _common._mainapp, settings).ShowDialog() != DialogResult.OK)
			{
				return;
			}
			if (comboBox_Security.SelectedIndex == 2 && new WPAPassphrase(_common, _common._mainapp, settings).ShowDialog() != DialogResult.OK)
			{
				return;
			}

			string str = Text_SSID.Text;
			while (str.Length < Max_SSID_Length)
			{
				// For example, "Home" gets 28 NULs, giving a 32-char field.
				str += (char)(0);
			}
			str += _regionChannels;
			str += (char)(comboBox_Security.SelectedIndex);
			// Offset 36 holds the authentication value the dialog set, or 0 in open mode.
			str += (char)(settings.Authentication);
			if (comboBox_Security.SelectedIndex == 1)
			{
				foreach (char c in settings.Phrase)
				{
					str += string.Format("{0:X2}", (byte)c);
				}
			}
			else if (comboBox_Security.SelectedIndex == 2)
			{
				str += settings.Phrase;
			}
			// The network micro is reset only after a successful write, and a failure at either
			// step reports WriteFail.
			if (!WiFi.WriteSettings(_common, str) || !_common._mainapp.ResetNetworkMicro())
			{
				_common.ShowStatusMessage("WriteFail", 100);
				return;
			}
			_common.ShowStatusMessage("WriteSuccess", 100);
		}

		private void InitializeComponent()
		{
			this.Text_SSID = new System.Windows.Forms.TextBox();
			this.label_SSID = new System.Windows.Forms.Label();
			this.comboBox_Security = new System.Windows.Forms.ComboBox();
			this.label_security = new System.Windows.Forms.Label();
			this.button_Read = new System.Windows.Forms.Button();
			this.button_Connect = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// Text_SSID
			// 
			this.Text_SSID.Location = new System.Drawing.Point(120, 6);
			this.Text_SSID.MaxLength = 32;
			this.Text_SSID.Name = "Text_SSID";
			this.Text_SSID.Size = new System.Drawing.Size(177, 20);
			this.Text_SSID.TabIndex = 0;
			// 
			// label_SSID
			// 
			this.label_SSID.AutoSize = true;
			this.label_SSID.Location = new System.Drawing.Point(8, 9);
			this.label_SSID.Name = "label_SSID";
			this.label_SSID.Size = new System.Drawing.Size(32, 13);
			this.label_SSID.TabIndex = 3;
			this.label_SSID.Text = "SSID";
			// 
			// comboBox_Security
			// 
			this.comboBox_Security.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_Security.Location = new System.Drawing.Point(120, 34);
			this.comboBox_Security.Name = "comboBox_Security";
			this.comboBox_Security.Size = new System.Drawing.Size(177, 21);
			this.comboBox_Security.TabIndex = 1;
			// 
			// label_security
			// 
			this.label_security.AutoSize = true;
			this.label_security.Location = new System.Drawing.Point(8, 37);
			this.label_security.Name = "label_security";
			this.label_security.Size = new System.Drawing.Size(78, 13);
			this.label_security.TabIndex = 4;
			this.label_security.Text = "Security Mode";
			// 
			// button_Read
			// 
			this.button_Read.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button_Read.Location = new System.Drawing.Point(8, 62);
			this.button_Read.Name = "button_Read";
			this.button_Read.Size = new System.Drawing.Size(75, 23);
			this.button_Read.TabIndex = 2;
			this.button_Read.Text = "Refresh";
			this.button_Read.Click += new System.EventHandler(this.button_Read_Click);
			// 
			// button_Connect
			// 
			this.button_Connect.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button_Connect.Location = new System.Drawing.Point(92, 62);
			this.button_Connect.Name = "button_Connect";
			this.button_Connect.Size = new System.Drawing.Size(75, 23);
			this.button_Connect.TabIndex = 5;
			this.button_Connect.Text = "Connect";
			this.button_Connect.Click += new System.EventHandler(this.button_Connect_Click);
			// 
			// WiFi2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.Text_SSID);
			this.Controls.Add(this.label_SSID);
			this.Controls.Add(this.comboBox_Security);
			this.Controls.Add(this.label_security);
			this.Controls.Add(this.button_Read);
			this.Controls.Add(this.button_Connect);
			this.Name = "WiFi2";
			this.Size = new System.Drawing.Size(298, 90);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

/*
 * A Windows Forms user control that reads and writes a device's Wi-Fi settings as one raw register
 * string over _common._monitor. The register layout has five parts: the SSID in characters 0-31,
 * the region index at 32, the scan-channel mask as high and low bytes at 33-34, the security mode
 * at 35, and the WEP authentication index at 36, followed on write by key material.
 * Read_Wifi_Settings parses this layout into the controls. button_Write_Click rebuilds it, picks
 * the key format from the product id read from the device, writes it under factory unlock, and
 * then sends a reset frame. The region combo decides which of the fourteen channel checkboxes are
 * shown and ticked, mapping mask bit n to checkBox(n+1).
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Norsarix.DeviceAccess;
using System.Security.Cryptography;

namespace Solar_Installer.CustomControls
{
	public class WiFi : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The SSID always fills exactly 32 register characters: writes pad shorter names with zero
		/// chars, and reads copy all 32, padding included, into Text_SSID.
		/// </summary>
		private const int Max_SSID_Length = 32;
		/// <summary>
		/// Only used doubled: a WPA passphrase may be 1 to 64 characters.
		/// </summary>
		private const int Max_PSK_Length = 32;

		private const int PRODUCT_ID_SOLAR_WIFI = 171;
		private const int PRODUCT_ID_SOLAR_ETH = 172;
		/// <summary>
		/// Only this id is compared in the shown code; it selects hex-text WEP keys and plain WPA
		/// passphrases instead of derived keys.
		/// </summary>
		private const int PRODUCT_ID_SOLAR_WIFI2 = 173;

		/// <summary>
		/// Holds the home position; SetUp moves the control there and SizeAndMove restores it.
		/// </summary>
		private TortaRia.ControlList _control;
		private Common _common;
		private System.Windows.Forms.TextBox Text_SSID;
		private System.Windows.Forms.Label label_SSID;
		private System.Windows.Forms.TextBox textBox_Passphrase;
		private System.Windows.Forms.Label label_Passphrase;
		private System.Windows.Forms.ComboBox comboBox_Security;
		private System.Windows.Forms.Label label_security;
		private System.Windows.Forms.Label label_Channel;
		private System.Windows.Forms.Label label_Region;
		private System.Windows.Forms.ComboBox comboBox_Region;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.CheckBox checkBox2;
		private System.Windows.Forms.CheckBox checkBox3;
		private System.Windows.Forms.CheckBox checkBox4;
		private System.Windows.Forms.CheckBox checkBox5;
		private System.Windows.Forms.CheckBox checkBox8;
		private System.Windows.Forms.CheckBox checkBox9;
		private System.Windows.Forms.CheckBox checkBox10;
		private System.Windows.Forms.CheckBox checkBox11;
		private System.Windows.Forms.CheckBox checkBox12;
		private System.Windows.Forms.CheckBox checkBox6;
		private System.Windows.Forms.CheckBox checkBox13;
		private System.Windows.Forms.CheckBox checkBox14;
		private System.Windows.Forms.CheckBox checkBox7;
		private System.Windows.Forms.Label labelWEPA;
		private System.Windows.Forms.ComboBox comboBoxWEPA;
		private System.Windows.Forms.Button button_Write;
		private System.Windows.Forms.Button button_Read;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Designer-only constructor: _common and _control stay null and SetUp is not run, so the
		/// combos stay empty.
		/// </summary>
		public WiFi()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// _common and _control must be assigned before SetUp, because SetUp reads _control's
		/// position and may read the device. The captions are replaced after SetUp, so the designer
		/// texts only show in the designer.
		/// </summary>
		public WiFi(Common common, System.Windows.Forms.GroupBox gb, TortaRia.ControlList cont)
		{
			_common = common;
			_control = cont;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			SetUp();
			gb.Controls.Add(this);
			label_SSID.Text = _common._config.getDisplayText("SSID");
			button_Read.Text = _common._config.getDisplayText("Refresh");
			button_Write.Text = _common._config.getDisplayText("Set");
			label_security.Text = _common._config.getDisplayText("Security Mode");
			label_Passphrase.Text = _common._config.getDisplayText("Passphrase");
			labelWEPA.Text = _common._config.getDisplayText("Authentication");
			label_Region.Text = _common._config.getDisplayText("Region");
			label_Channel.Text = _common._config.getDisplayText("Scan Channels");
			_control.X = this.Left;
			_control.Y = this.Top; 
		}
		/// <summary>
		/// Same sequence as the GroupBox constructor, with a TabPage as host.
		/// </summary>
		public WiFi(Common common,System.Windows.Forms.TabPage tp, TortaRia.ControlList cont)
		{
			_common = common;
			_control = cont;

			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			SetUp();
			tp.Controls.Add(this);
			label_SSID.Text = _common._config.getDisplayText("SSID");
			button_Read.Text = _common._config.getDisplayText("Refresh");
			button_Write.Text = _common._config.getDisplayText("Set");
			label_security.Text = _common._config.getDisplayText("Security Mode");
			label_Passphrase.Text = _common._config.getDisplayText("Passphrase");
			labelWEPA.Text = _common._config.getDisplayText("Authentication");
			label_Region.Text = _common._config.getDisplayText("Region");
			label_Channel.Text = _common._config.getDisplayText("Scan Channels");
			_control.X = this.Left;
			_control.Y = this.Top;
		}

		/// <summary>
		/// Same sequence, with a Form as host.
		/// </summary>
		public WiFi(Common common,System.Windows.Forms.Form frm, TortaRia.ControlList cont)
		{
			_common = common;
			_control = cont;

			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			SetUp();
			frm.Controls.Add(this);
			label_SSID.Text = _common._config.getDisplayText("SSID");
			button_Read.Text = _common._config.getDisplayText("Refresh");
			button_Write.Text = _common._config.getDisplayText("Set");
			label_security.Text = _common._config.getDisplayText("Security Mode");
			label_Passphrase.Text = _common._config.getDisplayText("Passphrase");
			labelWEPA.Text = _common._config.getDisplayText("Authentication");
			label_Region.Text = _common._config.getDisplayText("Region");
			label_Channel.Text = _common._config.getDisplayText("Scan Channels");
			_control.X = this.Left;
			_control.Y = this.Top;
		}

		/// <summary>
		/// Same sequence, with a Panel as host.
		/// </summary>
		public WiFi(Common common,System.Windows.Forms.Panel pnl, TortaRia.ControlList cont)
		{
			_common = common;
			_control = cont;

			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			SetUp();
			pnl.Controls.Add(this);
			label_SSID.Text = _common._config.getDisplayText("SSID");
			button_Read.Text = _common._config.getDisplayText("Refresh");
			button_Write.Text = _common._config.getDisplayText("Set");
			label_security.Text = _common._config.getDisplayText("Security Mode");
			label_Passphrase.Text = _common._config.getDisplayText("Passphrase");
			labelWEPA.Text = _common._config.getDisplayText("Authentication");
			label_Region.Text = _common._config.getDisplayText("Region");
			label_Channel.Text = _common._config.getDisplayText("Scan Channels");
			_control.X = this.Left;
			_control.Y = this.Top;
		}
		
		/// <summary>
		/// Same sequence, but no host is given, so the caller must add the control to a container
		/// itself.
		/// </summary>
		public WiFi(Common common, TortaRia.ControlList cont)
		{
			_common = common;
			_control = cont;
			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			SetUp();
			label_SSID.Text = _common._config.getDisplayText("SSID");
			button_Read.Text = _common._config.getDisplayText("Refresh");
			button_Write.Text = _common._config.getDisplayText("Set");
			label_security.Text = _common._config.getDisplayText("Security Mode");
			label_Passphrase.Text = _common._config.getDisplayText("Passphrase");
			labelWEPA.Text = _common._config.getDisplayText("Authentication");
			label_Region.Text = _common._config.getDisplayText("Region");
			label_Channel.Text = _common._config.getDisplayText("Scan Channels");
			_control.X = this.Left;
			_control.Y = this.Top;
		}
		
		/// <summary>
		/// When scaled below full width, only a control sitting at X 340 or more wraps to column 0
		/// at NextPosition (for example, 360,0 becomes 0,NextPosition). At full scale it returns to
		/// the stored position.
		/// </summary>
		public void SizeAndMove(SizeF ScaleFactor,Size ParentSize, int NextPosition)
		{
			if (ScaleFactor.Width < 1)
			{
				if (Location.X >= 340)
				{
					Location = new Point(0,NextPosition);
				}
			}
			else
			{
				Location = new Point(_control.X,_control.Y); 
			}
		}

		/// <summary>
		/// Only the "ignorecheckbox" mode triggers a device read; any other mode does nothing.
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

			//Fill Security drop down
			comboBox_Security.Items.Insert(0,	_common._config.getDisplayText("Open - None"));
			comboBox_Security.Items.Insert(1,	_common._config.getDisplayText("Secured - WEP"));
			comboBox_Security.Items.Insert(2,	_common._config.getDisplayText("Secured - WPA2-PSK"));
            //For No Security the fields Passphrase and Authentication need not required

			//Fill Region Dropdown
			comboBox_Region.Items.Insert(0,_common._config.getDisplayText("FCC"));
			comboBox_Region.Items.Insert(1,_common._config.getDisplayText("IC"));
			comboBox_Region.Items.Insert(2,_common._config.getDisplayText("ETSI"));
			comboBox_Region.Items.Insert(3,_common._config.getDisplayText("Spain"));
			comboBox_Region.Items.Insert(4,_common._config.getDisplayText("France"));
			comboBox_Region.Items.Insert(5,_common._config.getDisplayText("JapanA"));
			comboBox_Region.Items.Insert(6,_common._config.getDisplayText("JapanB"));
			// Moving from -1 to 0 fires comboBox_Region_SelectedIndexChanged, which shows and
			// ticks channels 1-11. The repeat at 226 changes nothing, so it raises no second
			// event.
			comboBox_Region.SelectedIndex = 0;

			//Fill WEP Authorisation Dropdown
			comboBoxWEPA.Items.Insert(0,_common._config.getDisplayText("Open"));
			comboBoxWEPA.Items.Insert(1,_common._config.getDisplayText("Shared"));
			
			// Selecting 0 fires the security handler, which hides the passphrase and
			// authentication fields.
			comboBox_Security.SelectedIndex = 0;
			comboBox_Region.SelectedIndex = 0;
			comboBoxWEPA.SelectedIndex = 0;
			// An automatic read overwrites the defaults just set.
			if (_common.mAutoScan)
			{
				Read_Wifi_Settings();
			}
		}
		
		/// <summary>
		/// Matches the 268-pixel height set in InitializeComponent.
		/// </summary>
		public static int VerticalOffset
		{
			get
			{
				return 268;
			}

		}

		private void button_Read_Click(object sender, System.EventArgs e)
		{
			Read_Wifi_Settings();
		}

		/// <summary>
		/// Fields are filled in register order, so a failure found later leaves the earlier fields
		/// (SSID, region, channels) already updated.
		/// </summary>
		private void Read_Wifi_Settings()
		{
			string str = ReadSettings();
			// 37 characters are needed because index 36 is the last one read. Key material beyond
			// that is never shown.
			if (str == null || str.Length < 37)
			{
				_common.ShowStatusMessage("ReadFail", 100);
				return;
			}
			Text_SSID.Text = str.Substring(0,Max_SSID_Length);
			// Only region indexes 0-6 exist in the combo; a value of 7 or more aborts before the
			// combo is touched.
			if (str[32] > 6)
			{
				_common.ShowStatusMessage("ReadFail", 100);
				return;
			}
			// Setting the region fires its handler, which resets the checkboxes to that region's
			// defaults. writeCheckBox must run after it so the device's own mask wins.
			comboBox_Region.SelectedIndex = str[32];
			// The high byte comes first. For example, 0x07 and 0xFF give 0x7FF, which ticks
			// channels 1-11.
			writeCheckBox((str[33] << 8) + str[34]);

			// A mode above 2 has no entry; the checks below report it as ReadFail.
			if (str[35] <= 2) comboBox_Security.SelectedIndex = str[35];

			// For modes 0 and 2, the byte at 36 is ignored.
			if (str[35] == 0)
			{
				comboBox_Security.SelectedIndex = 0;

			}
			else if (str[35] == 1)
			{
				comboBox_Security.SelectedIndex = 1;
				// WEP authentication has only two entries, so 0 and 1 are the only accepted
				// values.
				if (str[36] > 1)
				{
					_common.ShowStatusMessage("ReadFail", 100);
					return;
				}
				
				comboBoxWEPA.SelectedIndex = str[36];
			}
			else if (str[35] == 2)
			{
				comboBox_Security.SelectedIndex = 2;
			}
			else
			{
				_common.ShowStatusMessage("ReadFail", 100);
				return;
			}
			_common.ShowStatusMessage("ReadSuccess", 100);

		}

		/// <summary>
		/// The fields are written in the same order Read_Wifi_Settings parses them; any change to
		/// the layout must be made in both methods.
		/// </summary>
		private void button_Write_Click(object sender, System.EventArgs e)
		{	
			string str = "";
			// An empty SSID or one longer than 32 characters is rejected before anything is sent.
			if (Text_SSID.Text.Length == 0 || Text_SSID.Text.Length > Max_SSID_Length)
			{
				_common.ShowStatusMessage("WriteFail", 100);
				return;
			}

			// Find the Device ID - Which Model of WiFi antenna are we dealing with???
			string reg = _common.ReadVariable("??", "H", '\u000C', false);
			int product_id = 0;
			if (reg != null && (reg != "----"))
			{
				product_id = Norsarix.DeviceAccess.BaseProtocol.ToInteger(reg);
			}
			else
			{
				_common.ShowStatusMessage("WriteFail", 100);
				return;
			}

			str += Text_SSID.Text;
			while (str.Length < Max_SSID_Length) //Pad array with zeros to ensure Register is Replaced
			{
				str += (char)(0);
			}
			str += (char)(comboBox_Region.SelectedIndex);
			int checkBoxSum = readCheckBox();
			// The 14-bit mask is split into two chars. For example, 0x3FFF gives 0x3F then 0xFF.
			str += (char)((checkBoxSum >> 8) & 0xff);
			str += (char)(checkBoxSum & 0xff);
			str += (char)(comboBox_Security.SelectedIndex);
			// Always appended, even for open and WPA modes; the security handler forces it to 0
			// whenever it is hidden.
			str += (char)(comboBoxWEPA.SelectedIndex);
			switch (comboBox_Security.SelectedIndex)
			{
				case 0:
					break;
				case 1:
				// For WEP key must be 26/10 hex or 13/5 ASICII
					string wepkey;
					// Lengths 26 and 10 are taken as hex digits and packed into 13 or 5 raw
					// characters. Lengths 13 and 5 are used as typed. Any other length shows the
					// format message and stops.
					switch (textBox_Passphrase.Text.Length)
					{
						case 26:
							string hexkey = ASICIIStringToHexString(textBox_Passphrase.Text);
							// A null result means an odd length or a non-hex digit.
							if (hexkey == null)
							{
								MessageBox.Show(WEPerror());
								return;
							}
							wepkey = hexkey;
							break;

						case 13:
							wepkey = textBox_Passphrase.Text;
							break;
						case 10:
							string hexkey2 = ASICIIStringToHexString(textBox_Passphrase.Text);
							if (hexkey2 == null)
							{
								MessageBox.Show(WEPerror());
								return;
							}
							wepkey = hexkey2;
							break;
						case 5:
							wepkey = textBox_Passphrase.Text;
							break;
						default:
							MessageBox.Show(WEPerror());
							return;
					}	
					// For this product the key is sent as hex text: "abcde" becomes "6162636465",
					// and a packed hex key returns to its 26 or 10 uppercase digits.
					if (product_id == PRODUCT_ID_SOLAR_WIFI2)
					{
						wepkey = HexStringToASICIIString(wepkey);
					}
					str += wepkey;
					break;
				case 2:
					// Checked here, not in the hex branches, because WPA allows 1 to 64
					// characters.
					if (textBox_Passphrase.Text.Length == 0 || textBox_Passphrase.Text.Length > (2 * Max_PSK_Length))
					{
						_common.ShowStatusMessage("WriteFail", 100);
						return;
					}
					if (product_id == PRODUCT_ID_SOLAR_WIFI2)
					{
						str += textBox_Passphrase.Text;
					}
					else 
					{
						// Other products receive the 32-character key derived from the passphrase
						// and SSID.
						str += WPA_Key_Gen(textBox_Passphrase.Text,Text_SSID.Text);
					}
					break;

				default:
					_common.ShowStatusMessage("WriteFail", 100);
					return;
			}
			// If the write fails, the reset frame is never sent.
			if (!WriteSettings(_common, str))
			{
				_common.ShowStatusMessage("WriteFail", 100);
				return;
			}
			// The message box blocks until the user confirms; only then is the reset frame sent.
			MessageBox.Show(_common._config.getDisplayText("Press ok to apply the settings now"));
			if (!ResetNetworkMicro())
			{
				_common.ShowStatusMessage("WriteFail", 100);
				return;
			}
			_common.ShowStatusMessage("WriteSuccess", 100);

			
		}

		public string ReadSettings()
		{
			// Returns the whole register text that Read_Wifi_Settings parses; a null result is
			// treated there as a read failure.
			return _common._monitor.ReadVariable_Raw("NN", "", '\u000C');
		}

		/// <summary>
		/// Factory access is locked again whether or not the frame got a reply. A null reply or
		/// null data counts as failure. Shared with WiFi2.
		/// </summary>
		internal static bool WriteSettings(Common _common, string str)
		{
			if (!_common.UnlockFactoryAccess('\u000C'))
			{
				return false;
			}
			// The frame carries the register name "NN" and the full settings string built by
			// button_Write_Click.
			ReturnType rt = _common._monitor.SendReceiveFrame('\u000C',(char)(0),'\u0003',"NN",str); 

			_common.LockFactoryAccess('\u000C');
			// Factory access has already been locked at this point, so failure only needs to be
			// reported.
			if (rt == null  || (rt.Data == null))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Builds a 10-character payload in which each letter of "RESET" is preceded by a zero
		/// character.
		/// </summary>
		private bool ResetNetworkMicro()
		{
		
			string str = "";
			str += (char)(0);
			str += "R";
			str += (char)(0);
			str += "E";
			str += (char)(0);
			str += "S";
			str += (char)(0);
			str += "E";
			str += (char)(0);
			str += "T";

			if (!_common.UnlockFactoryAccess('\u000C'))
			{
				return false;
			}
			// The reply is not inspected, so the method returns true whenever the unlock
			// succeeded.
			_common._monitor.SendReceiveFrame('\u000C',(char)(0),'\u0003',"RS",str);
			_common.LockFactoryAccess('\u000C');
			return true;
		}
		
		/// <summary>
		/// Index -1 and index 0 behave the same way. Whenever the authentication combo is hidden,
		/// it is reset to 0, so the byte written at position 36 is 0 outside WEP mode.
		/// </summary>
		private void comboBox_Security_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch (comboBox_Security.SelectedIndex)
			{
				default:
					textBox_Passphrase.Hide();
					label_Passphrase.Hide();
                    comboBoxWEPA.Hide();
                    labelWEPA.Hide();
                    comboBoxWEPA.SelectedIndex = 0;
					break;
				case 0:
					textBox_Passphrase.Hide();
					label_Passphrase.Hide();
                    comboBoxWEPA.Hide();
                    labelWEPA.Hide();
                    comboBoxWEPA.SelectedIndex = 0;
					break;
				case 1:
					// The passphrase caption is swapped for each mode, so one text box holds
					// either a WEP key or a WPA passphrase.
					label_Passphrase.Text = _common._config.getDisplayText("WEP Key");
					label_Passphrase.Show();
					textBox_Passphrase.Show();
                    labelWEPA.Show();
                    comboBoxWEPA.Show();
					break;
				case 2:
					label_Passphrase.Text = _common._config.getDisplayText("WPA Passphrase");
					label_Passphrase.Show();
					textBox_Passphrase.Show();
                    comboBoxWEPA.Hide();
                    labelWEPA.Hide();
                    comboBoxWEPA.SelectedIndex = 0;
					break;
			}
		}

		/// <summary>
		/// mask marks the channels shown for the region, and defaultmask the channels ticked. They
		/// are equal in every case, so every shown channel starts ticked and every hidden one
		/// starts cleared.
		/// </summary>
		private void comboBox_Region_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
			int mask;
			int defaultmask;
			switch (comboBox_Region.SelectedIndex)
			{
				default:
					// With no selection, the checkboxes keep their current visibility and state.
					return;
				case 0:
					// Regions 0 and 1 set bits 0-10, giving 0x7FF, which is channels 1-11.
					mask = 0;
					for (int c = 0; c < 11;c++)
					{
						mask += (1 << c);
					}
					defaultmask = mask;
					break;
				case 1:
					mask = 0;
					for (int c = 0; c < 11;c++)
					{
						mask += (1 << c);
					}
					defaultmask = mask;
					break;
				case 2:
					// Region 2 sets bits 0-12, giving 0x1FFF, which is channels 1-13; region 6
					// does the same.
					mask = 0;
					for (int c = 0; c < 13;c++)
					{
						mask += (1 << c);
					}
					defaultmask = mask;
					break;
				case 3:
					mask = 0;
					// Region 3 sets bits 9-10, giving 0x600, which is channels 10-11.
					for (int c = 9; c < 11; c++)
					{
						mask += (1 << c);
					}
					defaultmask = mask;
					break;
				case 4:
					mask = 0;
					// Region 4 sets bits 9-12, giving 0x1E00, which is channels 10-13.
					for (int c = 9; c < 13; c++)
					{
						mask += (1 << c);
					}
					defaultmask = mask;
					break;
				case 5:
					// Region 5 sets only bit 13, giving 0x2000, which is channel 14 alone.
					mask = (1 << 13);
					defaultmask = mask;
					break;
				case 6:
					mask = 0;
					for (int c = 0; c < 13;c++)
					{
						mask += (1 << c);
					}
					defaultmask = mask;
					break;
			}
			// Bit n controls the visibility of checkBox(n+1); the same mapping is used for ticks
			// in writeCheckBox and readCheckBox.
			if ((mask & 0x0001) == 1)
			{
				checkBox1.Show();
			}
			else
			{
				checkBox1.Hide();
			}
			
			if (((mask >> 1) & 0x0001) == 1)
			{
				checkBox2.Show();
			}
			else
			{
				checkBox2.Hide();
			}

			if (((mask >> 2) & 0x0001) == 1)
			{
				checkBox3.Show();
			}
			else
			{
				checkBox3.Hide();
			}
			if (((mask >> 3)& 0x0001) == 1)
			{
				checkBox4.Show();
			}
			else
			{
				checkBox4.Hide();
			}
			if (((mask >> 4)& 0x0001) == 1)
			{
				checkBox5.Show();
			}
			else
			{
				checkBox5.Hide();
			}
			if (((mask >> 5)& 0x0001) == 1)
			{
				checkBox6.Show();
			}
			else
			{
				checkBox6.Hide();
			}
			if (((mask >> 6)& 0x0001) == 1)
			{
				checkBox7.Show();
			}
			else
			{
				checkBox7.Hide();
			}
			if (((mask >> 7)& 0x0001) == 1)
			{
				checkBox8.Show();
			}
			else
			{
				checkBox8.Hide();
			}
			if (((mask >> 8)& 0x0001) == 1)
			{
				checkBox9.Show();
			}
			else
			{
				checkBox9.Hide();
			}
			if (((mask >> 9)& 0x0001) == 1)
			{
				checkBox10.Show();
			}
			else
			{
				checkBox10.Hide();
			}
			if (((mask >> 10)& 0x0001) == 1)
			{
				checkBox11.Show();
			}
			else
			{
				checkBox11.Hide();
			}
			if (((mask >> 11)& 0x0001) == 1)
			{
				checkBox12.Show();
			}
			else
			{
				checkBox12.Hide();
			}
			if (((mask >> 12)& 0x0001) == 1)
			{
				checkBox13.Show();
			}
			else
			{
				checkBox13.Hide();
			}
			if (((mask >> 13)& 0x0001) == 1)
			{
				checkBox14.Show();
			}
			else
			{
				checkBox14.Hide();
			}
			// Runs after the visibility pass, so the ticks always follow the newly selected
			// region.
			writeCheckBox(defaultmask);
		
		}

		/// <summary>
		/// Bit c sets checkBox(c+1). Bits above 13 are ignored. A device mask can tick boxes that
		/// the region left hidden.
		/// </summary>
		private void writeCheckBox(int def_tick)
		{
			int c = 0;
			checkBox1.Checked = (((def_tick>>c++) & 0x0001) == 1);
			checkBox2.Checked = (((def_tick>>c++) & 0x0001) == 1);
			checkBox3.Checked = (((def_tick>>c++) & 0x0001) == 1);
			checkBox4.Checked = (((def_tick>>c++) & 0x0001) == 1);
			checkBox5.Checked = (((def_tick>>c++) & 0x0001) == 1);
			checkBox6.Checked = (((def_tick>>c++) & 0x0001) == 1);
			checkBox7.Checked = (((def_tick>>c++) & 0x0001) == 1);
			checkBox8.Checked = (((def_tick>>c++) & 0x0001) == 1);
			checkBox9.Checked = (((def_tick>>c++) & 0x0001) == 1);
			checkBox10.Checked = (((def_tick>>c++) & 0x0001) == 1);
			checkBox11.Checked = (((def_tick>>c++) & 0x0001) == 1);
			checkBox12.Checked = (((def_tick>>c++) & 0x0001) == 1);
			checkBox13.Checked = (((def_tick>>c++) & 0x0001) == 1);
			checkBox14.Checked = (((def_tick>>c++) & 0x0001) == 1);
	
		}
		/// <summary>
		/// The inverse of writeCheckBox. Hidden boxes are still counted if they are checked, so the
		/// result can hold bits outside the region's mask.
		/// </summary>
		private int readCheckBox()
		{
			int c = 0;
			int x = 0;
			x += booltoint(checkBox1.Checked) << c++;
			x += booltoint(checkBox2.Checked) << (c++);
			x += booltoint(checkBox3.Checked) << (c++);
			x += booltoint(checkBox4.Checked) << (c++);
			x += booltoint(checkBox5.Checked) << (c++);
			x += booltoint(checkBox6.Checked) << (c++);
			x += booltoint(checkBox7.Checked) << (c++);
			x += booltoint(checkBox8.Checked) << (c++);
			x += booltoint(checkBox9.Checked) << (c++);
			x += booltoint(checkBox10.Checked) << (c++);
			x += booltoint(checkBox11.Checked) << (c++);
			x += booltoint(checkBox12.Checked) << (c++);
			x += booltoint(checkBox13.Checked) << (c++);
			x += booltoint(checkBox14.Checked) << (c++);
			return x;
		}
		private int booltoint(bool abool)
		{
			if (abool)
				return 1;
			else
				return 0;
		}

		private string WEPerror()
		{
			return _common._config.getDisplayText("WEP Key must be in the format of 26/10 Hexadecimal Characters or 13/5 ASICII Characters");
		}


		/// <summary>
		/// Packs each pair of hex digits into one character, high digit first; for example, "1aF0"
		/// gives the chars 0x1A and 0xF0. An odd length or any non-hex digit returns null.
		/// </summary>
		private string ASICIIStringToHexString(string astr)
		{	
			int c;
			string hexkey = "";
			if (astr.Length % 2 == 1) return null;

			for (c = 0; c < astr.Length;)
			{
				// Each digit is checked before it is consumed, so the check and the use read the
				// same index.
				if (ASCIItoHEX(astr[c]) == 100) return null;
				int byte1 = ASCIItoHEX(astr[c++]);
				if (ASCIItoHEX(astr[c]) == 100) return null;
				byte1 = (byte1 << 4) + ASCIItoHEX(astr[c++]);
				hexkey += (char)(byte1);
			}
			return hexkey;

		}
		/// <summary>
		/// Returns 0-15 for either case of hex digit, and 100 as the marker for anything else.
		/// </summary>
		private int ASCIItoHEX(char ch)
		{
			ch = char.ToUpper(ch);
			if (ch >= '0' && ch <= '9')
			{
				return ch-48;
			}
			if (ch >= 'A' && ch <= 'F')
			{
				return ch - 65 + 10;
			}
			return 100;
		}

		private void comboBoxWEPA_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}
		/// <summary>
		/// The inverse of ASICIIStringToHexString: each character becomes two uppercase hex digits,
		/// so the output is always twice the input length.
		/// </summary>
		private string HexStringToASICIIString(string hstr)
		{
			string ascii  = "";
			for (int c =  0; c < hstr.Length; c++)
			{
				ascii += HEXtoASCII(hstr[c]);

			}
			return ascii;

		}
		
		/// <summary>
		/// Only bits 0-7 of hvalue are used; 0x3C gives "3C".
		/// </summary>
		private string HEXtoASCII(int hvalue)
		{
			string returnstr = "";
			int ldigit = (hvalue >> 4) & 0x0f;
			if (ldigit <= 9)
			{
				ldigit += '0';
			}
			else
			{
				ldigit += ('A' - 10);
			}
			returnstr += (char)(ldigit);
			ldigit = hvalue & 0x0f;
			if (ldigit <= 9)
			{
				ldigit += '0';
			}
			else
			{
				ldigit += ('A' - 10);
			}
			returnstr += (char)(ldigit);

			return returnstr;
		}

		/// <summary>
		/// Implements the IEEE 802.11i passphrase-to-PSK mapping, which is PBKDF2 with HMAC-SHA1,
		/// the passphrase as key, the SSID as salt, 4096 iterations and 32 output bytes. Characters
		/// are cut to their low byte and returned one byte per char.
		/// </summary>
		private string WPA_Key_Gen(string Phrase, string SSID)
		{
			byte[] SSID_arr = new byte[SSID.Length + 4];
			byte[] Phrase_arr = new byte[Phrase.Length];
			byte[] ui = new byte[20];
			byte[] U1 = new byte[20];
			byte[] F = new byte[20];
			int i;

			string key = "";
			
			for (i = 0; i < SSID.Length; i ++)
			{
				SSID_arr[i] = (byte)(SSID[i] & 0xff);
			}
			for (i = 0; i < Phrase.Length; i ++)
			{
				Phrase_arr[i] = (byte)(Phrase[i] & 0xff);
			}
		
			HMACSHA1 code = new HMACSHA1(Phrase_arr);
			int blockIndex = 1;
			while (key.Length < 32)
			{
				// Appends the 1-based block number to the salt as four big-endian bytes.
				SSID_arr[SSID.Length + 0] = (byte)((blockIndex >> 24) & 0xff);
				SSID_arr[SSID.Length + 1] = (byte)((blockIndex >> 16) & 0xff);
				SSID_arr[SSID.Length + 2] = (byte)((blockIndex >> 8) & 0xff);
				SSID_arr[SSID.Length + 3] = (byte)(blockIndex & 0xff);

				ui = code.ComputeHash(SSID_arr);
				for (i = 0; i < ui.Length; i++)
				{
					F[i] = ui[i];
				}

				// Together with the first hash above, this gives 4096 HMAC rounds per block, each
				// XORed into F.
				for (int C = 1; C < 4096; C ++)
				{
					U1= code.ComputeHash(ui);
					for (i = 0; i < U1.Length; i++)
					{
						ui[i] = U1[i];
					}
					for (i = 0; i < U1.Length; i++)
					{
						F[i] ^= ui[i];
					}
				}
				// Block 1 supplies all 20 bytes and block 2 only its first 12, which stops the
				// loop at 32.
				for (i = 0; i < F.Length; i++)
				{
					if (key.Length >= 32)
					{
						break;
					}
					key += (char)((F[i] & 0xff));
						
				}		
				blockIndex ++;

			}		
			// Clears the HMAC state holding the passphrase before returning.
			code.Clear();
			return key;
		}

		private void label_SSID_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; child controls are released by the
			// base class.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Text_SSID = new System.Windows.Forms.TextBox();
			this.label_SSID = new System.Windows.Forms.Label();
			this.textBox_Passphrase = new System.Windows.Forms.TextBox();
			this.label_Passphrase = new System.Windows.Forms.Label();
			this.comboBox_Security = new System.Windows.Forms.ComboBox();
			this.label_security = new System.Windows.Forms.Label();
			this.label_Channel = new System.Windows.Forms.Label();
			this.label_Region = new System.Windows.Forms.Label();
			this.comboBox_Region = new System.Windows.Forms.ComboBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.checkBox3 = new System.Windows.Forms.CheckBox();
			this.checkBox4 = new System.Windows.Forms.CheckBox();
			this.checkBox5 = new System.Windows.Forms.CheckBox();
			this.checkBox8 = new System.Windows.Forms.CheckBox();
			this.checkBox9 = new System.Windows.Forms.CheckBox();
			this.checkBox10 = new System.Windows.Forms.CheckBox();
			this.checkBox11 = new System.Windows.Forms.CheckBox();
			this.checkBox12 = new System.Windows.Forms.CheckBox();
			this.checkBox6 = new System.Windows.Forms.CheckBox();
			this.checkBox13 = new System.Windows.Forms.CheckBox();
			this.checkBox14 = new System.Windows.Forms.CheckBox();
			this.checkBox7 = new System.Windows.Forms.CheckBox();
			this.labelWEPA = new System.Windows.Forms.Label();
			this.comboBoxWEPA = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// button_Write
			// 
			this.button_Write = new System.Windows.Forms.Button();
			this.button_Write.BackColor = System.Drawing.SystemColors.Control;
			this.button_Write.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button_Write.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.button_Write.ForeColor = System.Drawing.SystemColors.WindowText;
			this.button_Write.Location = new System.Drawing.Point(92, 236);
			this.button_Write.Name = "button_Write";
			this.button_Write.Size = new System.Drawing.Size(75, 23);
			this.button_Write.TabIndex = 2;
			this.button_Write.Text = " SET";
			this.button_Write.UseVisualStyleBackColor = false;
			this.button_Write.Click += new System.EventHandler(this.button_Write_Click);
			// 
			// button_Read
			// 
			this.button_Read = new System.Windows.Forms.Button();
			this.button_Read.BackColor = System.Drawing.SystemColors.Control;
			this.button_Read.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button_Read.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.button_Read.ForeColor = System.Drawing.SystemColors.WindowText;
			this.button_Read.Location = new System.Drawing.Point(8, 236);
			this.button_Read.Name = "button_Read";
			this.button_Read.Size = new System.Drawing.Size(75, 23);
			this.button_Read.TabIndex = 1;
			this.button_Read.Text = "Read";
			this.button_Read.UseVisualStyleBackColor = false;
			this.button_Read.Click += new System.EventHandler(this.button_Read_Click);
			// 
			// Text_SSID
			// 
			this.Text_SSID.Location = new System.Drawing.Point(120, 6);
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
			this.label_SSID.Click += new System.EventHandler(this.label_SSID_Click);
			// 
			// textBox_Passphrase
			// 
			this.textBox_Passphrase.Location = new System.Drawing.Point(120, 63);
			this.textBox_Passphrase.Name = "textBox_Passphrase";
			this.textBox_Passphrase.Size = new System.Drawing.Size(175, 20);
			this.textBox_Passphrase.TabIndex = 4;
			this.textBox_Passphrase.Visible = false;
			// 
			// label_Passphrase
			// 
			this.label_Passphrase.AutoSize = true;
			this.label_Passphrase.Location = new System.Drawing.Point(8, 66);
			this.label_Passphrase.Name = "label_Passphrase";
			this.label_Passphrase.Size = new System.Drawing.Size(62, 13);
			this.label_Passphrase.TabIndex = 5;
			this.label_Passphrase.Text = "Passphrase";
			this.label_Passphrase.Visible = false;
			// 
			// comboBox_Security
			// 
			this.comboBox_Security.FormattingEnabled = true;
			this.comboBox_Security.Location = new System.Drawing.Point(120, 34);
			this.comboBox_Security.Name = "comboBox_Security";
			this.comboBox_Security.Size = new System.Drawing.Size(177, 21);
			this.comboBox_Security.TabIndex = 6;
			this.comboBox_Security.SelectedIndexChanged += new System.EventHandler(this.comboBox_Security_SelectedIndexChanged);
			// 
			// label_security
			// 
			this.label_security.AutoSize = true;
			this.label_security.Location = new System.Drawing.Point(8, 37);
			this.label_security.Name = "label_security";
			this.label_security.Size = new System.Drawing.Size(78, 13);
			this.label_security.TabIndex = 7;
			this.label_security.Text = "Security Mode ";
			// 
			// label_Channel
			// 
			this.label_Channel.AutoSize = true;
			this.label_Channel.Location = new System.Drawing.Point(8, 152);
			this.label_Channel.Name = "label_Channel";
			this.label_Channel.Size = new System.Drawing.Size(79, 13);
			this.label_Channel.TabIndex = 8;
			this.label_Channel.Text = "Scan Channels";
			// 
			// label_Region
			// 
			this.label_Region.AutoSize = true;
			this.label_Region.Location = new System.Drawing.Point(8, 121);
			this.label_Region.Name = "label_Region";
			this.label_Region.Size = new System.Drawing.Size(41, 13);
			this.label_Region.TabIndex = 9;
			this.label_Region.Text = "Region";
			// 
			// comboBox_Region
			// 
			this.comboBox_Region.FormattingEnabled = true;
			this.comboBox_Region.Location = new System.Drawing.Point(120, 118);
			this.comboBox_Region.Name = "comboBox_Region";
			this.comboBox_Region.Size = new System.Drawing.Size(178, 21);
			this.comboBox_Region.TabIndex = 10;
			this.comboBox_Region.SelectedIndexChanged += new System.EventHandler(this.comboBox_Region_SelectedIndexChanged);
			// 
			// checkBox1
			// 
			this.checkBox1.AutoSize = true;
            this.checkBox1.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.checkBox1.Location = new System.Drawing.Point(25, 175);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.checkBox1.Size = new System.Drawing.Size(32, 17);
			this.checkBox1.TabIndex = 11;
			this.checkBox1.Text = "1";
			this.checkBox1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.checkBox1.UseVisualStyleBackColor = true;
			this.checkBox1.Visible = false;
			// 
			// checkBox2
			// 
			this.checkBox2.AutoSize = true;
			this.checkBox2.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.checkBox2.Location = new System.Drawing.Point(63, 175);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.checkBox2.Size = new System.Drawing.Size(32, 17);
            this.checkBox2.TabIndex = 12;
            this.checkBox2.Text = "2";
            this.checkBox2.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.Visible = false;
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.checkBox3.Location = new System.Drawing.Point(101, 175);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.checkBox3.Size = new System.Drawing.Size(32, 17);
            this.checkBox3.TabIndex = 13;
            this.checkBox3.Text = "3";
            this.checkBox3.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.checkBox3.UseVisualStyleBackColor = true;
            this.checkBox3.Visible = false;
            // 
            // checkBox4
            // 
			this.checkBox4.AutoSize = true;
			this.checkBox4.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.checkBox4.Location = new System.Drawing.Point(139, 175);
			this.checkBox4.Name = "checkBox4";
			this.checkBox4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.checkBox4.Size = new System.Drawing.Size(32, 17);
			this.checkBox4.TabIndex = 14;
			this.checkBox4.Text = "4";
			this.checkBox4.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.checkBox4.UseVisualStyleBackColor = true;
			this.checkBox4.Visible = false;
			// 
			// checkBox5
			// 
			this.checkBox5.AutoSize = true;
			this.checkBox5.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.checkBox5.Location = new System.Drawing.Point(177, 175);
			this.checkBox5.Name = "checkBox5";
			this.checkBox5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.checkBox5.Size = new System.Drawing.Size(32, 17);
			this.checkBox5.TabIndex = 15;
			this.checkBox5.Text = "5";
			this.checkBox5.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.checkBox5.UseVisualStyleBackColor = true;
			this.checkBox5.Visible = false;
			// 
			// checkBox8
			// 
			this.checkBox8.AutoSize = true;
			this.checkBox8.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.checkBox8.Location = new System.Drawing.Point(25, 198);
			this.checkBox8.Name = "checkBox8";
			this.checkBox8.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.checkBox8.Size = new System.Drawing.Size(32, 17);
			this.checkBox8.TabIndex = 16;
			this.checkBox8.Text = "8";
			this.checkBox8.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.checkBox8.UseVisualStyleBackColor = true;
			this.checkBox8.Visible = false;
			// 
			// checkBox9
			// 
			this.checkBox9.AutoSize = true;
			this.checkBox9.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.checkBox9.Location = new System.Drawing.Point(63, 198);
			this.checkBox9.Name = "checkBox9";
			this.checkBox9.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.checkBox9.Size = new System.Drawing.Size(32, 17);
			this.checkBox9.TabIndex = 17;
			this.checkBox9.Text = "9";
			this.checkBox9.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.checkBox9.UseVisualStyleBackColor = true;
			this.checkBox9.Visible = false;
			// 
			// checkBox10
			// 
			this.checkBox10.AutoSize = true;
			this.checkBox10.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.checkBox10.Location = new System.Drawing.Point(101, 198);
			this.checkBox10.Name = "checkBox10";
			this.checkBox10.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.checkBox10.Size = new System.Drawing.Size(38, 17);
			this.checkBox10.TabIndex = 18;
			this.checkBox10.Text = "10";
			this.checkBox10.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.checkBox10.UseVisualStyleBackColor = true;
			this.checkBox10.Visible = false;
			// 
			// checkBox11
			// 
			this.checkBox11.AutoSize = true;
			this.checkBox11.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.checkBox11.Location = new System.Drawing.Point(139, 198);
			this.checkBox11.Name = "checkBox11";
			this.checkBox11.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.checkBox11.Size = new System.Drawing.Size(38, 17);
			this.checkBox11.TabIndex = 19;
			this.checkBox11.Text = "11";
			this.checkBox11.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.checkBox11.UseVisualStyleBackColor = true;
			this.checkBox11.Visible = false;
			// 
			// checkBox12
			// 
			this.checkBox12.AutoSize = true;
			this.checkBox12.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.checkBox12.Location = new System.Drawing.Point(177, 198);
			this.checkBox12.Name = "checkBox12";
			this.checkBox12.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.checkBox12.Size = new System.Drawing.Size(38, 17);
			this.checkBox12.TabIndex = 20;
			this.checkBox12.Text = "12";
			this.checkBox12.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.checkBox12.UseVisualStyleBackColor = true;
			this.checkBox12.Visible = false;
			// 
			// checkBox6
			// 
			this.checkBox6.AutoSize = true;
			this.checkBox6.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.checkBox6.Location = new System.Drawing.Point(215, 175);
			this.checkBox6.Name = "checkBox6";
			this.checkBox6.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.checkBox6.Size = new System.Drawing.Size(32, 17);
			this.checkBox6.TabIndex = 21;
			this.checkBox6.Text = "6";
			this.checkBox6.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.checkBox6.UseVisualStyleBackColor = true;
			this.checkBox6.Visible = false;
			// 
			// checkBox13
			// 
			this.checkBox13.AutoSize = true;
			this.checkBox13.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.checkBox13.Location = new System.Drawing.Point(215, 198);
			this.checkBox13.Name = "checkBox13";
			this.checkBox13.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.checkBox13.Size = new System.Drawing.Size(38, 17);
			this.checkBox13.TabIndex = 22;
			this.checkBox13.Text = "13";
			this.checkBox13.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.checkBox13.UseVisualStyleBackColor = true;
			this.checkBox13.Visible = false;
			// 
			// checkBox14
			// 
			this.checkBox14.AutoSize = true;
			this.checkBox14.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.checkBox14.Location = new System.Drawing.Point(259, 198);
			this.checkBox14.Name = "checkBox14";
			this.checkBox14.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.checkBox14.Size = new System.Drawing.Size(38, 17);
			this.checkBox14.TabIndex = 23;
			this.checkBox14.Text = "14";
			this.checkBox14.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.checkBox14.UseVisualStyleBackColor = true;
			this.checkBox14.Visible = false;
			// 
			// checkBox7
			// 
			this.checkBox7.AutoSize = true;
			this.checkBox7.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.checkBox7.Location = new System.Drawing.Point(259, 175);
			this.checkBox7.Name = "checkBox7";
			this.checkBox7.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.checkBox7.Size = new System.Drawing.Size(32, 17);
			this.checkBox7.TabIndex = 24;
			this.checkBox7.Text = "7";
			this.checkBox7.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.checkBox7.UseVisualStyleBackColor = true;
			this.checkBox7.Visible = false;
			// 
			// labelWEPA
			// 
			this.labelWEPA.AutoSize = true;
			this.labelWEPA.Location = new System.Drawing.Point(8, 92);
			this.labelWEPA.Name = "labelWEPA";
			this.labelWEPA.Size = new System.Drawing.Size(75, 13);
			this.labelWEPA.TabIndex = 26;
			this.labelWEPA.Text = "Authentication";
			this.labelWEPA.Visible = false;
			// 
			// comboBoxWEPA
			// 
			this.comboBoxWEPA.FormattingEnabled = true;
			this.comboBoxWEPA.Location = new System.Drawing.Point(120, 89);
			this.comboBoxWEPA.Name = "comboBoxWEPA";
			this.comboBoxWEPA.Size = new System.Drawing.Size(178, 21);
			this.comboBoxWEPA.TabIndex = 28;
			this.comboBoxWEPA.Visible = false;
			this.comboBoxWEPA.SelectedIndexChanged += new System.EventHandler(this.comboBoxWEPA_SelectedIndexChanged);
			// 
			// WiFi
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.comboBoxWEPA);
			this.Controls.Add(this.labelWEPA);
			this.Controls.Add(this.checkBox7);
			this.Controls.Add(this.checkBox14);
			this.Controls.Add(this.checkBox13);
			this.Controls.Add(this.checkBox6);
			this.Controls.Add(this.checkBox12);
			this.Controls.Add(this.checkBox11);
			this.Controls.Add(this.checkBox10);
			this.Controls.Add(this.checkBox9);
			this.Controls.Add(this.checkBox8);
			this.Controls.Add(this.checkBox5);
			this.Controls.Add(this.checkBox4);
			this.Controls.Add(this.checkBox3);
			this.Controls.Add(this.checkBox2);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.comboBox_Region);
			this.Controls.Add(this.label_Region);
			this.Controls.Add(this.label_Channel);
			this.Controls.Add(this.label_security);
			this.Controls.Add(this.comboBox_Security);
			this.Controls.Add(this.label_Passphrase);
			this.Controls.Add(this.textBox_Passphrase);
			this.Controls.Add(this.label_SSID);
			this.Controls.Add(this.button_Write);
			this.Controls.Add(this.button_Read);
			this.Controls.Add(this.Text_SSID);
			this.Name = "WiFi";
			this.Size = new System.Drawing.Size(298, 268);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

	}
}

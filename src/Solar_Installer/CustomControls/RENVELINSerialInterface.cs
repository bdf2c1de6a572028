/*
 * Lets the user pick the link to the inverter and keeps that choice, with the modem options, in
 * Settings.Default. The port list comes from SerialPort.GetPortNames, tidied, and is rebuilt on
 * each shared USB device change event; the Scan button instead asks WMI for a matching serial
 * device. Choosing a port that differs from the open one closes it and replaces _common._monitor,
 * so all code that uses _common._monitor moves to the new link. The event handler is attached in
 * SetUp and removed in Dispose, and _common and _control must be set before SetUp runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO.Ports;
using TortaRia;
using System.Management;

using Solar_Installer;
using Solar_Installer.Properties;

namespace Solar_Installer.CustomControls
{
    public class RENVELINSerialInterface : UserControl
    {
        private Common _common;
        ControlList _control;
        string[] portList;

        private IContainer components = null;
        private Button buttonSMSetupScan;
        private CheckBox checkBoxUseModem;
        private ComboBox comboBoxPort1;
        private Button buttonConnect;
        private TextBox textBoxSPI3;
        private Label labelSPI3;
        private TextBox textBoxSPI2;
        private Label labelSPI2;
        private Label labelSPI1;

        public RENVELINSerialInterface()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Same order in every constructor: store the shared objects, build the child controls, run
        /// SetUp, join the parent, then record the resulting position in _control.
        /// </summary>
        public RENVELINSerialInterface(Common common, GroupBox gb, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            gb.Controls.Add(this);
            _control.X = this.Left;
            _control.Y = this.Top;
        }

        public RENVELINSerialInterface(Common common, TabPage tp, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            tp.Controls.Add(this);
            _control.X = this.Left;
            _control.Y = this.Top;
        }

        public RENVELINSerialInterface(Common common, Form frm, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            frm.Controls.Add(this);
            _control.X = this.Left;
            _control.Y = this.Top;
        }

        public RENVELINSerialInterface(Common common, Panel pnl, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            pnl.Controls.Add(this);
            _control.X = this.Left;
            _control.Y = this.Top;
        }

		public RENVELINSerialInterface(Common common, ControlList cont)
		{
			_common = common;
			_control = cont;
			InitializeComponent();
			SetUp();
            _control.X = this.Left;
            _control.Y = this.Top;
		}

        /// <summary>
        /// Same rule as the clock control: below a horizontal scale of 1, a control at x 340 or
        /// more moves to (0, NextPosition).
        /// </summary>
        public void SizeAndMove(SizeF ScaleFactor, Size ParentSize, int NextPosition)
        {
            if (ScaleFactor.Width < 1.0f)
            {
                if (this.Location.X >= 340)
                {
                    this.Location = new Point(0, NextPosition);
                }
            }
            else
            {
                this.Location = new Point(_control.X, _control.Y);
            }
        }

        public void SetUp()
        {
			labelSPI1.Text = _common._config.getDisplayText("COM Port");
			buttonSMSetupScan.Text = _common._config.getDisplayText("Scan");

            this.Left = _control.X;
            this.Top = _control.Y;

			RefreshAll();
			// The port list is rebuilt on every USB device change; the handler is attached here
			// and removed in Dispose.
			Common.USBDeviceChangeEvent += new Common.USBDeviceChangeHandler(GetSerialPortNames);
        }

		/// <summary>
		/// Any exception while refilling ports or restoring settings shows one failure message
		/// instead of propagating.
		/// </summary>
		public void RefreshAll()
		{
            try
            {
                GetSerialPortNames();
                checkBoxUseModem.Checked = Settings.Default.UseModemState;
                // Setting Checked to its current value raises no CheckedChanged, so the handler is
                // called directly to match the modem fields' enabled state to the stored setting.
                checkBoxUseModem_CheckedChanged(this, null);
                // These assignments raise TextChanged, which writes the same values back to the
                // settings and saves them.
                textBoxSPI2.Text = Settings.Default.ModemPhoneNumber;
                textBoxSPI3.Text = Settings.Default.ModemInitString;
            }
            catch
            {
                _common.ShowMessage("Page Refresh - Failed");
            }
        }

	    /// <summary>
	    /// Enables the phone, init string and Connect fields only while the modem is used, and
	    /// saves the choice at once.
	    /// </summary>
	    private void checkBoxUseModem_CheckedChanged(object sender, EventArgs e)
	    {
	        textBoxSPI2.Enabled = checkBoxUseModem.Checked;
            textBoxSPI3.Enabled = checkBoxUseModem.Checked;
	        buttonConnect.Enabled = checkBoxUseModem.Checked;
            labelSPI2.Enabled = checkBoxUseModem.Checked;
            labelSPI3.Enabled = checkBoxUseModem.Checked;
	        Settings.Default.UseModemState = checkBoxUseModem.Checked;
	        Settings.Default.Save();
	    }

	    private void textBoxSPI2_TextChanged(object sender, EventArgs e)
	    {
	        // Saves on every text change, so each keystroke is persisted.
	        Settings.Default.ModemPhoneNumber = textBoxSPI2.Text;
	        Settings.Default.Save();
	    }

	    private void textBoxSPI3_TextChanged(object sender, EventArgs e)
	    {
	        Settings.Default.ModemInitString = textBoxSPI3.Text;
	        Settings.Default.Save();
	    }

		private void buttonSMSetupScan_Click(object sender, EventArgs e)
		{
			// Disable the port
			try
			{
				// A failure to close the current port is ignored so the scan still runs.
				_common._monitor.port.Close();
			}
			catch
			{
			}

			CheckingPort frmCheckingPort = new CheckingPort(_common);
			frmCheckingPort.Show();
			frmCheckingPort.Focus();

			string portCOM = "";

			_common._mainapp.Enabled = false;
			// DoEvents lets the checking form paint before the WMI query blocks the UI thread.
			Application.DoEvents();

			ManagementObjectSearcher searcher;

			// Matches serial ports by a fixed PnP device ID or a fixed description; each doubled
			// backslash in the C# literal reaches WQL as an escaped backslash.
			searcher = new ManagementObjectSearcher("SELECT * FROM Win32_SerialPort WHERE PNPDeviceID = 'USB\\\\VID_04D8&PID_FDD9\\\\COMMON' OR Description = 'Elnerex USB Port' ");

			try
			{
				using (searcher)
				using (ManagementObjectCollection ports = searcher.Get())
				foreach (ManagementObject obj in ports)
				{
					// Only the first match is used, as its DeviceID such as "COM5"; any query
					// exception leaves portCOM empty, which counts as not found.
					portCOM = obj.GetPropertyValue("DeviceID").ToString();
					break;
				}
			}
			catch
			{
				portCOM = "";
			}

			_common._mainapp.Focus();
			_common._mainapp.Enabled = true;
			frmCheckingPort.Close();
			Update();
			if (portCOM != "")
			{
				_common.ShowMessage(_common._config.getDisplayText("Inverter Found on") + " " + portCOM);
                this.comboBoxPort1.Text = portCOM;
                // The selection handler rebuilds _common._monitor on the found port when it
                // differs from the open one.
                this.comboBoxPort1_SelectedIndexChanged(sender, e);
                _common._mainapp.Update();
				// Set after the handler, so the flag lands on the new monitor rather than being
				// copied from the old one.
				_common._monitor.FrontPanelFound = true;
			}
			else
			{
				// Turning auto-scan off stops controls such as the clock from reading the device
				// during setup.
				_common.mAutoScan = false;
				_common._monitor.FrontPanelFound = false;
				_common.ShowMessage(_common._config.getDisplayText("Unable to find the Inverter on any Port"));
				Update();
				MessageBox.Show(_common._config.getDisplayText("Unable to find the Inverter on any Port"));
				Enabled = true;
			}
		}

        /// <summary>
        /// Saves the chosen name and, only when it differs from the open monitor port, replaces the
        /// monitor; settings are saved in both cases.
        /// </summary>
        private void comboBoxPort1_SelectedIndexChanged(object sender, EventArgs e)
        {
            Settings.Default.MonitorPort = comboBoxPort1.Text;

            if (Settings.Default.MonitorPort != _common._monitor.port.PortName)
            {
                if (Settings.Default.MonitorPort.StartsWith("udp:"))
                {
                    Settings.Default.NetPort = Settings.Default.MonitorPort;
                    // A "udp:" entry replaces an earlier one at the end of the list and follows a
                    // real port; an empty list is left empty.
                    if (comboBoxPort1.Items.Count > 0 && (string)comboBoxPort1.Items[comboBoxPort1.Items.Count - 1] != Settings.Default.MonitorPort)
                    {
                        // For example, items COM1, udp:a with udp:b chosen end as COM1, udp:b, and
                        // items COM1 alone end as COM1, udp:b.
                        if (!((string)comboBoxPort1.Items[comboBoxPort1.Items.Count - 1]).StartsWith("udp:"))
                            comboBoxPort1.Items.Add(Settings.Default.MonitorPort);
                        else
                            comboBoxPort1.Items[comboBoxPort1.Items.Count - 1] = Settings.Default.MonitorPort;
                    }
                }
                bool found = _common._monitor.FrontPanelFound;
                _common._monitor.port.Close();
                // The old port is closed before a new monitor is built at 19200 baud, 8 data bits,
                // no parity, one stop bit; it keeps whether the inverter was found.
                _common._monitor = new Norsarix.DeviceAccess.Tester3x(new Norsarix.DeviceAccess.CommPort(Settings.Default.MonitorPort, 19200, Parity.None, 8, StopBits.One), _common._mainapp);
                _common._monitor.FrontPanelFound = found;
            }

            Settings.Default.Save();
        }

        private void buttonConnect_Click(object sender, EventArgs e)
        {
            _common.ShowStatusMessage("ModemInit", 0);
        }

        /// <summary>
        /// Reloads the combo box from the system's port names; also runs on each USB device change
        /// event.
        /// </summary>
        private void GetSerialPortNames()
        {
            comboBoxPort1.Items.Clear();

            portList = SerialPort.GetPortNames();

            // Check the ports for illegal extra characters
            for (int idx = 0; idx < portList.Length; idx++)
            {
                if (portList[idx].StartsWith("COM"))
                {
                    try
                    {
                        // A name whose part after "COM" is no number is retried without its last
                        // character, so "COM12x" fails as "12x", parses as "12" and becomes
                        // "COM12"; a name failing both checks is kept unchanged.
                        int.Parse(portList[idx].Substring(3));
                    }
                    catch
                    {
                        // See if we are trying to catch a trailing extra character
                        try
                        {
                            int.Parse(portList[idx].Substring(3, portList[idx].Length - 4));
                            portList[idx] = portList[idx].Substring(0, portList[idx].Length - 1);
                        }
                        catch
                        {
                        }
                    }
                }
            }

            comboBoxPort1.Items.AddRange(portList);

            // Reset this after the clear
            comboBoxPort1.Text = Settings.Default.MonitorPort;
        }

        /// <summary>
        /// Typed text raises no selection change, so leaving the box applies a name that differs
        /// from the open port.
        /// </summary>
        private void comboBoxPort1_Leave(object sender, EventArgs e)
        {
	        if (comboBoxPort1.Text != _common._monitor.port.PortName)
	        {
	            comboBoxPort1_SelectedIndexChanged(sender, e);
	        }
        }

        protected override void Dispose(bool disposing)
        {
            // Removing with a new delegate instance works because delegates compare equal by
            // target and method; without this the static event would keep calling a disposed
            // control.
            Common.USBDeviceChangeEvent -= new Common.USBDeviceChangeHandler(GetSerialPortNames);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The initial height of 29 covers only the port row; the modem fields start at y 35, below
        /// it.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonSMSetupScan = new System.Windows.Forms.Button();
            this.checkBoxUseModem = new System.Windows.Forms.CheckBox();
            this.comboBoxPort1 = new System.Windows.Forms.ComboBox();
            this.buttonConnect = new System.Windows.Forms.Button();
            this.textBoxSPI3 = new System.Windows.Forms.TextBox();
            this.labelSPI3 = new System.Windows.Forms.Label();
            this.textBoxSPI2 = new System.Windows.Forms.TextBox();
            this.labelSPI2 = new System.Windows.Forms.Label();
            this.labelSPI1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonSMSetupScan
            // 
            this.buttonSMSetupScan.BackColor = System.Drawing.SystemColors.Control;
            this.buttonSMSetupScan.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonSMSetupScan.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSMSetupScan.ForeColor = System.Drawing.SystemColors.WindowText;
            this.buttonSMSetupScan.Location = new System.Drawing.Point(288, 3);
            this.buttonSMSetupScan.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.buttonSMSetupScan.Name = "buttonSMSetupScan";
            this.buttonSMSetupScan.Size = new System.Drawing.Size(72, 23);
            this.buttonSMSetupScan.TabIndex = 23;
            this.buttonSMSetupScan.Text = "Scan";
            this.buttonSMSetupScan.UseVisualStyleBackColor = false;
            this.buttonSMSetupScan.Click += new System.EventHandler(this.buttonSMSetupScan_Click);
            // 
            // checkBoxUseModem
            // 
            this.checkBoxUseModem.AutoSize = true;
            this.checkBoxUseModem.Enabled = false;
            this.checkBoxUseModem.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxUseModem.Location = new System.Drawing.Point(188, 35);
            this.checkBoxUseModem.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.checkBoxUseModem.Name = "checkBoxUseModem";
            this.checkBoxUseModem.Size = new System.Drawing.Size(94, 19);
            this.checkBoxUseModem.TabIndex = 22;
            this.checkBoxUseModem.Text = "Use Modem";
            this.checkBoxUseModem.UseVisualStyleBackColor = true;
            this.checkBoxUseModem.CheckedChanged += new System.EventHandler(this.checkBoxUseModem_CheckedChanged);
            // 
            // comboBoxPort1
            // 
            this.comboBoxPort1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxPort1.FormattingEnabled = true;
            this.comboBoxPort1.Location = new System.Drawing.Point(113, 2);
            this.comboBoxPort1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.comboBoxPort1.Name = "comboBoxPort1";
            this.comboBoxPort1.Size = new System.Drawing.Size(169, 23);
            this.comboBoxPort1.TabIndex = 21;
            this.comboBoxPort1.SelectedIndexChanged += new System.EventHandler(this.comboBoxPort1_SelectedIndexChanged);
            this.comboBoxPort1.Leave += new System.EventHandler(this.comboBoxPort1_Leave);
            // 
            // buttonConnect
            // 
            this.buttonConnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonConnect.Location = new System.Drawing.Point(288, 83);
            this.buttonConnect.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new System.Drawing.Size(72, 23);
            this.buttonConnect.TabIndex = 20;
            this.buttonConnect.Text = "Connect";
            this.buttonConnect.UseVisualStyleBackColor = true;
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            // 
            // textBoxSPI3
            // 
            this.textBoxSPI3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxSPI3.Location = new System.Drawing.Point(188, 83);
            this.textBoxSPI3.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.textBoxSPI3.Name = "textBoxSPI3";
            this.textBoxSPI3.Size = new System.Drawing.Size(94, 21);
            this.textBoxSPI3.TabIndex = 11;
            this.textBoxSPI3.Text = "&F&K0&D0";
            this.textBoxSPI3.TextChanged += new System.EventHandler(this.textBoxSPI3_TextChanged);
            // 
            // labelSPI3
            // 
            this.labelSPI3.AutoSize = true;
            this.labelSPI3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSPI3.Location = new System.Drawing.Point(3, 87);
            this.labelSPI3.Name = "labelSPI3";
            this.labelSPI3.Size = new System.Drawing.Size(133, 15);
            this.labelSPI3.TabIndex = 8;
            this.labelSPI3.Text = "Modem Initialize String";
            // 
            // textBoxSPI2
            // 
            this.textBoxSPI2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxSPI2.Location = new System.Drawing.Point(188, 55);
            this.textBoxSPI2.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.textBoxSPI2.Name = "textBoxSPI2";
            this.textBoxSPI2.Size = new System.Drawing.Size(94, 21);
            this.textBoxSPI2.TabIndex = 7;
            this.textBoxSPI2.TextChanged += new System.EventHandler(this.textBoxSPI2_TextChanged);
            // 
            // labelSPI2
            // 
            this.labelSPI2.AutoSize = true;
            this.labelSPI2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSPI2.Location = new System.Drawing.Point(3, 61);
            this.labelSPI2.Name = "labelSPI2";
            this.labelSPI2.Size = new System.Drawing.Size(91, 15);
            this.labelSPI2.TabIndex = 4;
            this.labelSPI2.Text = "Phone Number";
            // 
            // labelSPI1
            // 
            this.labelSPI1.AutoSize = true;
            this.labelSPI1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSPI1.Location = new System.Drawing.Point(3, 7);
            this.labelSPI1.Name = "labelSPI1";
            this.labelSPI1.Size = new System.Drawing.Size(60, 15);
            this.labelSPI1.TabIndex = 0;
            this.labelSPI1.Text = "COM Port";
            // 
            // RENVELINSerialInterface
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonSMSetupScan);
            this.Controls.Add(this.checkBoxUseModem);
            this.Controls.Add(this.labelSPI1);
            this.Controls.Add(this.comboBoxPort1);
            this.Controls.Add(this.labelSPI2);
            this.Controls.Add(this.buttonConnect);
            this.Controls.Add(this.textBoxSPI2);
            this.Controls.Add(this.textBoxSPI3);
            this.Controls.Add(this.labelSPI3);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "RENVELINSerialInterface";
            this.Size = new System.Drawing.Size(365, 29);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

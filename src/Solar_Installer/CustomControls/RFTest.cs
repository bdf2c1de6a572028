/*
 * Builds a panel that runs an RF transmit test on a WiFi module by sending a chain of text
 * commands. Constructors fill the combo boxes through SetUp, keep the shared Common and the
 * position entry, and add the control to the given parent. Go and Stop send each command through
 * writeToSerialPort, which relays it through the monitor held by Common and retries only on
 * timeout. The chain stops at the first failed reply and returns a message. The Go/Stop button's
 * text serves as the run state, and the gain-control handler swaps the power list between three
 * named levels and 64 numeric steps.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Solar_Installer.CustomControls
{
    public class RFTest : UserControl
    {
        /// <summary>
        /// SetUp fills this with "0" to "63". Its length of 64 is also how the gain handler
        /// recognises that the numeric list is loaded.
        /// </summary>
        string[] GCTxPowerLevelValues;
        /// <summary>
        /// Left null by the parameterless constructor, which also skips SetUp, so in that case the
        /// combo boxes stay empty.
        /// </summary>
        private Common _common;
        /// <summary>
        /// Supplies the X and Y that SizeAndMove restores when the scale width is at least 1.
        /// </summary>
        private TortaRia.ControlList _control;
        private System.ComponentModel.IContainer components;
        private Button buttonGoStop;
        private Label labelTxRate;
        private ComboBox comboBoxTxRate;
        private Label labelRFTestMode;
        private ComboBox comboBoxRFTestMode;
        private Label labelTxPowerLevel;
        private ComboBox comboBoxTxPowerLevel;
        private Label labelGainControl;
        private ComboBox comboBoxGainControl;
        private Label labelCWAmplitude;
        private ComboBox comboBoxCWAmplitude;
        private Label labelChannel;
        private ComboBox comboBoxChannel;
        private Label labelTxMode;
        private ComboBox comboBoxTxMode;
        /// <summary>
        /// A plain Label used as a status line. Go and Stop write each command here before sending
        /// it, and the click handler then overwrites it with the final result.
        /// </summary>
        private Label toolStripStatusLabel1;
        private string[] TXModeValues = { "Normal (Modulated)", "CW (Non-Modulated)" };
        /// <summary>
        /// The selected index plus one is sent in AT+RSI_SCAN, so "6 (2437MHz)" at index 5 sends 6.
        /// </summary>
        private string[] ChannelValues = { "1 (2412MHz)", "2 (2417MHz)", "3 (2422MHz)", "4 (2427MHz)", "5 (2432MHz)", "6 (2437MHz)", "7 (2442MHz)", "8 (2447MHz)", "9 (2452MHz)", "10 (2457MHz)", "11 (2462MHz)", "12 (2467MHz)", "13 (2472MHz)" };
        /// <summary>
        /// The selected index plus one is sent after "cw,", so "4 (High)" at index 3 sends 4.
        /// </summary>
        private string[] CWAmplitudeValues = { "1 (Low)", "2 (Medium)", "3 (Medium)", "4 (High)" };
        /// <summary>
        /// The index is sent unchanged in AT+RSI_USERGC: 0 for internal and 1 for user. Index 1
        /// also switches the power list to the numeric steps.
        /// </summary>
        private string[] GainControlValues = { "Internal (Automatic)", "User (Manual)" };
        /// <summary>
        /// Must keep exactly three entries, because the gain handler compares the list count with
        /// this length to tell which list is loaded.
        /// </summary>
        private string[] TxPowerLevelValues = { "7dBm (Low)", "10dBm (Medium)", ">=15dBm (High)" };
        private string[] RFTestModeValues = { "Burst Mode", "Continuous Mode" };
        /// <summary>
        /// The index, not the text, becomes the first field of AT+RSI_JOIN=start. The default index
        /// 1 sends 1 for "1 Mbps".
        /// </summary>
        private string[] TxRateValues = { "Auto-rate", "1 Mbps", "2 Mbps", "5.5 Mbps", "11 Mbps", "6 Mbps", "9 Mbps", "12 Mbps", "18 Mbps", "24 Mbps", "36 Mbps", "48 Mbps", "54 Mbps", "6.5 Mbps (MCS0)", "13 Mbps (MCS1)", "19.5 Mbps (MCS2)", "26 Mbps (MCS3)", "39 Mbps (MCS4)", "52 Mbps (MCS5)", "58.5 Mbps (MCS6)", "65 Mbps (MCS7)" };

        /// <summary>
        /// Builds only the designer controls. It does not call SetUp, set a parent or store a
        /// Common.
        /// </summary>
        public RFTest()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each parent-specific constructor follows the same order: create the controls, store the
        /// dependencies, anchor to all four sides, fill the lists, then join the parent. SetUp must
        /// come after InitializeComponent because it uses the combo boxes.
        /// </summary>
        public RFTest(Common common, GroupBox gb, TortaRia.ControlList cont)
        {
            InitializeComponent();

            _common = common;
            _control = cont;

            this.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            SetUp();

            gb.Controls.Add(this);
        }

        public RFTest(Common common, TabPage tp, TortaRia.ControlList cont)
        {
            InitializeComponent();

            _common = common;
            _control = cont;

            this.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            SetUp();

            tp.Controls.Add(this);
        }

        public RFTest(Common com, Form frm, TortaRia.ControlList cont)
        {
            InitializeComponent();

            _common = com;
            _control = cont;

            this.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            SetUp();

            frm.Controls.Add(this);
        }

        public RFTest(Common com, Panel pnl, TortaRia.ControlList cont)
        {
            InitializeComponent();

            _common = com;
            _control = cont;

            this.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            SetUp();

            pnl.Controls.Add(this);
            // Only this Panel variant passes its child controls to Common.TranslateComponents, and
            // it does so after the control has joined the parent.
            _common.TranslateComponents(this.Controls);
        }

        public static Int32 VerticalOffset
        {
            // Equals the height of 295 set in InitializeComponent.
            get { return 295; }
        }

        /// <summary>
        /// With a width scale below 1, the control moves to column 0 at NextPosition only if its X
        /// is 340 or more; a control further left stays where it is. With a scale of 1 or more, it
        /// returns to the X and Y from the position entry.
        /// </summary>
        public void SizeAndMove(SizeF ScaleFactor, Size ParentSize, Int32 NextPosition)
        {
            if (ScaleFactor.Width < 1)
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

        /// <summary>
        /// Handlers are already wired by this point, so selecting the defaults below raises the
        /// TxMode and GainControl change events.
        /// </summary>
        private void SetUp()
        {
            GCTxPowerLevelValues = new string[64];
            for (int i = 0; i < 64; i++)
            {
                GCTxPowerLevelValues[i] = i.ToString();
            }
            comboBoxTxMode.Items.AddRange(TXModeValues);
            comboBoxTxMode.SelectedIndex = 0;
            comboBoxChannel.Items.AddRange(ChannelValues);
            comboBoxChannel.SelectedIndex = 0;
            comboBoxCWAmplitude.Items.AddRange(CWAmplitudeValues);
            comboBoxCWAmplitude.SelectedIndex = 0;
            // The gain list is filled before the power list, so its change event finds the power
            // list empty and returns at once.
            comboBoxGainControl.Items.AddRange(GainControlValues);
            comboBoxGainControl.SelectedIndex = 0;
            comboBoxTxPowerLevel.Items.AddRange(TxPowerLevelValues);
            comboBoxTxPowerLevel.SelectedIndex = 0;
            comboBoxRFTestMode.Items.AddRange(RFTestModeValues);
            // The defaults are Continuous Mode (index 1) here and 1 Mbps (index 1) below.
            comboBoxRFTestMode.SelectedIndex = 1;
            comboBoxTxRate.Items.AddRange(TxRateValues);
            comboBoxTxRate.SelectedIndex = 1;
        }

        /// <summary>
        /// Sends BAND=0, INIT, an optional TXMODE, SCAN, USERGC and JOIN=start in that order,
        /// updating the status line before each one. The first failed reply returns a message
        /// naming that command. Only full success returns exactly "Running...", which the click
        /// handler compares against.
        /// </summary>
        private string Go()
        {
            resStruct res;
            string command = "AT+RSI_BAND=0\r\n";
            toolStripStatusLabel1.Text = "Sending " + command;
            res = writeToSerialPort(command);
            if (res.resultCode == "TIMEOUT")
            {
                return "No response to " + command;
            }
            else if (res.resultCode == "WIFI_TIMEOUT")
            {
                return "No WiFi response to " + command;
            }
            else if (res.resultCode == "ERROR")
            {
                int returnCode = 0;
                try
                {
                    // The first character of the reply, after the "rt" prefix is removed, minus
                    // 0x100 gives a negative number: a character with code 0x41 gives 0x41 - 0x100
                    // = -191. An empty reply throws inside the try, and the code stays 0.
                    returnCode = res.readData[0] - 0x100;
                }
                catch { }
                return command + " returned error " + returnCode.ToString();
            }

            command = "AT+RSI_INIT\r\n";
            toolStripStatusLabel1.Text = "Sending " + command;
            res = writeToSerialPort(command);
            if (res.resultCode == "TIMEOUT")
            {
                return "No response to " + command;
            }
            else if (res.resultCode == "WIFI_TIMEOUT")
            {
                return "No WiFi response to " + command;
            }
            else if (res.resultCode == "ERROR")
            {
                int returnCode = 0;
                try
                {
                    returnCode = res.readData[0] - 0x100;
                }
                catch { }
                return command + " returned error " + returnCode.ToString();
            }

            // Normal mode sends no TXMODE command at all. CW with "3 (Medium)" at index 2 sends
            // "AT+RSI_TXMODE=cw,3".
            if (comboBoxTxMode.SelectedIndex == 1) // CW
            {
                command = "AT+RSI_TXMODE=cw,";
                command += (comboBoxCWAmplitude.SelectedIndex + 1).ToString();
                command += "\r\n";
                toolStripStatusLabel1.Text = "Sending " + command;
                res = writeToSerialPort(command);
                if (res.resultCode == "TIMEOUT")
                {
                    return "No response to " + command;
                }
                else if (res.resultCode == "WIFI_TIMEOUT")
                {
                    return "No WiFi response to " + command;
                }
                else if (res.resultCode == "ERROR")
                {
                    int returnCode = 0;
                    try
                    {
                        returnCode = res.readData[0] - 0x100;
                    }
                    catch { }
                    return command + " returned error " + returnCode.ToString();
                }
            }

            command = "AT+RSI_SCAN=";
            command += (comboBoxChannel.SelectedIndex + 1).ToString();
            command += "\r\n";
            toolStripStatusLabel1.Text = "Sending " + command;
            res = writeToSerialPort(command);
            if (res.resultCode == "TIMEOUT")
            {
                return "No response to " + command;
            }
            else if (res.resultCode == "WIFI_TIMEOUT")
            {
                return "No WiFi response to " + command;
            }
            else if (res.resultCode == "ERROR")
            {
                int returnCode = 0;
                try
                {
                    returnCode = res.readData[0] - 0x100;
                }
                catch { }
                return command + " returned error " + returnCode.ToString();
            }
            
            command = "AT+RSI_USERGC=";
            command += comboBoxGainControl.SelectedIndex.ToString();
            command += "\r\n";
            toolStripStatusLabel1.Text = "Sending " + command;
            res = writeToSerialPort(command);
            if (res.resultCode == "TIMEOUT")
            {
                return "No response to " + command;
            }
            else if (res.resultCode == "WIFI_TIMEOUT")
            {
                return "No WiFi response to " + command;
            }
            else if (res.resultCode == "ERROR")
            {
                int returnCode = 0;
                try
                {
                    returnCode = res.readData[0] - 0x100;
                }
                catch { }
                return command + " returned error " + returnCode.ToString();
            }

            // The fields are the rate index, the power index and the test mode index. With the
            // defaults this gives "AT+RSI_JOIN=start,1,0,1". Under user gain, the power field
            // ranges from 0 to 63 instead of 0 to 2.
            command = "AT+RSI_JOIN=start,";
            command = command + comboBoxTxRate.SelectedIndex.ToString() + ",";
            command = command + comboBoxTxPowerLevel.SelectedIndex.ToString() + ",";
            command += comboBoxRFTestMode.SelectedIndex.ToString();
            command += "\r\n";
            toolStripStatusLabel1.Text = "Sending " + command;
            res = writeToSerialPort(command);
            if (res.resultCode == "TIMEOUT")
            {
                return "No response to " + command;
            }
            else if (res.resultCode == "WIFI_TIMEOUT")
            {
                return "No WiFi response to " + command;
            }
            else if (res.resultCode == "ERROR")
            {
                int returnCode = 0;
                try
                {
                    returnCode = res.readData[0] - 0x100;
                }
                catch { }
                return command + " returned error " + returnCode.ToString();
            }

            return "Running...";
        }

        /// <summary>
        /// Sends a single JOIN=stop. It returns exactly "Stopped" only when the reply begins with
        /// OK.
        /// </summary>
        private string Stop()
        {
            resStruct res;
            string command = "AT+RSI_JOIN=stop\r\n";
            toolStripStatusLabel1.Text = "Sending " + command;
            res = writeToSerialPort(command);
            if (res.resultCode == "TIMEOUT")
            {
                return "No response to " + command;
            }
            else if (res.resultCode == "WIFI_TIMEOUT")
            {
                return "No WiFi response to " + command;
            }
            else if (res.resultCode == "ERROR")
            {
                int returnCode = 0;
                try
                {
                    returnCode = res.readData[0] - 0x100;
                }
                catch { }
                return command + " returned error " + returnCode.ToString();
            }

            return "Stopped";
        }

        /// <summary>
        /// The button text is the run state: "Go" starts the test, "Stop" ends it, and "Busy" is
        /// set while the synchronous call runs. Any other text skips both branches but still
        /// re-enables the button.
        /// </summary>
        private void buttonGoStop_Click(object sender, EventArgs e)
        {
            string result = "";

            DisableAllUI();

            // DisableAllUI has already disabled the button together with the combos.
            if (buttonGoStop.Text == "Stop")
            {
                buttonGoStop.Text = "Busy";
                result = Stop();
                toolStripStatusLabel1.Text = result;
                if (result == "Stopped")
                {
                    buttonGoStop.Text = "Go";
                    EnableAllUI();
                }
                else
                {
                    // The test may still be running, so the button stays Stop.
                    buttonGoStop.Text = "Stop";
                }
            }
            else if (buttonGoStop.Text == "Go")
            {
                buttonGoStop.Text = "Busy";
                result = Go();
                toolStripStatusLabel1.Text = result;
                // While the test runs, the combos stay disabled so settings cannot change
                // mid-test. Only the button comes back, through the line at the end.
                if (result == "Running...")
                {
                    buttonGoStop.Text = "Stop";
                }
                else
                {
                    buttonGoStop.Text = "Go";
                    EnableAllUI();
                }
            }

            // Runs in every branch, because DisableAllUI turned the button off along with the
            // combos.
            buttonGoStop.Enabled = true;
        }

        private void DisableAllUI()
        {
            AllUIEnabledState(false);
        }

        private void EnableAllUI()
        {
            AllUIEnabledState(true);
        }

        /// <summary>
        /// Covers the button and all seven combo boxes. The labels are left as they are.
        /// </summary>
        private void AllUIEnabledState(bool enabled)
        {
            buttonGoStop.Enabled = enabled;
            comboBoxTxMode.Enabled = enabled;
            comboBoxChannel.Enabled = enabled;
            comboBoxCWAmplitude.Enabled = enabled;
            comboBoxGainControl.Enabled = enabled;
            comboBoxTxPowerLevel.Enabled = enabled;
            comboBoxRFTestMode.Enabled = enabled;
            comboBoxTxRate.Enabled = enabled;
        }

        private void comboBoxTxMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The designer starts the amplitude label and combo hidden. SetUp's default index 0
            // keeps them hidden.
            if (comboBoxTxMode.SelectedIndex == 1)
            {
                comboBoxCWAmplitude.Visible = true;
                labelCWAmplitude.Visible = true;
            }
            else
            {
                comboBoxCWAmplitude.Visible = false;
                labelCWAmplitude.Visible = false;
            }
        }

        /// <summary>
        /// Remaps the power selection when the gain mode changes. Named levels 0, 1 and 2 map to
        /// steps 21, 42 and 63. Steps 0 to 21 map back to 0, 22 to 42 to 1, and 43 to 63 to 2. A
        /// round trip therefore keeps 21, 42 or 63 unchanged.
        /// </summary>
        private void comboBoxGainControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = 0;

            if (comboBoxTxPowerLevel.Items.Count == 0)
                return;

            // The index is taken before Items.Clear, which would lose the selection.
            index = comboBoxTxPowerLevel.SelectedIndex;
            if (comboBoxGainControl.SelectedIndex == 1) // User Gain Control
            {
                // See if the Tx Power is already set for User Gain control
                if (comboBoxTxPowerLevel.Items.Count == GCTxPowerLevelValues.Length)
                    return;
                
                comboBoxTxPowerLevel.SelectedIndex = 0;
                comboBoxTxPowerLevel.Items.Clear();
                comboBoxTxPowerLevel.Items.AddRange(GCTxPowerLevelValues);
                if (index == 0)
                    comboBoxTxPowerLevel.SelectedIndex = 21; // 7dBm
                else if (index == 1)
                    comboBoxTxPowerLevel.SelectedIndex = 42; // 10dBm
                else
                    comboBoxTxPowerLevel.SelectedIndex = 63; // 15dBm
            }
            else // Internal (Automatic) Gain Control
            {
                // See if the Tx Power is already set for Internal Gain control
                if (comboBoxTxPowerLevel.Items.Count == TxPowerLevelValues.Length)
                    return;

                comboBoxTxPowerLevel.SelectedIndex = 0;
                comboBoxTxPowerLevel.Items.Clear();
                comboBoxTxPowerLevel.Items.AddRange(TxPowerLevelValues);
                // For example, step 30 falls in the range 22 to 42 and becomes "10dBm (Medium)".
                if (index < 22)
                    comboBoxTxPowerLevel.SelectedIndex = 0;
                else if (index < 43)
                    comboBoxTxPowerLevel.SelectedIndex = 1;
                else
                    comboBoxTxPowerLevel.SelectedIndex = 2;
            }
        }

        /// <summary>
        /// Sends data tagged "rt" through the monitor and makes up to three attempts. The loop
        /// repeats only while the result is TIMEOUT, so WIFI_TIMEOUT, OK and ERROR all end it after
        /// the attempt that produced them. The returned readData is the last reply's text, or null
        /// if there was none.
        /// </summary>
        private resStruct writeToSerialPort(string data)
        {
            const string OK = "OK";
            Norsarix.DeviceAccess.ReturnType returnValue = null;
            string resultCode = "TIMEOUT";
            int tries;

            // While no response assume serial port response error, retry 3 times
            for (tries = 0; (tries < 3) && (resultCode == "TIMEOUT"); tries++)
            {
                returnValue = _common._monitor.SendReceiveFrame((char)0xC, (char)0, Norsarix.DeviceAccess.BaseProtocol.data_type_read_var, "rt", data);
                if ((returnValue == null) || (returnValue.Data == null))
                {
                    // A reply with no data and return code 7 gives WIFI_TIMEOUT, which is not
                    // retried. Any other empty reply counts as TIMEOUT and is retried.
                    if ((returnValue != null) && (returnValue.ReturnCode == 7))
                    {
                        resultCode = "WIFI_TIMEOUT";
                    }
                    else
                    {
                        resultCode = "TIMEOUT";
                    }
                }
                else
                {
                    if (returnValue.Data.StartsWith("rt"))
                    {
                        // This changes returnValue.Data in place, so the returned readData has no
                        // prefix: "rtOK" becomes "OK" and the result is OK.
                        returnValue.Data = returnValue.Data.Remove(0, 2); // Remove "rt" from the beginning of data
                    }
                    if (returnValue.Data.StartsWith(OK))
                    {
                        resultCode = "OK";
                    }
                    else
                    {
                        // Any non-empty reply that does not start with OK, including an empty
                        // string, becomes ERROR.
                        resultCode = "ERROR";
                    }
                }
            }

            resStruct res;
            res.readData = (returnValue == null) ? null : returnValue.Data;
            res.resultCode = resultCode;

            return res;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the Click handler and the TxMode and GainControl change handlers. SetUp depends on
        /// these being in place before it selects the defaults.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonGoStop = new Button();
            this.labelTxRate = new Label();
            this.comboBoxTxRate = new ComboBox();
            this.labelRFTestMode = new Label();
            this.comboBoxRFTestMode = new ComboBox();
            this.labelTxPowerLevel = new Label();
            this.comboBoxTxPowerLevel = new ComboBox();
            this.labelGainControl = new Label();
            this.comboBoxGainControl = new ComboBox();
            this.labelCWAmplitude = new Label();
            this.comboBoxCWAmplitude = new ComboBox();
            this.labelChannel = new Label();
            this.comboBoxChannel = new ComboBox();
            this.labelTxMode = new Label();
            this.comboBoxTxMode = new ComboBox();
            this.toolStripStatusLabel1 = new Label();
            this.SuspendLayout();
            // 
            // buttonGoStop
            // 
            this.buttonGoStop.Location = new Point(222, 216);
            this.buttonGoStop.Name = "buttonGoStop";
            this.buttonGoStop.Size = new Size(97, 23);
            this.buttonGoStop.TabIndex = 31;
            this.buttonGoStop.Text = "Go";
            this.buttonGoStop.UseVisualStyleBackColor = true;
            this.buttonGoStop.Click += new EventHandler(this.buttonGoStop_Click);
            // 
            // labelTxRate
            // 
            this.labelTxRate.AutoSize = true;
            this.labelTxRate.Location = new Point(11, 179);
            this.labelTxRate.Name = "labelTxRate";
            this.labelTxRate.Size = new Size(45, 13);
            this.labelTxRate.TabIndex = 30;
            this.labelTxRate.Text = "Tx Rate";
            // 
            // comboBoxTxRate
            // 
            this.comboBoxTxRate.FormattingEnabled = true;
            this.comboBoxTxRate.Location = new Point(117, 176);
            this.comboBoxTxRate.Name = "comboBoxTxRate";
            this.comboBoxTxRate.Size = new Size(212, 21);
            this.comboBoxTxRate.TabIndex = 29;
            // 
            // labelRFTestMode
            // 
            this.labelRFTestMode.AutoSize = true;
            this.labelRFTestMode.Location = new Point(11, 152);
            this.labelRFTestMode.Name = "labelRFTestMode";
            this.labelRFTestMode.Size = new Size(75, 13);
            this.labelRFTestMode.TabIndex = 28;
            this.labelRFTestMode.Text = "RF Test Mode";
            // 
            // comboBoxRFTestMode
            // 
            this.comboBoxRFTestMode.FormattingEnabled = true;
            this.comboBoxRFTestMode.Location = new Point(117, 149);
            this.comboBoxRFTestMode.Name = "comboBoxRFTestMode";
            this.comboBoxRFTestMode.Size = new Size(212, 21);
            this.comboBoxRFTestMode.TabIndex = 27;
            // 
            // labelTxPowerLevel
            // 
            this.labelTxPowerLevel.AutoSize = true;
            this.labelTxPowerLevel.Location = new Point(11, 125);
            this.labelTxPowerLevel.Name = "labelTxPowerLevel";
            this.labelTxPowerLevel.Size = new Size(81, 13);
            this.labelTxPowerLevel.TabIndex = 26;
            this.labelTxPowerLevel.Text = "Tx Power Level";
            // 
            // comboBoxTxPowerLevel
            // 
            this.comboBoxTxPowerLevel.FormattingEnabled = true;
            this.comboBoxTxPowerLevel.Location = new Point(117, 122);
            this.comboBoxTxPowerLevel.Name = "comboBoxTxPowerLevel";
            this.comboBoxTxPowerLevel.Size = new Size(212, 21);
            this.comboBoxTxPowerLevel.TabIndex = 25;
            // 
            // labelGainControl
            // 
            this.labelGainControl.AutoSize = true;
            this.labelGainControl.Location = new Point(11, 98);
            this.labelGainControl.Name = "labelGainControl";
            this.labelGainControl.Size = new Size(65, 13);
            this.labelGainControl.TabIndex = 24;
            this.labelGainControl.Text = "Gain Control";
            // 
            // comboBoxGainControl
            // 
            this.comboBoxGainControl.FormattingEnabled = true;
            this.comboBoxGainControl.Location = new Point(117, 95);
            this.comboBoxGainControl.Name = "comboBoxGainControl";
            this.comboBoxGainControl.Size = new Size(212, 21);
            this.comboBoxGainControl.TabIndex = 23;
            this.comboBoxGainControl.SelectedIndexChanged += new EventHandler(this.comboBoxGainControl_SelectedIndexChanged);
            // 
            // labelCWAmplitude
            // 
            this.labelCWAmplitude.AutoSize = true;
            this.labelCWAmplitude.Location = new Point(11, 44);
            this.labelCWAmplitude.Name = "labelCWAmplitude";
            this.labelCWAmplitude.Size = new Size(74, 13);
            this.labelCWAmplitude.TabIndex = 22;
            this.labelCWAmplitude.Text = "CW Amplitude";
            this.labelCWAmplitude.Visible = false;
            // 
            // comboBoxCWAmplitude
            // 
            this.comboBoxCWAmplitude.FormattingEnabled = true;
            this.comboBoxCWAmplitude.Location = new Point(117, 41);
            this.comboBoxCWAmplitude.Name = "comboBoxCWAmplitude";
            this.comboBoxCWAmplitude.Size = new Size(212, 21);
            this.comboBoxCWAmplitude.TabIndex = 21;
            this.comboBoxCWAmplitude.Visible = false;
            // 
            // labelChannel
            // 
            this.labelChannel.AutoSize = true;
            this.labelChannel.Location = new Point(11, 71);
            this.labelChannel.Name = "labelChannel";
            this.labelChannel.Size = new Size(46, 13);
            this.labelChannel.TabIndex = 20;
            this.labelChannel.Text = "Channel";
            // 
            // comboBoxChannel
            // 
            this.comboBoxChannel.FormattingEnabled = true;
            this.comboBoxChannel.Location = new Point(117, 68);
            this.comboBoxChannel.Name = "comboBoxChannel";
            this.comboBoxChannel.Size = new Size(212, 21);
            this.comboBoxChannel.TabIndex = 19;
            // 
            // labelTxMode
            // 
            this.labelTxMode.AutoSize = true;
            this.labelTxMode.Location = new Point(11, 17);
            this.labelTxMode.Name = "labelTxMode";
            this.labelTxMode.Size = new Size(49, 13);
            this.labelTxMode.TabIndex = 18;
            this.labelTxMode.Text = "Tx Mode";
            // 
            // comboBoxTxMode
            // 
            this.comboBoxTxMode.FormattingEnabled = true;
            this.comboBoxTxMode.Location = new Point(117, 14);
            this.comboBoxTxMode.Name = "comboBoxTxMode";
            this.comboBoxTxMode.Size = new Size(212, 21);
            this.comboBoxTxMode.TabIndex = 17;
            this.comboBoxTxMode.SelectedIndexChanged += new EventHandler(this.comboBoxTxMode_SelectedIndexChanged);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Location = new Point(11, 249);
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new Size(329, 39);
            this.toolStripStatusLabel1.TabIndex = 32;
            // 
            // RFTest
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.toolStripStatusLabel1);
            this.Controls.Add(this.buttonGoStop);
            this.Controls.Add(this.labelTxRate);
            this.Controls.Add(this.comboBoxTxRate);
            this.Controls.Add(this.labelRFTestMode);
            this.Controls.Add(this.comboBoxRFTestMode);
            this.Controls.Add(this.labelTxPowerLevel);
            this.Controls.Add(this.comboBoxTxPowerLevel);
            this.Controls.Add(this.labelGainControl);
            this.Controls.Add(this.comboBoxGainControl);
            this.Controls.Add(this.labelCWAmplitude);
            this.Controls.Add(this.comboBoxCWAmplitude);
            this.Controls.Add(this.labelChannel);
            this.Controls.Add(this.comboBoxChannel);
            this.Controls.Add(this.labelTxMode);
            this.Controls.Add(this.comboBoxTxMode);
            this.Name = "RFTest";
            this.Size = new Size(350, 295);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Pairs the last reply text with one of the codes TIMEOUT, WIFI_TIMEOUT, OK or ERROR set
        /// by writeToSerialPort.
        /// </summary>
        public struct resStruct
        {
            public string readData;
            public string resultCode;
        }
    }
}

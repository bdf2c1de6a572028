/*
 * Drives periodic page refresh: a start/stop button toggles a 500 ms timer, and each tick asks the
 * main application to refresh the page while an indicator panel turns green. SetUp positions the
 * control from its ControlList entry, subscribes to the static MainApp.ScanningStartStop event so
 * the same toggle can be triggered from elsewhere, and sets MainApp.ScanningEnabled. Dispose
 * removes that subscription. The ScanningMonitor flag holds the running state shared by the button
 * and tick handlers, and the tick handler stops scanning itself when the main application is
 * offline. The public constants name parameter codes and peripheral map bits.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Solar_Installer.CustomControls
{
	public class MonitorMain : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// True while scanning. The tick handler re-arms the timer only while this stays true.
		/// </summary>
		private bool ScanningMonitor = false;
		private Common _common;
        private TortaRia.ControlList _control;

		#region Variable Definitions

		//ADC
		public const string SysVoltageParam = "Vb";
        public const string RectifierCurrentParam = "I0";
        public const string InverterCurrentParam = "I2";
		public const string LoadCurrentParam = "I@";
		public const string BatteryCurrentParam = "I`";
		public const string BatteryTemperatureParam = "T ";
		public const string AmbientTemperatureParam = "T!";

		//DCCM
		public const string NumberConverters_12V = "NH";
        public const string ConverterVoltage_12V = "Vc";
        public const string ConverterCurrent_12V = "I1";
        public const string NumberConverters_24V = "NI";
        public const string ConverterVoltage_24V = "Vd";
        public const string ConverterCurrent_24V = "I4";
        public const string NumberConverters_48V = "NJ";
        public const string ConverterVoltage_48V = "Ve";
        public const string ConverterCurrent_48V = "I5";
        public const string NumberConverters_60V = "NP";
        public const string ConverterVoltage_60V = "Vf";
        public const string ConverterCurrent_60V = "I6";

		//SIM
		public const string NumberInverters = "NL";
        public const string InverterVoltage = "Vg";
        public const string InverterCurrent = "I2";
		public const string PeripheralMapParam = "PB";

		//ACMM

		public const string PeripheralMissingParam = "PA";
	        
		/// <summary>
		/// Bit flags: ACMM 1–2 are bits 0–1, BCM 1–4 bits 4–7, IO 1–4 bits 8–11 and STS bit 12, so
		/// a map value can be tested with a bitwise AND. Example: 4096 | 16 = 4112 marks STS and
		/// BCM1.
		/// </summary>
		public const uint PeripheralMap_ACMM1 = 1;
		public const uint PeripheralMap_ACMM2 = 2;
		public const uint PeripheralMap_BCM1 = 16;
		public const uint PeripheralMap_BCM2 = 32;
		public const uint PeripheralMap_BCM3 = 64;
		public const uint PeripheralMap_BCM4 = 128;
		public const uint PeripheralMap_IO1 = 256;
		public const uint PeripheralMap_IO2 = 512;
		public const uint PeripheralMap_IO3 = 1024;
		public const uint PeripheralMap_IO4 = 2048;
		public const uint PeripheralMap_STS = 4096;

		public const string ACPhase1VoltageParam = "Vð";
		public const string ACPhase2VoltageParam = "Vñ";
		public const string ACPhase3VoltageParam = "Vò";
		public const string ACPhase4VoltageParam = "Vó";
		public const string ACPhase5VoltageParam = "Vô";
		public const string ACPhase6VoltageParam = "Võ";

		public const string ACPhase1CurrentParam = "Ið";
		public const string ACPhase2CurrentParam = "Iñ";
		public const string ACPhase3CurrentParam = "Iò";
		public const string ACPhase4CurrentParam = "Ió";
		public const string ACPhase5CurrentParam = "Iô";
		public const string ACPhase6CurrentParam = "Iõ";

		public const string ACPhase1FrequencyParam = "Fð";
		public const string ACPhase4FrequencyParam = "Fó";

		public const string ACMainsMonitor1Alarms = "A@";
		public const string ACMainsMonitor2Alarms = "AA";

		public const string AlarmWord1Param  = "A0";
		public const string AlarmWord2Param  = "A1";
		public const string AlarmWord3Param  = "A2";
		public const string AlarmWord4Param  = "A3";
		public const string AlarmWord5Param  = "A4";
		public const string AlarmWord6Param  = "A5";
		public const string AlarmWord7Param  = "A6";
		public const string AlarmWord8Param  = "A7";
		public const string AlarmWord9Param  = "A8";
		public const string AlarmWord10Param = "A9";
		public const string AlarmWord11Param = "A:";

		public const string RackPosition1Param = "K ";
        public const string RackPosition2Param = "K!";
        public const string RackPosition3Param = "K\"";
        public const string RackPosition4Param = "K#";

        public const string RectifierMapParam = "RP";
        public const string RectifierDataParam = "RS";
        public const string RectifierClearCommsAlarmParam = "RT";

		public const string StaticBypassStatusParam = "SB";

		#endregion

        public Panel[] AlarmPanels = new Panel[32];
		public Label[] AlarmLabels = new Label[32];

		private const int alarms_per_column = 16;

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel_Scanning;
		private System.Windows.Forms.Button buttonStartScanning;
		private System.Windows.Forms.Timer timer1;

		public MonitorMain()
		{
			// This call is required by the Windows.Forms Designer.
            InitializeComponent();		
		}
		/// <summary>
		/// Translation runs after the control is added to its parent, and the position is then
		/// written back to _control.
		/// </summary>
		public MonitorMain( Common com, Form frm, TortaRia.ControlList cont )
		{
			_common = com;
            _control = cont;

			InitializeComponent();		
			SetUp();

			frm.Controls.Add(this);
			_common.TranslateComponents( this.Controls );

            _control.X = this.Left;
            _control.Y = this.Top;
		}
		public MonitorMain( Common com, Panel pnl, TortaRia.ControlList cont )
		{
			_common = com;
            _control = cont;

			InitializeComponent();		
			SetUp();
				
			pnl.Controls.Add(this);
			_common.TranslateComponents( this.Controls );

            _control.X = this.Left;
            _control.Y = this.Top;		
		}

		/// <summary>
		/// Tests the current location rather than the stored one, and at scale 1 or more always
		/// restores the stored position. Example: scale 0.75 with Left 360 moves to (0,
		/// NextPosition), while Left 200 stays put.
		/// </summary>
		public void SizeAndMove( System.Drawing.SizeF ScaleFactor, System.Drawing.Size ParentSize, int NextPosition )
		{
			if (ScaleFactor.Width < 1)
			{
				if (this.Location.X >= 340)
				{
					this.Location = new System.Drawing.Point( 0, NextPosition );
				}
			}	
			else
			{
                this.Location = new System.Drawing.Point(_control.X, _control.Y);
			}
		}

 		~MonitorMain()
		{}
		
		/// <summary>
		/// The static event keeps a reference to this control until Dispose removes the handler.
		/// </summary>
		public void SetUp()
		{
            this.Left = _control.X;
            this.Top = _control.Y;

			MainApp.ScanningStartStop += new MainApp.ScanningStartStopHandler(MainApp_ScanningStartStop);
			MainApp.ScanningEnabled= true;			
		}

		/// <summary>
		/// Passes an outside start/stop request to the button handler, so both paths toggle the
		/// same state.
		/// </summary>
		private void MainApp_ScanningStartStop()
		{
			buttonStartScanning_Click(null,null);
		}

		/// <summary>
		/// Stopping greys the indicator and resets the main application's scanning indicator.
		/// Starting only arms the timer, so the first refresh comes one interval (500 ms) later.
		/// </summary>
		private void buttonStartScanning_Click(object sender, System.EventArgs e)
		{
            if (ScanningMonitor == false )
            {
                ScanningMonitor = true;
                timer1.Enabled = true;
                buttonStartScanning.Text = "Stop Scanning";
            }
			else
            {
                timer1.Enabled = false;
                ScanningMonitor = false;
                panel_Scanning.BackColor = System.Drawing.SystemColors.ControlDark;
                buttonStartScanning.Text = "Start Scanning";
				_common._mainapp.SetScanningIndicatorState(0,1);
            }
		}
		private void contextMenuStrip1_Click(object sender, System.EventArgs e)
		{
			string[] Data = new string[14];
			// These values are here as just a guide to check all the vars are reading
			Data[0] = _common.ReadVariable(SysVoltageParam, "div100", '\r');

			Data[1] = _common.ReadVariable(RectifierCurrentParam, "I", '\r');
			Data[2] = _common.ReadVariable(BatteryCurrentParam, "I", '\r');
			Data[3] = _common.ReadVariable(LoadCurrentParam, "I", '\r');
			
			Data[4] = _common.ReadVariable(BatteryTemperatureParam, "div10", '\r');
			Data[5] = _common.ReadVariable(AmbientTemperatureParam, "div10", '\r');
		}
		/// <summary>
		/// Disarming first and re-arming at the end makes the 500 ms interval count from the end of
		/// each refresh, not its start.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			this.timer1.Enabled = false;
            try
            {
                // Offline state stops scanning as the button does: no refresh, and the timer is
                // not re-armed.
                if (_common._mainapp.OfflineState == true)
                {
                    this.timer1.Enabled = false;
                    ScanningMonitor = false;
                    buttonStartScanning.Text = "Start Scanning";
                    _common._mainapp.SetScanningIndicatorState(0, 1);
                    _common.ShowStatusMessage("OfflineScanningModeError");
                    return;
                }
                // The indicator is green only while RefreshPage runs.
                panel_Scanning.BackColor = System.Drawing.Color.LimeGreen;
                _common._mainapp.RefreshPage();
                panel_Scanning.BackColor = System.Drawing.SystemColors.ControlDark;
                buttonStartScanning.Text = "Stop Scanning";
                _common._mainapp.SetScanningIndicatorState(1, 1);
            }
            catch (System.FormatException) { }
			// A FormatException from the refresh is swallowed and scanning continues. Any other
			// exception leaves the timer disarmed.
			if (ScanningMonitor == true)
			{
				this.timer1.Enabled = true;			
			}
		}

		protected override void Dispose( bool disposing )
		{
			// Delegate removal matches on target and method, so a new delegate instance still
			// removes the handler added in SetUp.
			MainApp.ScanningStartStop -= new MainApp.ScanningStartStopHandler(MainApp_ScanningStartStop);
			if (disposing && components != null)
			{
				components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.panel_Scanning = new System.Windows.Forms.Panel();
            this.buttonStartScanning = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(147, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 13);
            this.label1.TabIndex = 266;
            this.label1.Text = "Reading";
            // 
            // panel_Scanning
            // 
            this.panel_Scanning.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel_Scanning.Location = new System.Drawing.Point(129, 7);
            this.panel_Scanning.Name = "panel_Scanning";
            this.panel_Scanning.Size = new System.Drawing.Size(12, 13);
            this.panel_Scanning.TabIndex = 265;
            // 
            // buttonStartScanning
            // 
            this.buttonStartScanning.BackColor = System.Drawing.SystemColors.Control;
            this.buttonStartScanning.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonStartScanning.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonStartScanning.ForeColor = System.Drawing.SystemColors.WindowText;
            this.buttonStartScanning.Location = new System.Drawing.Point(3, 0);
            this.buttonStartScanning.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.buttonStartScanning.Name = "buttonStartScanning";
            this.buttonStartScanning.Size = new System.Drawing.Size(109, 25);
            this.buttonStartScanning.TabIndex = 264;
            this.buttonStartScanning.Text = "Start Scanning";
            this.buttonStartScanning.UseVisualStyleBackColor = false;
            this.buttonStartScanning.Click += new System.EventHandler(this.buttonStartScanning_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // MonitorMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel_Scanning);
            this.Controls.Add(this.buttonStartScanning);
            this.Name = "MonitorMain";
            this.Size = new System.Drawing.Size(328, 25);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}

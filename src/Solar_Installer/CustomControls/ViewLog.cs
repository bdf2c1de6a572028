/*
 * Downloads one of a device's logs (five-minute, daily or event) record by record, shows it in a
 * grid, and can export it to a tab-delimited file or delete it on the device. Each constructor
 * stores the shared Common object and a control-list entry, builds the designer controls, then
 * SetUp takes position, title and log type from that entry. ReadVar reads the unit's identity and
 * capability values into fields that the per-record parsers later consult, then starts the
 * download loop for logType. Each loop opens the log with LA, pulls records with LB until end of
 * log, the record limit or a stop request, and binds the list to the grid. Export reads back from
 * the grid, so it needs a completed download.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Globalization;
using System.IO;
using Solar_Installer.Properties;
using Norsarix.DeviceAccess;

namespace Solar_Installer.CustomControls
{
	public partial class ViewLog : UserControl
	{
		/// <summary>
		/// The values are 0, 1 and 2 in declaration order. SetUp casts the control entry's
		/// VarAddress to this type, so a VarAddress of 1 selects DailyLog.
		/// </summary>
		public enum LogType: int
		{
			FiveMinuteLog,
			DailyLog,
			EventLog
		}

		/// <summary>
		/// Control-list entry that supplies position (X, Y), title (String1) and log type
		/// (VarAddress); the title also appears in the export header and file name.
		/// </summary>
		private TortaRia.ControlList _control;
		private Common _common;
		private LogType logType;
		/// <summary>
		/// The unit fields below are filled by ReadVar and kept between downloads. The record
		/// parsers read UnitModel, UnitFlags, ImpsPerkWh and HotwaterEnabled, so ReadVar must run
		/// before any Read*LogRecord call.
		/// </summary>
		string UnitSerialNumber;
		string UnitName;
		int UnitModel;
		int NetworkFirmwareVersion;
		int UnitFlags;
		int ImpsPerkWh;
		int HotwaterEnabled;
		/// <summary>
		/// LogReading is true while a Read All download runs; LogStopReading is set by a second
		/// click on the same button and is checked after each record.
		/// </summary>
		bool LogReading;
		bool LogStopReading;
		/// <summary>
		/// Indexed as [word, bit]: GetAlarms looks up entry [i, j] when bit j of alarm word i is
		/// set, and passes it through getDisplayText before showing it.
		/// </summary>
		string[,] AlarmStrings = new string[8,16] {
			{
				"Event100",
				"Event101",
				"Event102",
				"Event103",
				"Event104",
				"Event105",
				"Event106",
				"Event107",
				"Event108",
				"Event109",
				"Event110",
				"Event111",
				"Event112",
				"Event113",
				"Event114",
				"Event115"
			},
			{
				"Event200",
				"Event201",
				"Event202",
				"Event203",
				"Event204",
				"Event205",
				"Event206",
				"Event207",
				"Event208",
				"Event209",
				"Event210",
				"Event211",
				"Event212",
				"Event213",
				"Event214",
				"Event215"
			},
			{
				"Event300",
				"Event301",
				"Event302",
				"Event303",
				"Event304",
				"Event305",
				"Event306",
				"Event307",
				"Event308",
				"Event309",
				"Event310",
				"Event311",
				"Event312",
				"Event313",
				"Event314",
				"Event315"
			},
			{
				"Event400",
				"Event401",
				"Event402",
				"Event403",
				"Event404",
				"Event405",
				"Event406",
				"Event407",
				"Event408",
				"Event409",
				"Event410",
				"Event411",
				"Event412",
				"Event413",
				"Event414",
				"Event415"
			},
			{
				"Event500",
				"Event501",
				"Event502",
				"Event503",
				"Event504",
				"Event505",
				"Event506",
				"Event507",
				"Event508",
				"Event509",
				"Event510",
				"Event511",
				"Event512",
				"Event513",
				"Event514",
				"Event515"
			},
			{
				"Event600",
				"Event601",
				"Event602",
				"Event603",
				"Event604",
				"Event605",
				"Event606",
				"Event607",
				"Event608",
				"Event609",
				"Event610",
				"Event611",
				"Event612",
				"Event613",
				"Event614",
				"Event615"
			},
			{
				"Event700",
				"Event701",
				"Event702",
				"Event703",
				"Event704",
				"Event705",
				"Event706",
				"Event707",
				"Event708",
				"Event709",
				"Event710",
				"Event711",
				"Event712",
				"Event713",
				"Event714",
				"Event715"
			},
			{
				"Event800",
				"Event801",
				"Event802",
				"Event803",
				"Event804",
				"Event805",
				"Event806",
				"Event807",
				"Event808",
				"Event809",
				"Event810",
				"Event811",
				"Event812",
				"Event813",
				"Event814",
				"Event815"
			}
		};

		/// <summary>
		/// Only runs InitializeComponent; _common and _control stay null and SetUp is not called.
		/// </summary>
		public ViewLog()
		{
			// THIS NEEDED FOR VISUAL STUDIO
			InitializeComponent();
		}

		/// <summary>
		/// The parent-taking constructors differ only in the container the control adds itself to,
		/// which happens after SetUp so the position is already set.
		/// </summary>
		public ViewLog(Common common, GroupBox gb, TortaRia.ControlList cont)
		{
			_common = common;
			_control = cont;
			InitializeComponent();
			SetUp();
			gb.Controls.Add(this);
		}

		public ViewLog(Common common, TabPage tp, TortaRia.ControlList cont)
		{
			_common = common;
			_control = cont;
			InitializeComponent();
			SetUp();
			tp.Controls.Add(this);
		}

		public ViewLog(Common common, Form frm, TortaRia.ControlList cont)
		{
			_common = common;
			_control = cont;
			InitializeComponent();
			SetUp();
			frm.Controls.Add(this);
		}

		public ViewLog(Common common, Panel pnl, TortaRia.ControlList cont)
		{
			_common = common;
			_control = cont;
			InitializeComponent();
			SetUp();
			pnl.Controls.Add(this);
		}

		/// <summary>
		/// Does not add itself to any container; the caller must place it.
		/// </summary>
		public ViewLog(Common common, TortaRia.ControlList cont)
		{
			_common = common;
			_control = cont;
			InitializeComponent();
			SetUp();
		}

		/// <summary>
		/// The button captions are translated through the config; button1's caption is also
		/// overwritten with a fixed "Stop" and "Read All" during a Read All.
		/// </summary>
		public void SetUp()
		{
			button1.Text = _common._config.getDisplayText("Read All");
			button3.Text = _common._config.getDisplayText("Read Last");
			button2.Text = _common._config.getDisplayText("Delete Log");
			buttonExportLog.Text = _common._config.getDisplayText("Export");
			this.Left = _control.X;
			this.Top = _control.Y;
			this.label_Title.Text = _control.String1;
			logType = (ViewLog.LogType)_control.VarAddress;
		}

		/// <summary>
		/// Scales the control from its maximum size and keeps the bottom buttons and count label at
		/// fixed margins. For a scale of 0.8 by 0.8, the height is 364 and the width 540; the grid
		/// becomes 517 by 301 because it keeps the 23 and 63 pixel gaps between the control's and
		/// the grid's maximum sizes; Export sits at x 464 and Delete at x 383.
		/// </summary>
		public void SizeAndMove(SizeF ScaleFactor, Size ParentSize)
		{
			this.Height = (int)(this.MaximumSize.Height * ScaleFactor.Height);
			this.Width = (int)(this.MaximumSize.Width * ScaleFactor.Width);
			button1.Location = new Point(button1.Location.X, (Height - button1.Height) - 3);
			button3.Location = new Point(button3.Location.X, (Height - button3.Height) - 3);
			textBoxNumb.Location = new Point(textBoxNumb.Location.X, (Height - textBoxNumb.Height) - 10);
			label_count.Location = new Point(Width - label_count.Width - 14, label_count.Location.Y);
			buttonExportLog.Location = new Point(Width - buttonExportLog.Width - 14, (Height - buttonExportLog.Height) - 3);
			button2.Location = new Point(buttonExportLog.Location.X - button2.Width - 6, (Height - button2.Height) - 3);
			dataGridView1.Size = new Size(Width - (MaximumSize.Width - dataGridView1.MaximumSize.Width), Height - (MaximumSize.Height - dataGridView1.MaximumSize.Height));
			this.Update();
		}

		/// <summary>
		/// Equals the designed and maximum height of the control.
		/// </summary>
		public static int VerticalOffset
		{
			get { return 455; }
		}

		public void RefreshControl(string mode)
		{
		}

		/// <summary>
		/// Every read treats the string "----" as a failed read. Serial number, name, firmware
		/// version and, when needed, the KE value are required, and failing on them returns without
		/// downloading; model, flags and hot-water state fall back to defaults instead.
		/// </summary>
		public void ReadVar(bool Log_download_all)
		{
			string Result;

			UnitSerialNumber = _common.ReadSerialNumber('\r');
			if(UnitSerialNumber == "----") { UnitSerialNumber = _common.ReadSerialNumber('\u000C'); } //retry with multidrop terminator
			if(UnitSerialNumber == "----") { return; }

			UnitName = _common.ReadVariable("LS", "S", '\u000C', false);
			if(UnitName == "----") { UnitName = _common.ReadVariable("LS", "S", '\u000C', false); } //retry
			if(UnitName == "----") { return; }

			// The retry here uses the other terminator; an unreadable model falls back to 1.
			Result = _common.ReadVariable("D4", "I", '\r', false);
			if(Result == "----") { Result = _common.ReadVariable("D4", "I", '\u000C', false); } //retry
			if(Result == "----") { UnitModel = 1; } else { UnitModel = int.Parse(Result); }

			Result = _common.ReadVariable("SV", "I", '\u000C', false);
			if(Result == "----") { Result = _common.ReadVariable("SV", "I", '\u000C', false); } //retry
			if(Result == "----") { return; }
			NetworkFirmwareVersion = int.Parse(Result);

			// UnitFlags and ImpsPerkWh are only assigned on firmware 25 or later, and
			// HotwaterEnabled only on 29 or later; on older firmware they keep the values from a
			// previous call, which start as 0.
			if (NetworkFirmwareVersion >= 25)
			{
				Result = _common.ReadVariable("DF", "I", '\r', false);
				if (Result == "----") { Result = _common.ReadVariable("DF", "I", '\u000C', false); } //retry
				if (Result == "----") { UnitFlags = 0; } else { UnitFlags = int.Parse(Result); }

				// Flag bit 0x0001 means the parsers scale pulse counts by ImpsPerkWh, so that
				// value is required here.
				if ((UnitFlags & 0x0001) != 0)
				{
					Result = _common.ReadVariable("KE", "I", '\r', false);
					if (Result == "----") { Result = _common.ReadVariable("KE", "I", '\u000C', false); } //retry
					if (Result == "----") { return; }
					ImpsPerkWh = int.Parse(Result);
				}
			}

			if (NetworkFirmwareVersion >= 29)
			{
				Result = _common.ReadVariable("HE", "I", '\u000C', false);
				if (Result == "----") { Result = _common.ReadVariable("HE", "I", '\r', false); } //retry
				if (Result == "----") { HotwaterEnabled = 0; } else { HotwaterEnabled = int.Parse(Result); }
			}

			switch (logType)
			{
				case LogType.DailyLog:
					DownloadDailyLog(Log_download_all);
					break;
				case LogType.FiveMinuteLog:
					DownloadMinuteLog(Log_download_all);
					break;
				case LogType.EventLog:
					DownloadEventLog(Log_download_all);
					break;
			}
		}

		/// <summary>
		/// During a download the loop calls Application.DoEvents, so a click on this button is
		/// handled mid-download; at that point LogReading is true and the click only asks the loop
		/// to stop.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			if (LogReading)
			{
				LogStopReading = true;
				return;
			}
			ButtonsEnable(false);
			LogStopReading = false;
			LogReading = true;
			button1.Text = "Stop";
			// Re-enabled after ButtonsEnable(false) so it can act as the Stop button while the
			// other buttons stay disabled.
			button1.Enabled = true;
			try
			{
				// Any exception, including a FormatException from parsing device data, is
				// swallowed here; the state reset below still runs.
				ReadVar(true);
			}
			catch { }
			button1.Text = "Read All";
			LogReading = false;
			ButtonsEnable(true);
			LogStopReading = false;
		}

		/// <summary>
		/// A textbox value that is not an integer makes int.Parse throw, so the setting is not
		/// saved and ReadVar is not called.
		/// </summary>
		private void button3_Click(object sender, EventArgs e)
		{
			ButtonsEnable(false);
			try
			{
				if (textBoxNumb.Text != Settings.Default.LogsToDownload)
				{
					int.Parse(textBoxNumb.Text); //test the textbox value
					Settings.Default.LogsToDownload = textBoxNumb.Text;
					Settings.Default.Save();
				}
				ReadVar(false);
			}
			catch { }
			ButtonsEnable(true);
		}

		void ButtonsEnable(bool enable)
		{
			button1.Enabled = enable;
			button2.Enabled = enable;
			button3.Enabled = enable;
			buttonExportLog.Enabled = enable;
		}

		/// <summary>
		/// The limit check runs after a record is added, so at least one record is read; with
		/// LogsToDownload 20 and download-all off, the loop ends after the 20th record, and a value
		/// of 0 or less stops after the first.
		/// </summary>
		void DownloadEventLog(bool Log_download_all)
		{
			if (!_common._monitor.WriteVariable("LA", "", LogFileHexStr(), '\u000C')) { return; } //open log for reading

			List<EventLogRecord> ListLogRecord = new List<EventLogRecord>();
			// The loop also ends when a record cannot be read or parsed, so the list holds
			// whatever was read up to that point.
			label_count.Text = "";
			for (; ; )
			{
				EventLogRecord LogRecord = new EventLogRecord();
				if (!ReadEventLogRecord(LogRecord)) { break; }
				ListLogRecord.Add(LogRecord);
				label_count.Text = _common._config.getDisplayText("Downloading") + "... " + ListLogRecord.Count.ToString();
				if ((!Log_download_all && (ListLogRecord.Count >= int.Parse(Settings.Default.LogsToDownload))) || LogStopReading) { break; }
				Application.DoEvents(); //needed to update label_count.Text while downloading log
			}
			label_count.Text = ListLogRecord.Count.ToString() + " " + _common._config.getDisplayText("records");
			dataGridView1.DataSource = ListLogRecord;
		}

		/// <summary>
		/// Same loop as the event log, followed by column hiding for the daily record type.
		/// </summary>
		void DownloadDailyLog(bool Log_download_all)
		{
			if (!_common._monitor.WriteVariable("LA", "", LogFileHexStr(), '\u000C')) { return; } //open log for reading

			List<DailyLogRecord> ListLogRecord = new List<DailyLogRecord>();
			label_count.Text = "";
			for (; ; )
			{
				DailyLogRecord LogRecord = new DailyLogRecord();
				if (!ReadDailyLogRecord(LogRecord)) { break; }
				ListLogRecord.Add(LogRecord);
				label_count.Text = _common._config.getDisplayText("Downloading") + "... " + ListLogRecord.Count.ToString();
				if ((!Log_download_all && (ListLogRecord.Count >= int.Parse(Settings.Default.LogsToDownload))) || LogStopReading) { break; }
				Application.DoEvents(); //needed to update label_count.Text while downloading log
			}
			label_count.Text = ListLogRecord.Count.ToString() + " " + _common._config.getDisplayText("records");
			// Layout is suspended so binding and showing or hiding columns happen in one layout
			// pass.
			SuspendLayout();
			if (ListLogRecord.Count == 0)
			{
				dataGridView1.DataSource = null;
			}
			else
			{
				dataGridView1.DataSource = ListLogRecord;
				// Visibility is decided from the first row only: a property left null or empty
				// there, such as PowerMeter when flag bit 0x0001 is clear, hides that column for
				// every row.
				for (int c = 0; c < dataGridView1.ColumnCount; c++)
				{
					if ((dataGridView1.Rows[0].Cells[c].Value == null) || (dataGridView1.Rows[0].Cells[c].Value.ToString() == ""))
						dataGridView1.Columns[c].Visible = false;
					else
						dataGridView1.Columns[c].Visible = true;
				}
			}
			ResumeLayout();
		}

		/// <summary>
		/// Same loop and column hiding as the daily log, for five-minute records.
		/// </summary>
		void DownloadMinuteLog(bool Log_download_all)
		{
			if (!_common._monitor.WriteVariable("LA", "", LogFileHexStr(), '\u000C')) { return; } //open log for reading

			List<MinuteLogRecord> ListLogRecord = new List<MinuteLogRecord>();
			label_count.Text = "";
			for (; ; )
			{
				MinuteLogRecord LogRecord = new MinuteLogRecord();
				if (!ReadMinuteLogRecord(LogRecord)) { break; }
				ListLogRecord.Add(LogRecord);
				label_count.Text = _common._config.getDisplayText("Downloading") + "... " + ListLogRecord.Count.ToString();
				if ((!Log_download_all && (ListLogRecord.Count >= int.Parse(Settings.Default.LogsToDownload))) || LogStopReading) { break; }
				Application.DoEvents(); //needed to update label_count.Text while downloading log
			}
			label_count.Text = ListLogRecord.Count.ToString() + " " + _common._config.getDisplayText("records");
			SuspendLayout();
			if (ListLogRecord.Count == 0)
			{
				dataGridView1.DataSource = null;
			}
			else
			{
				dataGridView1.DataSource = ListLogRecord;
				for (int c = 0; c < dataGridView1.ColumnCount; c++)
				{
					if ((dataGridView1.Rows[0].Cells[c].Value == null) || (dataGridView1.Rows[0].Cells[c].Value.ToString() == ""))
						dataGridView1.Columns[c].Visible = false;
					else
						dataGridView1.Columns[c].Visible = true;
				}
			}
			ResumeLayout();
		}

		/// <summary>
		/// Returns the log selector sent with LA, LB and LD; an unmatched type yields an empty
		/// string.
		/// </summary>
		string LogFileHexStr()
		{
			string LogFileHex = "";
			switch (logType)
			{
				case LogType.DailyLog:
					LogFileHex = "0010";
					break;
				case LogType.FiveMinuteLog:
					LogFileHex = "0011";
					break;
				case LogType.EventLog:
					LogFileHex = "0012";
					break;
				default:
					break;
			}
			return (LogFileHex);
		}

		/// <summary>
		/// On a null reply, an end-of-log error code ends the loop at once; any other error gets
		/// one retry after 100 ms. A reply shorter than 24 characters makes Substring throw
		/// ArgumentOutOfRangeException and returns false.
		/// </summary>
		public bool ReadEventLogRecord(EventLogRecord record)
		{
			string Data = _common._monitor.ReadVariable("LB", LogFileHexStr(), '\u000C');
			if (Data == null)
			{
				if (_common._monitor.LastErrorCode == BaseProtocol.error_variable_end_of_log) { return false; }
				Thread.Sleep(100);
				Data = _common._monitor.ReadVariable("LB", LogFileHexStr(), '\u000C'); //retry
				if (Data == null) { return false; }
			}
			record.Date = "--/--/-- --:--:--";
			record.Events = "";
			try
			{
				// The first 8 hex characters are seconds since 1 Jan 2000; ToLocalTime treats that
				// unspecified-kind time as UTC. For example "00000E10" is 3600 seconds, 01:00 UTC
				// on that day.
				double dDate = uint.Parse(Data.Substring(0, 8), NumberStyles.HexNumber);
				DateTime dTime = new DateTime(2000, 1, 1);
				dTime = dTime.AddSeconds(dDate).ToLocalTime();
				record.Date = dTime.ToString();

				// Words 0 to 3 always come from the reply, words 4 and 5 only when it has at least
				// 32 characters, and words 6 and 7 only for two-MPP models; unread words stay 0
				// and add no events.
				int[] Alarms = { int.Parse(Data.Substring(8, 4), NumberStyles.HexNumber),
							  int.Parse(Data.Substring(12, 4), NumberStyles.HexNumber),
							  int.Parse(Data.Substring(16, 4), NumberStyles.HexNumber),
							  int.Parse(Data.Substring(20, 4), NumberStyles.HexNumber),
							  0, 0, 0, 0};
				if (Data.Length >= 32)
				{
					Alarms[4] = int.Parse(Data.Substring(24, 4), NumberStyles.HexNumber);
					Alarms[5] = int.Parse(Data.Substring(28, 4), NumberStyles.HexNumber);

					if (_common.has2MPP(UnitModel))
					{
						Alarms[6] = int.Parse(Data.Substring(32, 4), NumberStyles.HexNumber);
						Alarms[7] = int.Parse(Data.Substring(36, 4), NumberStyles.HexNumber);
					}
				}
				record.Events = GetAlarms(Alarms);
			}
			catch (ArgumentOutOfRangeException)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Expects at least 8 words and checks the low 16 bits of each. For alarms[0] equal to 5,
		/// bits 0 and 2 are set, so the result is the display texts of "Event100" and "Event102"
		/// joined by a comma with no space.
		/// </summary>
		private string GetAlarms(int[] alarms)
		{
			string str = "";
			bool bFirst = true;
			for (int i = 0; i < 8; i++)
			{
				for (int j = 0; j < 16; j++)
				{
					uint mask = (uint)(1 << j);
					if ((alarms[i] & mask) != 0)
					{
						if (!bFirst) { str += ","; } else { bFirst = false; }
						str += _common._config.getDisplayText(AlarmStrings[i, j]);
					}
				}
			}
			return (str);
		}

		/// <summary>
		/// Uses the same null-reply and retry handling as ReadEventLogRecord. Unlike the event and
		/// five-minute logs, the date is shown as a short date with no local-time conversion.
		/// </summary>
		public bool ReadDailyLogRecord(DailyLogRecord record)
		{
			string Data = _common._monitor.ReadVariable("LB", LogFileHexStr(), '\u000C');
			if (Data == null)
			{
				if (_common._monitor.LastErrorCode == BaseProtocol.error_variable_end_of_log) { return false; }
				Thread.Sleep(100);
				Data = _common._monitor.ReadVariable("LB", LogFileHexStr(), '\u000C'); //retry
				if (Data == null) { return false; }
			}
			record.Date = "--/--/-- --:--:--";
			record.EnergyToday = "";
			try
			{
				double dDate = uint.Parse(Data.Substring(0, 8), NumberStyles.HexNumber);
				record.Date = new DateTime(2000, 1, 1).AddSeconds(dDate).ToShortDateString();
				record.EnergyToday = BaseProtocol.Divide100_s(Data.Substring(8, 4));

				// The hex value is a count of minutes split into hours and minutes: 125 becomes
				// "2h 5m".
				int UnitHrsExporting = int.Parse(Data.Substring(16, 4), NumberStyles.HexNumber);
				int hExporting = UnitHrsExporting / 60;
				UnitHrsExporting = UnitHrsExporting % 60;
				record.HrsExporting = hExporting.ToString() + "h " + UnitHrsExporting.ToString() + "m";

				if ((UnitFlags & 0x0002) != 0)
				{
					record.SolarInsolation = BaseProtocol.Divide1_s(Data.Substring(12, 4));
				}

				if ((UnitFlags & 0x0001) != 0)
				{
					// ImpsPerkWh is held in tenths: with ImpsPerkWh 10000 the divisor is 1000, and
					// a reading of 2500 gives "2.50".
					double ImpsPerkWh_Power = ImpsPerkWh / 10.0;
					double ImpsReading = BaseProtocol.ToInteger(Data.Substring(20, 4));
					double logPowerMeter = ImpsReading / ImpsPerkWh_Power;
					record.PowerMeter = String.Format("{0:F2}", logPowerMeter);
				}
				if (HotwaterEnabled != 0)
				{
					record.HotwaterToday = BaseProtocol.Divide100_s(Data.Substring(24, 4));
					record.ExportedToday = BaseProtocol.Divide100_s(Data.Substring(28, 4));
					record.ImportedToday = BaseProtocol.Divide100_s(Data.Substring(32, 4));
				}
			}
			catch (ArgumentOutOfRangeException)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// The string fields are preset to empty so a record that fails partway through parsing has
		/// a placeholder date and blanks; PV2Volts, PV2Curr, Input2Power, DC2PcbTemp, HotwaterPower
		/// and GridPower are only set when their condition holds.
		/// </summary>
		public bool ReadMinuteLogRecord(MinuteLogRecord record)
		{
			string Data = _common._monitor.ReadVariable("LB", LogFileHexStr(), '\u000C');
			if (Data == null)
			{
				if (_common._monitor.LastErrorCode == BaseProtocol.error_variable_end_of_log) { return false; }
				Thread.Sleep(100);
				Data = _common._monitor.ReadVariable("LB", LogFileHexStr(), '\u000C'); //retry
				if (Data == null) { return false; }
			}
			record.Date = "--/--/-- --:--:--";
			record.OutputPower = "";
			record.OutputVolts = "";
			record.PVAVolts = "";
			record.PVACurr = "";
			record.InputPower = "";
			record.OutputCurr = "";
			record.ACFreq = "";
			record.ACInputDCVolts = "";
			record.ACPcbTemp = "";
			record.DCPcbTemp = "";
			record.OperState = "";
			record.Input1 = "";
			record.Input2 = "";
			record.Input3 = "";
			try
			{
				double dFiveMinutesAgo = uint.Parse(Data.Substring(0, 8), NumberStyles.HexNumber);
				record.Date = new DateTime(2000, 1, 1).AddSeconds(dFiveMinutesAgo).ToLocalTime().ToString();
				record.OutputPower = BaseProtocol.Divide1_s(Data.Substring(8, 4));
				record.OutputVolts = BaseProtocol.Divide10_s(Data.Substring(12, 4));
				record.PVAVolts = BaseProtocol.Divide10_s(Data.Substring(16, 4));
				record.PVACurr = BaseProtocol.Divide100_s(Data.Substring(20, 4));
				record.InputPower = BaseProtocol.Divide1_s(Data.Substring(24, 4));
				record.OutputCurr = BaseProtocol.Divide100_s(Data.Substring(28, 4));
				record.ACFreq = BaseProtocol.Divide10_s(Data.Substring(32, 4));
				record.ACInputDCVolts = BaseProtocol.Divide10_s(Data.Substring(36, 4));
				record.ACPcbTemp = BaseProtocol.Divide10_s(Data.Substring(40, 4));
				record.DCPcbTemp = BaseProtocol.Divide10_s(Data.Substring(44, 4));
				record.OperState = BaseProtocol.Divide1_s(Data.Substring(48, 4));
				if ((UnitFlags & 0x0001) != 0)
				{
					// Pulses per watt-hour divided by 12: with ImpsPerkWh 12000 the divisor is
					// 1.0, so a reading of 50 gives "50".
					double DigitalInputIMPperWh = (ImpsPerkWh / 1000.0) / 12.0;
					double lInput1 = BaseProtocol.ToInteger(Data.Substring(52, 4));
					lInput1 = lInput1 / DigitalInputIMPperWh;
					record.Input1 = String.Format("{0:F0}", lInput1);
				}
				if ((UnitFlags & 0x0002) != 0)
				{
					record.Input2 = BaseProtocol.Divide1_s(Data.Substring(56, 4));
				}
				if ((UnitFlags & 0x0004) != 0)
				{
					// The raw value is in tenths; with flag bit 0x0100 it is converted from
					// Celsius to Fahrenheit, so 250 becomes 25.0 and then 77.00.
					double lInput3 = BaseProtocol.ToInteger(Data.Substring(60, 4));
					lInput3 /= 10.0;
					if ((UnitFlags & 0x0100) != 0) { lInput3 = lInput3 / 5.0 * 9.0 + 32.0; }
					record.Input3 = String.Format("{0:F2}", lInput3);
				}
				// These fields sit at characters 64 to 79, so a shorter reply throws
				// ArgumentOutOfRangeException and the whole record is dropped.
				if (_common.has2MPP(UnitModel))
				{
					record.PV2Volts = BaseProtocol.Divide10_s(Data.Substring(64, 4));
					record.PV2Curr = BaseProtocol.Divide100_s(Data.Substring(68, 4));
					record.Input2Power = BaseProtocol.Divide1_s(Data.Substring(72, 4));
					record.DC2PcbTemp = BaseProtocol.Divide10_s(Data.Substring(76, 4));
				}
				if(HotwaterEnabled != 0)
				{
					record.HotwaterPower = BaseProtocol.Divide1_s(Data.Substring(80, 4));
					record.GridPower = BaseProtocol.Divide1_s(Data.Substring(84, 4));
				}
			}
			catch (ArgumentOutOfRangeException)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Only Yes sends the delete command; No and Cancel do nothing. The grid is not cleared
		/// afterwards.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			DialogResult Result = MessageBox.Show(_common._config.getDisplayText("Delete Log?"), _common._config.getDisplayText("Delete Log?"), MessageBoxButtons.YesNoCancel);
			if (Result == DialogResult.Yes)
			{
				if (!_common._monitor.WriteVariable("LD", "", LogFileHexStr(), '\u000C'))
					MessageBox.Show(_common._config.getDisplayText("Failed to delete log"));
			}
		}

		/// <summary>
		/// The text uses tab delimiters even though the dialog filter is CSV. The first line is the
		/// title, unit name and serial number, followed by a header row and one line per grid row.
		/// </summary>
		private void buttonExportLog_Click(object sender, EventArgs e)
		{
			string strFileName = "";
			char delimiter = (char)9; //TAB

			// DataSource is null before any download and after an empty daily or five-minute
			// download, so nothing is exported then.
			if (dataGridView1.DataSource == null) { return; }

			System.Text.StringBuilder sbLogFileText = new StringBuilder("", 1048576); //1MB init
			sbLogFileText.Append(_control.String1);
			sbLogFileText.Append(" - ");
			sbLogFileText.Append(UnitName);
			sbLogFileText.Append("  ");
			sbLogFileText.Append(UnitSerialNumber);
			sbLogFileText.Append("\r\n");

			//column headings
			for (int i = 0; i < dataGridView1.ColumnCount; i++)
			{
				//add serial number column to five minute log
				if (logType == LogType.FiveMinuteLog)
				{
					// Column Name is the bound property name, while HeaderText is its translation,
					// so this match uses the property name. The serial-number column is inserted
					// before Input1 whether or not Input1 is visible.
					if (dataGridView1.Columns[i].Name == "Input1") //just add it before input1
					{
						sbLogFileText.Append(delimiter);
						sbLogFileText.Append(_common._config.getDisplayText("Serial Number"));
					}
				}

				if (dataGridView1.Columns[i].Visible)
				{
					if (i != 0)
						sbLogFileText.Append(delimiter);
					sbLogFileText.Append(dataGridView1.Columns[i].HeaderText);
				}
			}
			//add serial number column to end of eventlog
			if (logType == LogType.EventLog)
			{
				sbLogFileText.Append(delimiter);
				sbLogFileText.Append(_common._config.getDisplayText("Serial Number"));
			}
			//data
			for (int r = 0; r < dataGridView1.RowCount; r++)
			{
				sbLogFileText.Append("\r\n");
				for (int c = 0; c < dataGridView1.ColumnCount; c++)
				{
					//add serial number column to five minute log
					if (logType == LogType.FiveMinuteLog)
					{
						if (dataGridView1.Columns[c].Name == "Input1") //just add it before input1
						{
							sbLogFileText.Append(delimiter);
							sbLogFileText.Append(UnitSerialNumber);
						}
					}

					if (dataGridView1.Columns[c].Visible)
					{
						if (c != 0)
							sbLogFileText.Append(delimiter);
						sbLogFileText.Append(dataGridView1.Rows[r].Cells[c].Value.ToString());
					}
				}
				//add serial number column to end of eventlog
				if (logType == LogType.EventLog)
				{
					sbLogFileText.Append(delimiter);
					sbLogFileText.Append(UnitSerialNumber);
				}
			}
			string dataCSV = sbLogFileText.ToString();

			// The file name follows the pattern serial_title_yyyyMMdd_HHmm.csv; the date part uses
			// the invariant culture.
			DateTime now = DateTime.Now;
			string dateStr;
			dateStr = String.Format(CultureInfo.InvariantCulture, "{0:yyyyMMdd}", now);
			string timeStr = String.Format("{0:HHmm}", now);
			saveFileDialog1.FileName = UnitSerialNumber + "_" + _control.String1 + "_" + dateStr + "_" + timeStr + ".csv";
			if (saveFileDialog1.ShowDialog() != DialogResult.Cancel)
			{
				try
				{
					strFileName = saveFileDialog1.FileName;
					// The dialog's own overwrite prompt is turned off, so this asks instead; OK
					// deletes the existing file and writes a new one, Cancel returns without
					// writing.
					if (File.Exists(strFileName))
					{
						//overwrite file?
						DialogResult result = MessageBox.Show(_common._config.getDisplayText("File already exists"), _common._config.getDisplayText("Overwrite?"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
						if (result == DialogResult.OK)
						{
							try
							{
								File.Delete(strFileName);
							}
							catch { }
							try
							{
								// Encoding.Unicode writes UTF-16 little-endian text with a
								// byte-order mark.
								File.WriteAllText(strFileName, dataCSV, Encoding.Unicode);
							}
							catch { MessageBox.Show(_common._config.getDisplayText("Can not save") + " " + strFileName); return; }
						}
						else
						{ //no overwrite
							return;
						}
					}
					else
					{ //file not exist
						File.WriteAllText(strFileName, dataCSV, Encoding.Unicode);
					}
				}
				catch { MessageBox.Show(_common._config.getDisplayText("Can not save") + " " + strFileName); }
			}
		}

		/// <summary>
		/// Runs for each column the grid generates when a record list is bound, replacing the
		/// header with the translated property name.
		/// </summary>
		private void dataGridView1_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
		{
			e.Column.HeaderText = _common._config.getDisplayText(e.Column.Name);
		}

		private void label_count_Click(object sender, EventArgs e)
		{

		}

		private void textBoxNumb_TextChanged(object sender, EventArgs e)
		{

		}

		private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{

		}
	}
}

/*
 * Lets the user view and set a device's time-zone offset, choosing it from a region and city list
 * or from the PC clock. SetUp localises the texts, places the control, loads Tz.txt into
 * RegionList sorted by region and city, and reads the current offset when auto-scan is on. The
 * region combo fills on its first mouse down. Choosing a region fills the city combo and selects
 * its first city, which puts that city's offset into the text box as h:m. Set parses the box with
 * mhtom and writes minutes to DT, and "Set to PC Offset" derives the minutes from the local clock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using TortaRia;


namespace Solar_Installer.CustomControls
{
    public class TimeZoneControl : UserControl
    {
        private ControlList _control;
        private Common _common;

        private IContainer components;
        private Button buttonRead;
        private Button buttonWrite;
        private Label labelRegion;
        private Label labelCity;
        private Label labelOffsetTZ;
        private TextBox textBoxTZoffset;
        private Label labelHM;
        private ComboBox comboBoxRegion;
        private ComboBox comboBoxCity;
        private Button buttonSetToPC;

        /// <summary>
        /// A city and its UTC offset in signed minutes, parsed from the h:m field of the file.
        /// </summary>
        public struct TZListStruct
        {
            public string City;
            public int UTCOffset;
        }
        /// <summary>
        /// RegionList[i] returns a copy of this struct, but TZList is a shared reference, so adding
        /// a city through the copy still reaches the stored list.
        /// </summary>
        public struct TZRegionStruct
        {
            public string Region;
            public List<TZListStruct> TZList;
        }

        public static int VerticalOffset
        {
            get
            {
                return 126;
            }
        }
        /// <summary>
        /// Indexes match comboBoxRegion items, because the combo is filled in list order after
        /// sorting; both selection handlers index this list with the combo indexes.
        /// </summary>
        private List<TZRegionStruct> RegionList = new List<TZRegionStruct>();

        public TimeZoneControl()
        {
            InitializeComponent();
        }

        public TimeZoneControl(Common common, GroupBox gb, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();

            gb.Controls.Add(this);

            _control.X = this.Left;
            _control.Y = this.Top;
        }

        public TimeZoneControl(Common common, TabPage tp, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();

            tp.Controls.Add(this);

            _control.X = this.Left;
            _control.Y = this.Top;
        }

        public TimeZoneControl(Common common, Form frm, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();

            frm.Controls.Add(this);

            _control.X = this.Left;
            _control.Y = this.Top;
        }

        public TimeZoneControl(Common common, Panel pnl, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();

            pnl.Controls.Add(this);

            _control.X = this.Left;
            _control.Y = this.Top;
        }

        public TimeZoneControl(Common common, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();

            _control.X = this.Left;
            _control.Y = this.Top;
        }

        public void SizeAndMove(SizeF ScaleFactor, Size ParentSize, int NextPosition)
        {
            if (ScaleFactor.Width < 1.0f)
            {
                if (this.Location.X >= 340) this.Location = new Point(0, NextPosition);
            }
            else
            {
                this.Location = new Point(_control.X, _control.Y);
            }
        }

        public void RefreshControl(string mode)
        {

            // Only "ignorecheckbox" reads; "check", "uncheck" and any other mode do nothing, since
            // this control has no checkbox.
            if (mode == "ignorecheckbox") readOffset();
        }

        public void SetUp()
        {
            labelRegion.Text = _common._config.getDisplayText("Region");
            comboBoxRegion.Text = _common._config.getDisplayText("Region");
            labelCity.Text = _common._config.getDisplayText("City");
            comboBoxCity.Text = _common._config.getDisplayText("City");
            labelOffsetTZ.Text = _common._config.getDisplayText("Time Zone Offset (UTC+)");
            buttonRead.Text = _common._config.getDisplayText("Refresh");
            buttonWrite.Text = _common._config.getDisplayText("Set");
            buttonSetToPC.Text = _common._config.getDisplayText("Set to PC Offset");

            this.Left = _control.X;
            this.Top = _control.Y;

            ReadTzFile();
            if (_common.mAutoScan) this.readOffset();
        }

        /// <summary>
        /// Each line is tab-separated as region, city and h:m offset, and a line starting with
        /// [CHECKSUM] ends the read. mhtom's result is ignored, so a bad offset leaves 0 minutes. A
        /// line with fewer than three fields throws, showing the message box and skipping the sorts
        /// for the lines already loaded.
        /// </summary>
        private void ReadTzFile()
        {
            try
            {
                int i;

                using (StreamReader tzfile = new StreamReader(Application.StartupPath + "\\Tz.txt"))
                while (!tzfile.EndOfStream)
                {
                    string readinfo = tzfile.ReadLine();
                    if (readinfo.StartsWith("[CHECKSUM]")) break;
                    
                    string[] token = readinfo.Split('\t');
                    TZListStruct tz = new TZListStruct();
                    tz.City = token[1];
                    int m = 0;
                    mhtom(token[2], ref m);
                    tz.UTCOffset = m;
                    // This is a linear search by region name. When no match is found, i equals
                    // Count and the new region is appended at index i, so the Add below targets
                    // the right region either way.
                    for (i = 0; i < RegionList.Count; i++)
                    {
                        if (RegionList[i].Region.Equals(token[0])) break;
                    }
                    if (i == RegionList.Count)
                    {
                        TZRegionStruct rTZ = new TZRegionStruct();
                        rTZ.Region = token[0];
                        rTZ.TZList = new List<TZListStruct>();

                        RegionList.Add(rTZ);
                    }
                    RegionList[i].TZList.Add(tz);
                }
                // Both sorts use the culture-sensitive string CompareTo.
                RegionList.Sort(delegate(TZRegionStruct r1, TZRegionStruct r2) { return r1.Region.CompareTo(r2.Region); });
                for (i = 0; i < RegionList.Count; i++)
                {
                    RegionList[i].TZList.Sort(delegate(TZListStruct t1, TZListStruct t2) { return t1.City.CompareTo(t2.City); });
                }
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show(_common._config.getDisplayText("Failed to Read the Time Zone File"));
            }


        }

        private void buttonWrite_Click(object sender, EventArgs e)
        {

            int o = 0;
            // Text that mhtom rejects only shows a message, and nothing is written.
            if (mhtom(textBoxTZoffset.Text, ref o) == true)
            {
                writeOffset(o);
            }
            else
            {
                MessageBox.Show(_common._config.getDisplayText("Invalid Timezone Offset"));
            }
        }

        private void buttonRead_Click(object sender, EventArgs e)
        {
            readOffset();
        }

        /// <summary>
        /// GetUtcOffset includes daylight saving, so an hour is removed during it. For example,
        /// UTC+2 in summer gives 120 - 60 = 60 minutes, shown as h:m through mtomh and then
        /// written.
        /// </summary>
        private void buttonSetToPC_Click(object sender, EventArgs e)
        {
            System.TimeZone localTZ = System.TimeZone.CurrentTimeZone;
            System.DateTime now = System.DateTime.Now;

            TimeSpan UTCspan = localTZ.GetUtcOffset(now);
            int o = (int) UTCspan.TotalMinutes;

            if (localTZ.IsDaylightSavingTime(now) == true) o -= 60;

            textBoxTZoffset.Text = _common.mtomh(o);

            writeOffset(o);
        }

        private void readOffset()
        {
            // This reads in "H:M" form, while writeOffset sends plain minutes as type "I".
            textBoxTZoffset.Text = _common.ReadVariable("DT", "H:M", '\r');
        }

        private void writeOffset(int TzOffset)
        {
            // A failed write is tried once more, and the second result is not checked.
            if (_common.WriteVariable("DT", "I", TzOffset.ToString(), '\r') == false)
            {
                _common.WriteVariable("DT", "I", TzOffset.ToString(), '\r');
            }
        }

        private void comboBoxRegion_MouseDown(object sender, MouseEventArgs e)
        {
            // Items are added only while the combo is empty, so the regions loaded once in SetUp
            // are listed a single time.
            if (comboBoxRegion.Items.Count == 0)
            {
                for (int i = 0; i < RegionList.Count; i++)
                {
                    comboBoxRegion.Items.Add(RegionList[i].Region);
                }
            }
        }

        /// <summary>
        /// Every region holds at least one city, because regions are created only when a city is
        /// added. Setting index 0 raises the city handler, which fills the offset box.
        /// </summary>
        private void comboBoxRegion_SelectedIndexChanged(object sender, EventArgs e)
        {
            comboBoxCity.Items.Clear();
            for (int i = 0; i < RegionList[comboBoxRegion.SelectedIndex].TZList.Count; i++)
            {
                comboBoxCity.Items.Add(RegionList[comboBoxRegion.SelectedIndex].TZList[i].City);
            }
            comboBoxCity.SelectedIndex = 0;
            comboBoxCity.Refresh();
        }

        private void comboBoxCity_SelectedIndexChanged(object sender, EventArgs e)
        {
            textBoxTZoffset.Text = _common.mtomh(RegionList[comboBoxRegion.SelectedIndex].TZList[comboBoxCity.SelectedIndex].UTCOffset);
        }

        /// <summary>
        /// Needs exactly two ':'-separated integers, hours -24..24 and minutes 0..59; m is
        /// untouched on failure. A negative hour makes the minutes negative too: "-3:30" gives -210
        /// and "5:45" gives 345. "-0:30" parses the hour as 0 and gives +30.
        /// </summary>
        internal static bool mhtom(string mh, ref int m)
        {
            int hour=0;
            int minute=0;

            string[] token = mh.Split(':');

            if (token.Length != 2)
            {
                return false;
            }

            try
            {
                hour = Int32.Parse(token[0]);
                minute = Int32.Parse(token[1]);
                if ((hour > 24) || (hour < -24))
                {
                    return false;
                }

                if ((minute >= 60) || (minute < 0))
                {
                    return false;
                }

                if (hour < 0) m = hour * 60 - minute;
                else m = hour * 60 + minute;

                return true;
            }
            catch
            {
                return false;
            }
        }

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
            this.buttonRead = new Button();
            this.buttonWrite = new Button();
            this.labelRegion = new Label();
            this.labelCity = new Label();
            this.labelOffsetTZ = new Label();
            this.textBoxTZoffset = new TextBox();
            this.labelHM = new Label();
            this.comboBoxRegion = new ComboBox();
            this.comboBoxCity = new ComboBox();
            this.buttonSetToPC = new Button();
            this.SuspendLayout();
            // 
            // buttonRead
            // 
            this.buttonRead.BackColor = SystemColors.Control;
            this.buttonRead.FlatStyle = FlatStyle.Popup;
            this.buttonRead.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.buttonRead.ForeColor = SystemColors.WindowText;
            this.buttonRead.Location = new Point(3, 97);
            this.buttonRead.Name = "buttonRead";
            this.buttonRead.Size = new Size(75, 23);
            this.buttonRead.TabIndex = 8;
            this.buttonRead.Text = "Read";
            this.buttonRead.UseVisualStyleBackColor = false;
            this.buttonRead.Click += new EventHandler(this.buttonRead_Click);
            // 
            // buttonWrite
            // 
            this.buttonWrite.BackColor = SystemColors.Control;
            this.buttonWrite.FlatStyle = FlatStyle.Popup;
            this.buttonWrite.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.buttonWrite.ForeColor = SystemColors.WindowText;
            this.buttonWrite.Location = new Point(100, 97);
            this.buttonWrite.Name = "buttonWrite";
            this.buttonWrite.Size = new Size(75, 23);
            this.buttonWrite.TabIndex = 9;
            this.buttonWrite.Text = "Set";
            this.buttonWrite.UseVisualStyleBackColor = false;
            this.buttonWrite.Click += new EventHandler(this.buttonWrite_Click);
            // 
            // labelRegion
            // 
            this.labelRegion.AutoSize = true;
            this.labelRegion.Location = new Point(14, 8);
            this.labelRegion.Name = "labelRegion";
            this.labelRegion.Size = new Size(41, 13);
            this.labelRegion.TabIndex = 10;
            this.labelRegion.Text = "Region";
            // 
            // labelCity
            // 
            this.labelCity.AutoSize = true;
            this.labelCity.Location = new Point(14, 35);
            this.labelCity.Name = "labelCity";
            this.labelCity.Size = new Size(24, 13);
            this.labelCity.TabIndex = 11;
            this.labelCity.Text = "City";
            // 
            // labelOffsetTZ
            // 
            this.labelOffsetTZ.AutoSize = true;
            this.labelOffsetTZ.Location = new Point(14, 62);
            this.labelOffsetTZ.Name = "labelOffsetTZ";
            this.labelOffsetTZ.Size = new Size(126, 13);
            this.labelOffsetTZ.TabIndex = 12;
            this.labelOffsetTZ.Text = "Time Zone Offset (UTC+)";
            // 
            // textBoxTZoffset
            // 
            this.textBoxTZoffset.Location = new Point(191, 59);
            this.textBoxTZoffset.Name = "textBoxTZoffset";
            this.textBoxTZoffset.Size = new Size(100, 20);
            this.textBoxTZoffset.TabIndex = 18;
            // 
            // labelHM
            // 
            this.labelHM.AutoSize = true;
            this.labelHM.Location = new Point(297, 62);
            this.labelHM.Name = "labelHM";
            this.labelHM.Size = new Size(24, 13);
            this.labelHM.TabIndex = 20;
            this.labelHM.Text = "h:m";
            // 
            // comboBoxRegion
            // 
            this.comboBoxRegion.FormattingEnabled = true;
            this.comboBoxRegion.Location = new Point(191, 5);
            this.comboBoxRegion.Name = "comboBoxRegion";
            this.comboBoxRegion.Size = new Size(121, 21);
            this.comboBoxRegion.TabIndex = 21;
            this.comboBoxRegion.Text = "Region";
            this.comboBoxRegion.SelectedIndexChanged += new EventHandler(this.comboBoxRegion_SelectedIndexChanged);
            this.comboBoxRegion.MouseDown += new MouseEventHandler(this.comboBoxRegion_MouseDown);
            // 
            // comboBoxCity
            // 
            this.comboBoxCity.FormattingEnabled = true;
            this.comboBoxCity.Location = new Point(191, 32);
            this.comboBoxCity.Name = "comboBoxCity";
            this.comboBoxCity.Size = new Size(121, 21);
            this.comboBoxCity.TabIndex = 22;
            this.comboBoxCity.Text = "City";
            this.comboBoxCity.SelectedIndexChanged += new EventHandler(this.comboBoxCity_SelectedIndexChanged);
            // 
            // buttonSetToPC
            // 
            this.buttonSetToPC.BackColor = SystemColors.Control;
            this.buttonSetToPC.FlatStyle = FlatStyle.Popup;
            this.buttonSetToPC.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.buttonSetToPC.ForeColor = SystemColors.WindowText;
            this.buttonSetToPC.Location = new Point(191, 97);
            this.buttonSetToPC.Name = "buttonSetToPC";
            this.buttonSetToPC.Size = new Size(101, 23);
            this.buttonSetToPC.TabIndex = 23;
            this.buttonSetToPC.Text = "Set to PC Offset";
            this.buttonSetToPC.UseVisualStyleBackColor = false;
            this.buttonSetToPC.Click += new EventHandler(this.buttonSetToPC_Click);
            // 
            // TimeZoneControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.buttonSetToPC);
            this.Controls.Add(this.comboBoxCity);
            this.Controls.Add(this.comboBoxRegion);
            this.Controls.Add(this.labelHM);
            this.Controls.Add(this.textBoxTZoffset);
            this.Controls.Add(this.labelOffsetTZ);
            this.Controls.Add(this.labelCity);
            this.Controls.Add(this.labelRegion);
            this.Controls.Add(this.buttonWrite);
            this.Controls.Add(this.buttonRead);
            this.Name = "TimeZoneControl";
            this.Size = new Size(326, 126);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

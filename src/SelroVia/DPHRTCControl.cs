/*
 * Shows and sets a device's real-time clock with a date-time picker and three buttons. The clock
 * is read and written as variable "CZ" through _common._monitor, as hex text holding an unsigned
 * count of seconds since 1 January 2000. Read_RTC1 turns that count into local time for the
 * picker, and the Set handler turns the picker's time back into a count. Captions and messages
 * come from _common._config display text, and each read or write outcome is reported through
 * _common.ShowStatusMessage.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TortaRia;
using Solar_Installer;

namespace SelroVia
{
    public class DPHRTCControl : UserControl
    {
        /// <summary>
        /// Holds the saved layout position: SetUp copies its X and Y onto this control, and the
        /// constructors write the position back after the control joins its parent.
        /// </summary>
        ControlList _control;
        Common _common;

        private IContainer components = null;
        private Button buttonControlRTC3;
        private Button buttonControlRTC2;
        private Button buttonControlRTC1;
        private DateTimePicker dateTimePicker1;

        public DPHRTCControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the shared objects before SetUp because SetUp reads both; the other parent
        /// constructors follow the same order and differ only in the container joined, and the last
        /// joins none.
        /// </summary>
        public DPHRTCControl(Common common, GroupBox gb, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            gb.Controls.Add(this);
            _control.X = this.Left;
            _control.Y = this.Top;
        }

        public DPHRTCControl(Common common, TabPage tp, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            tp.Controls.Add(this);
            _control.X = this.Left;
            _control.Y = this.Top;
        }

        public DPHRTCControl(Common common, Form frm, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            frm.Controls.Add(this);
            _control.X = this.Left;
            _control.Y = this.Top;
        }

        public DPHRTCControl(Common common, Panel pnl, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            pnl.Controls.Add(this);
            _control.X = this.Left;
            _control.Y = this.Top;
        }

        public DPHRTCControl(Common common, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            _control.X = this.Left;
            _control.Y = this.Top;
        }

        /// <summary>
        /// Below a horizontal scale of 1, a control whose left edge is at 340 or more moves to
        /// column 0 at NextPosition, so at 0.8 a control at x 400 goes to (0, NextPosition) while
        /// one at x 200 stays; at 1 or above it returns to the stored position.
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

        /// <summary>
        /// This is the only line that should user need to change to adjust the vertical
        /// layout of the entire design.
        /// </summary>
        public static int VerticalOffset
        {
            get
            {
                return 60;
            }
        }

        /// <summary>
        /// Only the mode "ignorecheckbox" rereads the clock; any other mode does nothing.
        /// </summary>
        public void RefreshControl(String mode)
        {
            if (mode == "ignorecheckbox")
            {
                Read_RTC1();
            }
        }

        public void SetUp()
        {
            buttonControlRTC1.Text = _common._config.getDisplayText("Refresh");
            buttonControlRTC2.Text = _common._config.getDisplayText("Set");
            buttonControlRTC3.Text = _common._config.getDisplayText("Set to PC Time");

            this.Left = _control.X;
            this.Top = _control.Y;

            // With auto-scan on, the clock is read during setup, before the control has been added
            // to its parent.
            if (_common.mAutoScan)
            {
                Read_RTC1();
            }
        }

        private void buttonControlRTC1_Click(object sender, EventArgs e)
        {
            Read_RTC1();
        }

        private void Read_RTC1()
        {
            string sReadClock;
            // Reads "CZ" with a carriage return as the reply terminator; a null or empty reply
            // counts as a failed read.
            sReadClock = _common._monitor.ReadVariable("CZ", null, '\r');
            if ((sReadClock == null) || (sReadClock == ""))
            {
                _common.ShowStatusMessage(_common._config.getDisplayText("Error - Failed to Read RTC"));
                return;
            }
            try
            {
				UInt32 date = 0;
                // For example, "0000003C" parses to 60 seconds, giving 00:01:00 on 1 January 2000.
                date = UInt32.Parse(sReadClock, System.Globalization.NumberStyles.HexNumber);

				double seconds = date;
				
				DateTime dt = new DateTime(2000, 1, 1);
				dt = dt.AddSeconds(seconds);

                // The base date has unspecified kind, which ToLocalTime treats as UTC, so the
                // device count is read as UTC and shown in the PC's zone.
                dateTimePicker1.Value = dt.ToLocalTime();
            }
            catch (ArgumentOutOfRangeException)
            {
                // An out-of-range date while converting or setting the picker is reported as the
                // clock being off.
                _common.ShowStatusMessage(_common._config.getDisplayText("RTC Read Failed, RTC appears off"));
                return;
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException)
            {
                // A reply that is not hex, or longer than eight hex digits, is no clock value.
                _common.ShowStatusMessage(_common._config.getDisplayText("Error - Failed to Read RTC"));
                return;
            }

            _common.ShowStatusMessage(_common._config.getDisplayText("RTC read Successful"));
        }

        private void buttonControlRTC2_Click(object sender, EventArgs e)
        {
            try
            {
				// The picker value is treated as local time and converted to UTC, undoing the
				// conversion in Read_RTC1, so a reread shows the same time.
				DateTime time = dateTimePicker1.Value.ToUniversalTime();
				DateTime reference = new DateTime(2000, 1, 1);
				TimeSpan difference = time.Subtract(reference);

				// One day, 86400 seconds, becomes "00015180"; a time before 2000 gives a negative
				// count, which Convert.ToUInt32 rejects, and the catch reports it as a write
				// failure.
				String tohex = String.Format("{0:X8}", Convert.ToUInt32(difference.TotalSeconds));

                if (_common._monitor.WriteVariable("CZ", null, tohex, '\r'))
                {
                    _common.ShowStatusMessage(_common._config.getDisplayText("RTC write Successful"));
                }
                else
                    _common.ShowStatusMessage(_common._config.getDisplayText("Error - Failed to Write RTC"));
            }
            catch
            {
                _common.ShowStatusMessage(_common._config.getDisplayText("Error - Failed to Write RTC"));
            }
        }

        private void buttonControlRTC3_Click(object sender, EventArgs e)
        {
            // Set to the PC Time and then set the RTC
            dateTimePicker1.Value = DateTime.Now;
            buttonControlRTC2_Click(sender, e);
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
        /// SetUp replaces these captions with display text; the picker uses up-down arrows instead
        /// of a drop-down calendar.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonControlRTC3 = new System.Windows.Forms.Button();
            this.buttonControlRTC2 = new System.Windows.Forms.Button();
            this.buttonControlRTC1 = new System.Windows.Forms.Button();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            // 
            // buttonControlRTC3
            // 
            this.buttonControlRTC3.BackColor = System.Drawing.SystemColors.Control;
            this.buttonControlRTC3.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonControlRTC3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.buttonControlRTC3.Location = new System.Drawing.Point(173, 33);
            this.buttonControlRTC3.Name = "buttonControlRTC3";
            this.buttonControlRTC3.Size = new System.Drawing.Size(114, 23);
            this.buttonControlRTC3.TabIndex = 8;
            this.buttonControlRTC3.Text = "Set to PC Time";
            this.buttonControlRTC3.UseVisualStyleBackColor = false;
            this.buttonControlRTC3.Click += new System.EventHandler(this.buttonControlRTC3_Click);
            // 
            // buttonControlRTC2
            // 
            this.buttonControlRTC2.BackColor = System.Drawing.SystemColors.Control;
            this.buttonControlRTC2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonControlRTC2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.buttonControlRTC2.Location = new System.Drawing.Point(94, 33);
            this.buttonControlRTC2.Name = "buttonControlRTC2";
            this.buttonControlRTC2.Size = new System.Drawing.Size(70, 23);
            this.buttonControlRTC2.TabIndex = 7;
            this.buttonControlRTC2.Text = "Set";
            this.buttonControlRTC2.UseVisualStyleBackColor = false;
            this.buttonControlRTC2.Click += new System.EventHandler(this.buttonControlRTC2_Click);
            // 
            // buttonControlRTC1
            // 
            this.buttonControlRTC1.BackColor = System.Drawing.SystemColors.Control;
            this.buttonControlRTC1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonControlRTC1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.buttonControlRTC1.Location = new System.Drawing.Point(16, 33);
            this.buttonControlRTC1.Name = "buttonControlRTC1";
            this.buttonControlRTC1.Size = new System.Drawing.Size(70, 23);
            this.buttonControlRTC1.TabIndex = 6;
            this.buttonControlRTC1.Text = "Read";
            this.buttonControlRTC1.UseVisualStyleBackColor = false;
            this.buttonControlRTC1.Click += new System.EventHandler(this.buttonControlRTC1_Click);
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CustomFormat = "MMMM d yyyy h:mm:ss tt";
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new System.Drawing.Point(16, 3);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.ShowUpDown = true;
            this.dateTimePicker1.Size = new System.Drawing.Size(271, 21);
            this.dateTimePicker1.TabIndex = 5;
            // 
            // DPHRTCControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonControlRTC3);
            this.Controls.Add(this.buttonControlRTC2);
            this.Controls.Add(this.buttonControlRTC1);
            this.Controls.Add(this.dateTimePicker1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "DPHRTCControl";
            this.Size = new System.Drawing.Size(299, 60);
            this.ResumeLayout(false);
        }
    }
}

/*
 * A user control that polls the unit through _common._monitor for a fixed number of samples. Each
 * reply becomes a tab-separated row of elapsed milliseconds, three converted axis readings and a
 * scaled interrupt value, and the finished text is kept for the Save button to write to a file.
 * The constructors share one sequence: store the shared objects, build the designer controls,
 * place the control at the position held in _control, attach it to the given parent, then copy the
 * final Left and Top back. SizeAndMove later uses that stored position to restore the layout.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Management;
using System.Diagnostics;

namespace Solar_Installer.CustomControls
{
    public partial class SerialLogging : UserControl
    {
        /// <summary>
        /// Holds the layout position: SetUp reads X and Y from it and the constructors write them
        /// back, so it must be non-null in every constructor except the parameterless one.
        /// </summary>
        private TortaRia.ControlList _control;
        private Common _common;
        
        /// <summary>
        /// Leaves _common and _control null, so Start_Click and the restore branch of SizeAndMove
        /// need one of the other constructors.
        /// </summary>
        public SerialLogging()
        {
            InitializeComponent();
        }

        public SerialLogging(Common common, GroupBox gb, TortaRia.ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            gb.Controls.Add(this);
            _control.X = this.Left;
            _control.Y = this.Top;
        }

        public SerialLogging(Common common, TabPage tp, TortaRia.ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            tp.Controls.Add(this);
            _control.X = this.Left;
            _control.Y = this.Top;
        }

        public SerialLogging(Common common, Form frm, TortaRia.ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            frm.Controls.Add(this);
            _control.X = this.Left;
            _control.Y = this.Top;
        }

        public SerialLogging(Common common, Panel pnl, TortaRia.ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            pnl.Controls.Add(this);
            _control.X = this.Left;
            _control.Y = this.Top;
        }

        public SerialLogging(Common common, TortaRia.ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            _control.X = this.Left;
            _control.Y = this.Top;
        }

        /// <summary>
        /// On a shrunken layout, only a control at X 340 or more moves, to the left edge at
        /// NextPosition; one left of 340 stays where it is. Any scale of 1 or more returns it to
        /// the position saved in _control.
        /// </summary>
        public void SizeAndMove(SizeF ScaleFactor, Size ParentSize, int NextPosition)
        {
            //when scaled down, controls beyond the original display width are moved to the next free position
            if (ScaleFactor.Width < 1)
            {
                //Move anything with an x location of 340 or more
                if (this.Location.X >= 340)
                    this.Location = new Point(0, NextPosition);
            }
            else
            {
                this.Location = new Point(_control.X, _control.Y);
            }
        }

        /// <summary>
        /// 254 - 6 = 248, the same as the control's designed height.
        /// </summary>
        public static int VerticalOffset { get { return (254)-6; } }
        public void RefreshControl(string mode)
        {
            //should do nothing in this case
        }

        public void SetUp()
        {
            this.Left = _control.X;
            this.Top = _control.Y;
        }

        /// <summary>
        /// Null until Start_Click finishes a run; buttonSave_Click writes whatever it holds at that
        /// moment.
        /// </summary>
        private string saveString;

        /// <summary>
        /// Polls the unit 500 times on the UI thread, so the panel is unresponsive until the run
        /// finishes. A short or missing reply ends the run, and the rows read before it replace any
        /// earlier run's log.
        /// </summary>
        private void Start_Click(object sender, EventArgs e)
        {
            int length = 500;
            StringBuilder sb = new StringBuilder("", 1048576);
            System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
            int i;
            string returnString;
            TimeSpan ts;

            // Header row; each data row below appends its five values in this column order, tab
            // separated and ending in a newline.
            sb.Append("time\tx\ty\tz\tinterupt\n");

            stopwatch.Start();
            for (i=0;i<length;i++)
            {
                returnString= _common._monitor.ReadVariable_Raw("11", "", '\r');
                if ((returnString == null) || (returnString.Length < 4))
                    break;

                // Time is taken after the reply arrives, so each row's stamp includes that read's
                // round trip.
                ts = stopwatch.Elapsed;

                sb.Append(ts.TotalMilliseconds.ToString());
                sb.Append("\t");
                // The reply must hold at least four characters: three axis bytes and an interrupt
                // byte.
                sb.Append(ConvertToG(returnString[0]).ToString());
                sb.Append("\t");
                sb.Append(ConvertToG(returnString[1]).ToString());
                sb.Append("\t");
                sb.Append(ConvertToG(returnString[2]).ToString());
                sb.Append("\t");
                // The interrupt character is used as its numeric code times 1000, e.g. a code of 1
                // gives 1000.
                sb.Append((returnString[3]*1000).ToString());
                sb.Append("\n");
            }
            stopwatch.Stop();
            saveString = sb.ToString();
            ts = stopwatch.Elapsed;
            // Milliseconds / 10 yields hundredths, so a run of 1,234 ms shows as 00:00:01.23.
            string elapsedTime = String.Format("{0:00}:{1:00}:{2:00}.{3:00}",
                ts.Hours, ts.Minutes, ts.Seconds,
                ts.Milliseconds / 10);
            richTextBox1.Text = elapsedTime;
            // i only stays below length when the loop broke, and it then equals both the index of
            // the bad reply and the number of rows kept.
            if (i < length)
                richTextBox1.Text += " - no valid reply at sample " + i.ToString();
        }

        /// <summary>
        /// Treats the character code as a signed byte and scales it by 18: 0x05 gives 90, while
        /// 0xFE becomes 254 - 256 = -2 and gives -36.
        /// </summary>
        private int ConvertToG(Char c)
        {
            int b = c;
            if (b > 0x7f) b = b - 256;
            b = b*18; // in 1/1000ths of g's
            return b;
        }

        //SaveFileDialog1
        private void buttonSave_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Processes pending window messages so the area behind the closed dialog can
                // repaint before the file write blocks the UI thread.
                Application.DoEvents();
                string file = saveFileDialog1.FileName;
                // Written as UTF-16 (Encoding.Unicode), replacing any existing file with that
                // name.
                File.WriteAllText(file, saveString, Encoding.Unicode);
                richTextBox1.Text = "Saved";
            }
            else
                richTextBox1.Text = "File can not be saved";

        }
    }
}

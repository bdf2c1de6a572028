/*
 * A user control that reads one device variable on demand. The variable name, data string and
 * address from the three top text boxes go to _common.ReadVariable together with the type stored
 * in _control, and the reply fills the multiline value box. Reads happen on the Read button, on
 * RefreshControl, and once at construction when _common.mAutoScan is set. Construction and
 * repositioning follow the same pattern: position from _control, add to the parent, write the
 * position back, and restore it from _control in SizeAndMove.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Management;

namespace Solar_Installer.CustomControls
{
    public partial class TestingControl : UserControl
    {
        private TortaRia.ControlList _control;
        private Common _common;
        
        /// <summary>
        /// Leaves _common and _control null; SetUp and the restore branch of SizeAndMove need a
        /// constructor that supplies them.
        /// </summary>
        public TestingControl()
        {
            InitializeComponent();
        }

        public TestingControl(Common common, GroupBox gb, TortaRia.ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            // SetUp runs after InitializeComponent because it may call ReadVar, which needs the
            // text boxes to exist.
            SetUp();
            gb.Controls.Add(this);
            _control.X = this.Left;
            _control.Y = this.Top;
        }

        public TestingControl(Common common, TabPage tp, TortaRia.ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            tp.Controls.Add(this);
            _control.X = this.Left;
            _control.Y = this.Top;
        }

        public TestingControl(Common common, Form frm, TortaRia.ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            frm.Controls.Add(this);
            _control.X = this.Left;
            _control.Y = this.Top;
        }

        public TestingControl(Common common, Panel pnl, TortaRia.ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            pnl.Controls.Add(this);
            _control.X = this.Left;
            _control.Y = this.Top;
        }

        public TestingControl(Common common, TortaRia.ControlList cont)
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


        public void RefreshControl(string mode)
        {
            ReadVar();
        }

        /// <summary>
        /// Draws nothing on the page and always returns true.
        /// </summary>
        public bool PrintControl(ref PrintPageEventArgs e, ref Rectangle baseRect)
        {
            return true;
        }
        public void SetUp()
        {
            this.Left = _control.X;
            this.Top = _control.Y;
            // Auto-scan performs one read at construction, before the control is attached to its
            // parent.
            if (_common.mAutoScan)
                ReadVar();
        }


        /// <summary>
        /// If either the variable box or the address box is empty, no read is made; returnString
        /// stays "" and the value box is cleared in normal colour. A failed read, whether thrown or
        /// returned as "----", turns the text red but leaves the previous value shown.
        /// </summary>
        public void ReadVar()
        {
            string returnString = "";
            try
            {
                if (textBox_Var.Text != null && textBox_Var.Text != "" &&
                    textBox_Addr.Text != null && textBox_Addr.Text != "")
                {
                    // The address box is parsed as a decimal number and sent as a single
                    // character, e.g. "12" becomes char 12. Non-numeric text throws and is marked
                    // as a failed read below.
                    returnString = _common.ReadVariable(textBox_Var.Text, textBox_Data.Text, _control.VarType, (char)int.Parse(textBox_Addr.Text), true);
                }
            }
            catch { returnString = "----"; }
            finally
            {
                if (returnString == "----")
                    textBox_Value.ForeColor = Color.Red;
                else
                {
                    textBox_Value.Text = returnString;
                    textBox_Value.ForeColor = SystemColors.WindowText;
                }
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            ReadVar();
        }


        public static int VerticalOffset { get { return 120; } }
    }
}

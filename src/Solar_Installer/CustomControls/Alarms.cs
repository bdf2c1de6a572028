/*
 * A WinForms user control that shows 16 or 32 alarm bits as coloured squares with text labels,
 * driven by a TortaRia.ControlList entry and values read through Common.ReadVariable. SetUp must
 * run after InitializeComponent, because it resizes groupBox1 and fills it with one or two columns
 * of squares and one label per alarm. RefreshControl calls CheckAlarms, which turns each reading
 * into a bitmask and colours each square red, yellow, green or dark. The two latch masks are
 * shared between CheckAlarms and clearLatched and build up seen bits while the Latch box is
 * ticked.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace Solar_Installer.CustomControls
{
    public partial class Alarms : UserControl
    {
        #region Variables

        /// <summary>
        /// Supplies the layout (X, Y, String1, Data) and the read parameters (Var, VarType,
        /// VarAddress); X and Y also hold the home position that SizeAndMove restores.
        /// </summary>
        private TortaRia.ControlList _control;
        private Common _common;

        // ARRAYS HOLDING THE INPUT STATUS BOXES
        public Panel[, ] AlarmPanels;
        // ARRAY HOLDING THE INPUT STATUS LABELS
        public Label[] AlarmLabels;

        /// <summary>
        /// Bit i is set once alarm i has been read as active while latching; latchedAlarms2 does
        /// the same for the second variable in Var, and clearLatched zeroes both.
        /// </summary>
        private uint latchedAlarms = 0;
        private uint latchedAlarms2 = 0;
        /// <summary>
        /// SetUp raises this to 32 for VarType "ULI"; it sizes both arrays and bounds every loop,
        /// so it must not change after SetUp has run.
        /// </summary>
        private int numberOfAlarms = 16;

        #endregion

        #region Construtor
        /// <summary>
        /// Builds only the designer layout; SetUp is not called here, so AlarmPanels and
        /// AlarmLabels stay null.
        /// </summary>
        public Alarms()
        {
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Writes Left and Top back to _control after the control is added, so the position the
        /// parent ends up with is what SizeAndMove restores later.
        /// </summary>
        public Alarms(Common common, GroupBox gb, TortaRia.ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            gb.Controls.Add(this);
            _control.X = Left;
            _control.Y = Top;
        }

        public Alarms(Common common, TabPage tp, TortaRia.ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            tp.Controls.Add(this);
            _control.X = Left;
            _control.Y = Top;
        }

        /// <summary>
        /// Unlike the other overloads, this one does not write Left and Top back to _control.X and
        /// _control.Y.
        /// </summary>
        public Alarms(Common common, Form frm, TortaRia.ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            frm.Controls.Add(this);
        }

        public Alarms(Common common, Panel pnl, TortaRia.ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            pnl.Controls.Add(this);
            _control.X = Left;
            _control.Y = Top;
        }

        public Alarms(Common common, Control ctrl, TortaRia.ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            ctrl.Controls.Add(this);
            _control.X = Left;
            _control.Y = Top;
        }

        /// <summary>
        /// Adds the control to no parent; the caller has to place it.
        /// </summary>
        public Alarms(Common common, TortaRia.ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            _control.X = Left;
            _control.Y = Top;
        }

        /// <summary>
        /// When the scale width is below 1, a control at X &gt;= 340 wraps to column 0 at
        /// NextPosition: X=400, scale 0.8, NextPosition 210 gives (0, 210). At scale 1 or above it
        /// returns to the stored X and Y.
        /// </summary>
        public void SizeAndMove(SizeF ScaleFactor, Size ParentSize, int NextPosition)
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
        /// "check" and "uncheck" only set checkBox1 and do not read. "ignorecheckbox", used by the
        /// context menu, always reads. Any other mode reads only while checkBox1 is ticked.
        /// </summary>
        public void RefreshControl(string mode)
        {
            if (mode == "check")
            {
                checkBox1.Checked = true;
            }
            else if (mode == "uncheck")
            {
                checkBox1.Checked = false;
            }
            else if (mode == "ignorecheckbox")
            {
                CheckAlarms();
            }
            else
            {
                if (checkBox1.Checked)
                {
                    CheckAlarms();
                }
            }
        }

        public void SetUp()
        {
            Left = _control.X;
            Top = _control.Y;

            // Adds 150 px for 32 alarms, which gives the 350 height that VerticalOffset reports
            // for "ULI".
            if (_control.VarType == "ULI")
            {
                buttonClear.Location = new Point(buttonClear.Location.X, buttonClear.Location.Y + 150);
                checkBoxLatched.Location = new Point(checkBoxLatched.Location.X, checkBoxLatched.Location.Y + 150);
                groupBox1.Height = 350;
                Height = 350;

                numberOfAlarms = 32;
            }
            
            // The fixed-length copy drops extra labels and leaves missing ones null: Data "A,B,C"
            // with 16 alarms leaves entries 3 to 15 null.
            String[] labelArray = new String[numberOfAlarms];
            String[] splitLabels = _control.Data.Split(',');
            Array.Copy(splitLabels, labelArray, Math.Min(splitLabels.Length, labelArray.Length));

            // Row 0 holds squares for the first variable; row 1 is filled only when Var holds a
            // comma-separated second variable.
            AlarmPanels = new Panel[2, numberOfAlarms];
            AlarmLabels = new Label[numberOfAlarms];

            groupBox1.Text = _control.String1;

            // CREATE INPUT BOXES WHICH CAN CHANGE COLOUR BASED ON INPUT STATUS
            int no = 0;
            int offset = 0;

            // i picks the left or right half and j the row, so alarm no = i*(n/2)+j and the left
            // half shows bits 0 to n/2-1. The y value is 22 + j*(Height-50)/(n/2), multiplied
            // before the integer divide: for height 200 and 16 alarms, j=3 gives 22+450/8 = 78.
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < (numberOfAlarms / 2); j++)
                {
                    // Reset for each row: the first square sits at x 12, a second at 26, and the
                    // label 14 px after the last square.
                    offset = 12;
                    AlarmPanels[0, no] = new Panel
                    {
                        BackColor = SystemColors.ControlDark,
                        Location = new Point(offset + (i * groupBox1.Width / 2), 22 + j * (groupBox1.Height -50) / (numberOfAlarms / 2)),
                        Size = new Size(12, 13)
                    };
                    groupBox1.Controls.Add(AlarmPanels[0, no]);

                    if (_control.Var.Contains(','))
                    {
                        offset += 14;
                        AlarmPanels[1, no] = new Panel
                        {
                            BackColor = SystemColors.ControlDark,
                            Location = new Point(offset + (i * groupBox1.Width / 2), 22 + j * (groupBox1.Height -50) / (numberOfAlarms / 2)),
                            Size = new Size(12, 13)
                        };
                        groupBox1.Controls.Add(AlarmPanels[1, no]);
                    }

                    offset += 14;
                    AlarmLabels[no] = new Label
                    {
                        AutoSize = true,
                        Location = new Point(offset + (i * groupBox1.Width / 2), 22 + j * (groupBox1.Height -50) / (numberOfAlarms / 2)),
                        Size = new Size(39, 13),
                        Text = labelArray[(i * (numberOfAlarms / 2)) + j]
                    };
                    groupBox1.Controls.Add(AlarmLabels[no]);
                    no++;
                }
            }
        }

        private void CheckAlarms()
        {
            string output = "";
            string output2 = "";
            // Both variables are read with the same VarType and VarAddress.
            if (_control.Var.Contains(','))
            {
                String[] var = _control.Var.Split(',');
                output = _common.ReadVariable(var[0], _control.VarType, _control.VarAddress);
                output2 = _common.ReadVariable(var[1], _control.VarType, _control.VarAddress);
            }
            else
            {
                output = _common.ReadVariable(_control.Var, _control.VarType, _control.VarAddress);
            }

            uint Alarms = 0;
            int i;
            uint mask;

            // "----" and an empty string count as no reading; then only latched bits show, in
            // yellow, and the rest turn ControlDark.
            if (output != "----" && output != "")
            {
                if (_control.VarType == "H")
                {
                    Alarms = (uint)Norsarix.DeviceAccess.BaseProtocol.ToIntegerU(output);
                }
                else
                {
                    // A reading that is not an unsigned integer throws from uint.Parse and leaves
                    // the squares unchanged.
                    Alarms = uint.Parse(output);
                }

                // The latch is ORed in before colouring, so a bit shows red while active and
                // yellow once it drops: reading 0101 then 0001 leaves bit 2 yellow and bit 0 red.
                if (checkBoxLatched.Checked)
                {
                    latchedAlarms |= Alarms;
                }

                // Only the low numberOfAlarms bits are shown; with 16 alarms, bits 16 to 31 of the
                // value are ignored.
                for (i = 0; i < numberOfAlarms; i++)
                {
                    mask = (uint)1 << i;
                    if ((Alarms & mask) == mask)
                    {
                        AlarmPanels[0, i].BackColor = System.Drawing.Color.Red;
                    }
                    else if ((latchedAlarms & mask) == mask)
                    {
                        AlarmPanels[0, i].BackColor = System.Drawing.Color.Yellow;
                    }
                    else
                    {
                        AlarmPanels[0, i].BackColor = System.Drawing.Color.LimeGreen;
                    }
                }
            }
            else
            {
                for (i = 0; i < numberOfAlarms; i++)
                {
                    mask = (uint)1 << i;
                    if ((latchedAlarms & mask) == mask)
                    {
                        AlarmPanels[0, i].BackColor = System.Drawing.Color.Yellow;
                    }
                    else
                    {
                        AlarmPanels[0, i].BackColor = System.Drawing.SystemColors.ControlDark;
                    }
                }
            }

            // Repeats the first variable's logic for row 1, with latchedAlarms2.
            if (_control.Var.Contains(','))
            {
                Alarms = 0;
                if (output2 != "----"  && output2 != "")
                {
                    if (_control.VarType == "H")
                    {
                        Alarms = (uint)Norsarix.DeviceAccess.BaseProtocol.ToIntegerU(output2);
                    }
                    else
                    {
                        Alarms = uint.Parse(output2);
                    }

                    if (checkBoxLatched.Checked)
                    {
                        latchedAlarms2 |= Alarms;
                    }

                    for (i = 0; i < numberOfAlarms; i++)
                    {
                        mask = (uint)1 << i;
                        if ((Alarms & mask) == mask)
                        {
                            AlarmPanels[1, i].BackColor = System.Drawing.Color.Red;
                        }
                        else if ((latchedAlarms2 & mask) == mask)
                        {
                            AlarmPanels[1, i].BackColor = System.Drawing.Color.Yellow;
                        }
                        else
                        {
                            AlarmPanels[1, i].BackColor = System.Drawing.Color.LimeGreen;
                        }
                    }
                }
                else
                {
                    for (i = 0; i < numberOfAlarms; i++)
                    {
                        mask = (uint)1 << i;
                        if ((latchedAlarms2 & mask) == mask)
                        {
                            AlarmPanels[1, i].BackColor = System.Drawing.Color.Yellow;
                        }
                        else
                        {
                            AlarmPanels[1, i].BackColor = System.Drawing.SystemColors.ControlDark;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the height a container must leave for this control, matching the heights SetUp
        /// uses: 350 for "ULI", otherwise the designer's 200.
        /// </summary>
        public static int VerticalOffset(String type)
        {
            if (type == "ULI")
            {
                return 350;
            }
            return 200;
        }

        private void refreshAlarmsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RefreshControl("ignorecheckbox");
        }

        private  void buttonClear_Click(object sender, EventArgs e)
        {
            clearLatched();
        }

        /// <summary>
        /// Unticking the box also drops every latched bit; ticking it only changes the caption.
        /// </summary>
        private void checkBoxLatched_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxLatched.Checked)
            {
                checkBoxLatched.Text = "Latched";
            }
            else
            {
                checkBoxLatched.Text = "Latch";
                clearLatched();
            }
        }

        /// <summary>
        /// Only yellow squares turn dark; red and green squares keep their colour until the next
        /// CheckAlarms.
        /// </summary>
        private void clearLatched()
        {
            int i;
            for (i = 0; i < numberOfAlarms; i++)
            {
                if (AlarmPanels[0, i].BackColor == System.Drawing.Color.Yellow)
                {
                    AlarmPanels[0, i].BackColor = System.Drawing.SystemColors.ControlDark;
                }
            }

            if (_control.Var.Contains(','))
            {
                for (i = 0; i < numberOfAlarms; i++)
                {
                    if (AlarmPanels[1, i].BackColor == System.Drawing.Color.Yellow)
                    {
                        AlarmPanels[1, i].BackColor = System.Drawing.SystemColors.ControlDark;
                    }
                }
            }

            latchedAlarms = 0;
            latchedAlarms2 = 0;
        }
    }
}

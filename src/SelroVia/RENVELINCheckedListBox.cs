/*
 * Shows one numeric variable as a list of check boxes, one per bit, and reads or writes it through
 * Common. SetUp builds the items from the comma-separated Data of the ControlList and records in
 * indexMap which bit each item stands for. ReadVar turns a read value into check states through
 * that map, and button1_Click packs the checked items back into a number and writes it. Any change
 * to an item shows the SET button, and a read or a successful write hides it again. RefreshControl
 * lets a parent drive reading, with the small check box acting as this control's scan switch.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TortaRia;
using Solar_Installer;

namespace SelroVia
{
    public partial class RENVELINCheckedListBox : UserControl
    {
        ControlList _control;
        Common _common = null;

        /// <summary>
        /// Maps each list item index to its bit position in the variable. It has 16 entries, so
        /// SetUp only turns split positions 0 to 15 into items.
        /// </summary>
        int[] indexMap = new int[16];

        /// <summary>
        /// No SetUp runs here, so _control and _common stay unset and the list stays empty.
        /// </summary>
        public RENVELINCheckedListBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// SetUp places the control from _control before gb adds it. Left and Top are then copied
        /// back to _control.X and Y, which SizeAndMove uses to restore the place.
        /// </summary>
        public RENVELINCheckedListBox(Common common, GroupBox gb, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            gb.Controls.Add(this);

            toolStripMenuItem1.Text = _common._config.getDisplayText("ReadValue");
            toolStripMenuItem2.Text = _common._config.getDisplayText("WriteValue");

            _control.X = this.Left;
            _control.Y = this.Top;

        }



        public RENVELINCheckedListBox(Common common, TabPage tp, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            tp.Controls.Add(this);

            toolStripMenuItem1.Text = _common._config.getDisplayText("ReadValue");
            toolStripMenuItem2.Text = _common._config.getDisplayText("WriteValue");

            _control.X = this.Left;
            _control.Y = this.Top;

        }

        public RENVELINCheckedListBox(Common common, Form frm, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            frm.Controls.Add(this);

            toolStripMenuItem1.Text = _common._config.getDisplayText("ReadValue");
            toolStripMenuItem2.Text = _common._config.getDisplayText("WriteValue");

            _control.X = this.Left;
            _control.Y = this.Top;

        }

        public RENVELINCheckedListBox(Common common, Panel pnl, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            pnl.Controls.Add(this);

            toolStripMenuItem1.Text = _common._config.getDisplayText("ReadValue");
            toolStripMenuItem2.Text = _common._config.getDisplayText("WriteValue");

            _control.X = this.Left;
            _control.Y = this.Top;

        }

        /// <summary>
        /// Builds the control without adding it to any parent.
        /// </summary>
        public RENVELINCheckedListBox(Common common, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();

            toolStripMenuItem1.Text = _common._config.getDisplayText("ReadValue");
            toolStripMenuItem2.Text = _common._config.getDisplayText("WriteValue");

            _control.X = this.Left;
            _control.Y = this.Top;

        }



        /// <summary>
        /// Equals the control's designed height of 70.
        /// </summary>
        public static int VerticalOffset
        {
            get
            {
                return 70;
            }
        }

        /// <summary>
        /// Only controls placed at an X of 340 or more move. When scaled narrower, such a control
        /// is pulled to the left edge at NextPosition so it stacks below the previous one;
        /// otherwise it goes back to its stored place. A control with X below 340 keeps its place
        /// in both cases.
        /// </summary>
        public void SizeAndMove(SizeF ScaleFactor, Size ParentSize, int NextPosition)
        {
            if ((ScaleFactor.Width < 1.0f) && (_control.X >= 340))
            {
                this.Location = new Point(0, NextPosition); 
            }
            else if (_control.X >= 340)
            {
                this.Location = new Point(_control.X, _control.Y);
            }
  

        }

        /// <summary>
        /// "check" and "uncheck" only set the scan check box and read nothing. Any other mode reads
        /// only if it is "ignorecheckbox" or the scan box is checked, so "scan" with the box
        /// cleared does nothing.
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
            else if ((mode == "ignorecheckbox") || (checkBox1.Checked))
            {
                ReadVar();
            }
        }

        public void SetUp()
        {
            int t = 0;
            // Empty entries are skipped but still use up a bit: Data "A,,B" gives item A on bit 0
            // and item B on bit 2, so indexMap[0] is 0 and indexMap[1] is 2.
            var split = _control.Data.Split(',');
            for (int i = 0; i < split.Length; i++)
            {
                if (split[i] != "")
                {
                    if (i >= indexMap.Length) break;
                    indexMap[t++] = i;
                    checkedListBox1.Items.Add(split[i]);
                }
            }

            this.Left = _control.X;
            this.Top = _control.Y;

            label1.Text = _control.String1;

            if (MainApp.ScanningEnabled)
            {
                checkBox1.Visible = true;
            }

            // With auto scan on, the value is read at once, whatever the scan box shows.
            if (_common.mAutoScan)
            {
                RefreshControl("ignorecheckbox");
            }

        }

        /// <summary>
        /// Each item takes the state of its bit: a read of 5 checks items on bits 0 and 2 and
        /// unchecks one on bit 1. An exception in the loop is dropped, leaving the items already
        /// set as they are.
        /// </summary>
        private void ReadVar()
        {
            string val = "";
            val = _common.ReadVariable(_control.Var, _control.VarType, _control.VarAddress);
            // A null, "----" or non-numeric value means no reading, and every item is set to
            // Indeterminate.
            int intVal;
            if ((val != null) && (val != "----") && int.TryParse(val, out intVal))
            {
                try
                {
                    for (int i = 0; i < checkedListBox1.Items.Count; i++)
                    {
                        if (((intVal >> indexMap[i]) & 1) == 1)
                        {
                            checkedListBox1.SetItemCheckState(i, CheckState.Checked);
                        }
                        else
                        {
                            checkedListBox1.SetItemCheckState(i, CheckState.Unchecked);
                        }
                    }
                }
                catch
                {

                }

            }
            else
            {
                for (int i = 0; i < checkedListBox1.Items.Count; i++)
                {
                    checkedListBox1.SetItemCheckState(i, CheckState.Indeterminate);
                }
            }

            // Setting the states raises ItemCheck, which shows SET; hiding it after the loop marks
            // the list as matching the value just read.
            button1.Visible = false;

            return;
        }

        /// <summary>
        /// Any change, whether from the user or from ReadVar, shows the SET button.
        /// </summary>
        private void checkedListBox1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            button1.Visible = true;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Disabled while the write runs; every path out of the method enables it again.
            button1.Enabled = false;

            int val = 0;
            CheckedListBox.CheckedIndexCollection indices = checkedListBox1.CheckedIndices;
            // CheckedIndices also holds Indeterminate items, whose bits a failed read left
            // unknown, so nothing is written until each of them is set. For example, checked
            // items on bits 0 and 2 give 5.
            foreach(int i in indices)
            {
                if (checkedListBox1.GetItemCheckState(i) == CheckState.Indeterminate)
                {
                    _common.ShowStatusMessage("WriteFail", 00);
                    button1.Enabled = true;
                    return;
                }
                val |= (1 << indexMap[i]);
            }

            // SET is hidden only when the write succeeds, so after a failure it stays for another
            // try.
            if (_common.WriteVariable(_control.Var, _control.VarType, val.ToString(), _control.VarAddress))
            {
                button1.Visible = false;
            }

            button1.Enabled = true;
        }

        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        /// <summary>
        /// Read Value reads at once; Write Value runs the SET logic even while the SET button is
        /// hidden.
        /// </summary>
        private void contextMenuStrip1_Click(object sender, EventArgs e)
        {
            if (toolStripMenuItem1.Selected)
            {
                ReadVar();

            }
            if (toolStripMenuItem2.Selected)
            {
                button1_Click(sender, e);

            }
        }

        /// <summary>
        /// Enter toggles the selected item; an Indeterminate item goes to Unchecked, not Checked.
        /// </summary>
        private void checkedListBox1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r' && checkedListBox1.SelectedIndex >= 0)
            {
                if (checkedListBox1.GetItemCheckState(checkedListBox1.SelectedIndex) == CheckState.Unchecked)
                {
                    checkedListBox1.SetItemCheckState(checkedListBox1.SelectedIndex, CheckState.Checked);
                }
                else
                {
                    checkedListBox1.SetItemCheckState(checkedListBox1.SelectedIndex, CheckState.Unchecked);
                }
            }
        }


    }
}

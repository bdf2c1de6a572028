/*
 * Shows one device variable, described by a ControlList entry, in a large text box with a caption
 * and a unit label, and reads or writes it through the shared Common object. Each constructor
 * stores Common and ControlList, builds the child controls, runs SetUp, optionally adds itself to
 * a container, and then copies its position back into the ControlList. Editing the text turns it
 * red and shows the "W" button. A successful write or any read puts back green text and hides the
 * button. The static ReadVar and WriteVar hold the device logic and take the text box and button
 * as parameters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TortaRia;

namespace Solar_Installer.CustomControls
{
    public class LargeVariable : UserControl
    {
        /// <summary>
        /// Holds the layout and the variable description. SetUp reads X and Y from it, the
        /// constructors write them back, and SizeAndMove restores them.
        /// </summary>
        private ControlList _control;
        private Common _common;

        private IContainer components;
        private TextBox textBox1;
        private Label label3;
        private Label label1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private CheckBox checkBox1;
        private Button button1;
        
        /// <summary>
        /// A fixed row height of 60 pixels, six more than the 54-pixel designed height of the
        /// control.
        /// </summary>
        public static int VerticalOffset
        {
            get
            {
                return 60;
            }
        }

        /// <summary>
        /// _common and _control stay null here, so SetUp, ReadVar and WriteVar need one of the
        /// other constructors.
        /// </summary>
        public LargeVariable()
        {
            InitializeComponent();
            button1.Visible = false;
            textBox1.ForeColor = Color.DarkGreen;
        }

        /// <summary>
        /// The menu texts are set after SetUp, replacing the designer defaults. X and Y are then
        /// copied back from Left and Top, which SetUp took from _control.
        /// </summary>
        public LargeVariable(Common common, GroupBox gb, ControlList cont)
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

        public LargeVariable(Common common, TabPage tp, ControlList cont)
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

        public LargeVariable(Common common, Form frm, ControlList cont)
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

        public LargeVariable(Common common, Panel pnl, ControlList cont)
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
        /// No parent is attached here, so the caller must add the control to a container itself.
        /// </summary>
        public LargeVariable(Common common, ControlList cont)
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
        /// With a width factor below 1, a control at X 340 or more moves to the left edge of row
        /// NextPosition; for example, X 400 goes to (0, NextPosition) while X 10 stays put. With a
        /// factor of 1 or more, it goes back to the stored X,Y.
        /// </summary>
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
            // Any mode other than "check" or "uncheck" reads only while the box is ticked, except
            // "ignorecheckbox", which reads regardless.
            if (mode == "check") checkBox1.Checked = true;       // Used to Select All checkboxes for retrieving info from the device
            else if (mode == "uncheck") checkBox1.Checked = false;
            else if (mode == "ignorecheckbox" || checkBox1.Checked)
            {
                ReadVar();

                // Setting the text during a read fires TextChanged, which marks the box as edited,
                // so the clean state is put back afterwards; without a read an edit stays marked.
                button1.Visible = false;
                textBox1.ForeColor = Color.DarkGreen;
            }
        }

        /// <summary>
        /// Positions and labels the control from _control. SubType "D" widens the box 50 pixels to
        /// the left, so Left goes 183 to 133 and Width goes 109 to 159, keeping the right edge at
        /// 292.
        /// </summary>
        public void SetUp()
        {
            this.Left = _control.X;
            this.Top = _control.Y;

            label1.Text = _control.String1;
            label3.Text = _control.String3;

            if (_control.SubType == "D")
            {
                textBox1.Left -= 50;
                textBox1.Width += 50;
            }

            // An auto-scan read is skipped for variable names beginning "R_". The read fires
            // TextChanged, so the green clean state is set again just below.
            if (_common.mAutoScan && !_control.Var.StartsWith("R_")) ReadVar();

            button1.Visible = false;
            textBox1.ForeColor = Color.DarkGreen;
            // ReadType "R" makes the box read-only and shows its text in black instead of green.
            if (_control.ReadType == "R")
            {
                textBox1.ForeColor = Color.Black;
                textBox1.ReadOnly = true;
            }
        }

        public void ReadVar()
        {
            ReadVar(_common, _control, textBox1);
        }

        /// <summary>
        /// Shared with RENVELINTextEdit, the normal-size sibling.
        /// For "Custom", VarType chooses how to read. NM is read as type "IP". A PM value of 0
        /// shows as "Disabled". A Be value of 32767 shows as "----". Other types pass "Custom" on
        /// as the variable name.
        /// </summary>
        internal static void ReadVar(Common _common, ControlList _control, TextBox textBox1)
        {
            if (_control.Var == "Custom")
            {
                string val;

                switch (_control.VarType)
                {
                    case "SN":
                        textBox1.Text = _common.ReadSerialNumber();
                        break;

                    case "SV":
                        textBox1.Text = _common.ReadSoftwareVersion(_control.VarAddress);
                        break;

                    case "NM":
                        textBox1.Text = _common.ReadVariable(_control.VarType, "IP", _control.VarAddress);
                        break;

                    case "PM":
                        val = _common.ReadVariable(_control.VarType, "I", _control.VarAddress);
                        if (val == "0") textBox1.Text = "Disabled";
                        else textBox1.Text = val;
                        break;

                    case "Be":
                        val = _common.ReadVariable(_control.VarType, "I", _control.VarAddress);
                        if(val=="32767") textBox1.Text = "----";
                        else textBox1.Text = val;
                        break;

                    default:
                        textBox1.Text = _common.ReadVariable(_control.Var, _control.VarType, _control.VarAddress);
                        break;
                }
            }
            else textBox1.Text = _common.ReadVariable(_control.Var, _control.VarType, _control.VarAddress);
        }

        /// <summary>
        /// The box grows or shrinks to the left, keeping its right edge in place, as SubType "D"
        /// widens it in SetUp.
        /// </summary>
        public void setBoxWidth(int width)
        {
            // For example, a width of 159 from 109 gives an offset of 50, so Left moves from 183
            // to 133 and the right edge stays at 292.
            int offset = width - textBox1.Width;

            textBox1.Width = width;
            textBox1.Left -= offset;
        }

        public void WriteVar()
        {
            WriteVar(_common, _control, textBox1, button1);
        }

        /// <summary>
        /// Under "Custom", only SN, NM and PM are written; any other custom VarType writes nothing
        /// and leaves the box red with W showing. A failed write leaves the same edited state.
        /// </summary>
        internal static void WriteVar(Common _common, ControlList _control, TextBox textBox1, Button button1)
        {
            if (_control.Var == "Custom")
            {
                string val;

                switch (_control.VarType)
                {
                    case "SN":
                        if (_common.WriteSerialNumber(textBox1.Text))
                        {
                            button1.Visible = false;
                            textBox1.ForeColor = Color.DarkGreen;
                        }
                        break;

                    case "NM":
                        if (_common.WriteMACAddress(textBox1.Text))
                        {
                            button1.Visible = false;
                            textBox1.ForeColor = Color.DarkGreen;
                        }
                        break;

                    case "PM":
                        val = textBox1.Text;
                        // "Disabled" in any letter case is sent as 0, reversing the mapping
                        // ReadVar applies to PM.
                        if (val.ToUpper() == "DISABLED") val = "0";
                        if (_common.WriteVariable("PM", "I", val, _control.VarAddress))
                        {
                            button1.Visible = false;
                            textBox1.ForeColor = Color.DarkGreen;
                        }
                        break;
                }
            }
            else if (_common.WriteVariable(_control.Var, _control.VarType, textBox1.Text, _control.VarAddress))
            {
                button1.Visible = false;
                textBox1.ForeColor = Color.DarkGreen;
            }
        }

        /// <summary>
        /// Any text change, including one made by a read, marks the value as edited until a read or
        /// write resets it.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            button1.Visible = true;
            textBox1.ForeColor = Color.Red;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            WriteVar();
        }

        private void textBox1_MouseDown(object sender, MouseEventArgs e)
        {
            // Selecting everything on mouse down lets typing replace the whole value.
            textBox1.SelectAll();
        }

        /// <summary>
        /// A single Click handler serves the whole menu, and the Selected state of each item
        /// decides which action runs. A read resets the edited state the same way RefreshControl
        /// does.
        /// </summary>
        private void contextMenuStrip1_Click(object sender, EventArgs e)
        {
            if (toolStripMenuItem1.Selected)
            {
                ReadVar();
                button1.Visible = false;
                textBox1.ForeColor = Color.DarkGreen;
            }
            
            if (toolStripMenuItem2.Selected)
            {
                button1_Click(sender, e);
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

        /// <summary>
        /// The designer defaults for the caption, unit and menu texts are replaced in SetUp and the
        /// constructors. The checkbox and the W button share the column at X 297.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.textBox1 = new TextBox();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripMenuItem();
            this.label3 = new Label();
            this.label1 = new Label();
            this.checkBox1 = new CheckBox();
            this.button1 = new Button();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.ContextMenuStrip = this.contextMenuStrip1;
            this.textBox1.Font = new Font("Microsoft Sans Serif", 22F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.textBox1.Location = new Point(183, 4);
            this.textBox1.Margin = new Padding(3, 4, 3, 4);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(109, 41);
            this.textBox1.TabIndex = 21;
            this.textBox1.TextChanged += new EventHandler(this.textBox1_TextChanged);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                this.toolStripMenuItem1,
                this.toolStripMenuItem2});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(130, 48);
            this.contextMenuStrip1.Click += new EventHandler(this.contextMenuStrip1_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(129, 22);
            this.toolStripMenuItem1.Text = "Read Value";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new Size(129, 22);
            this.toolStripMenuItem2.Text = "Write Value";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(298, 25);
            this.label3.Name = "label3";
            this.label3.Size = new Size(14, 13);
            this.label3.TabIndex = 20;
            this.label3.Text = "A";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label1.Location = new Point(3, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(177, 20);
            this.label1.TabIndex = 18;
            this.label1.Text = "Battery 1 Current Shunt";
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new Point(297, 4);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(15, 14);
            this.checkBox1.TabIndex = 23;
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.BackColor = SystemColors.Control;
            this.button1.FlatStyle = FlatStyle.Popup;
            this.button1.ForeColor = SystemColors.WindowText;
            this.button1.Location = new Point(297, 24);
            this.button1.Margin = new Padding(3, 4, 3, 4);
            this.button1.Name = "button1";
            this.button1.Size = new Size(26, 21);
            this.button1.TabIndex = 22;
            this.button1.Text = "W";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Visible = false;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // LargeVariable
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.label3);
            this.Name = "LargeVariable";
            this.Size = new Size(326, 54);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

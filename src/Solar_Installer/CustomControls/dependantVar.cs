/*
 * A labelled row for one variable that is editable only while a second, controlling variable
 * allows it. ReadVar reads the controlling variable named in String2 as type "I" at the same
 * address, enables or disables the box, and then reads the value itself. TextChanged passes each
 * edit to Common.SimpleTextChanged together with the W button. A successful write, like a fresh
 * read, turns the text green and hides the button. RefreshControl lets a page-wide scan tick or
 * untick the row's checkbox or trigger a read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TortaRia;

namespace Solar_Installer.CustomControls
{
    /// <summary>
    /// A value row (label, value, units, W button) for Var whose value only applies while the
    /// variable named in String2, at the same address, reads non-zero: otherwise the value box is
    /// disabled. Red text with the W button means the box holds an unsaved edit.
    /// </summary>
    public class dependantVar : UserControl
    {
        private ControlList _control;
        private Common _common;

        private Label label1;
        private TextBox textBox1;
        private Label label3;
        private Button button1;
        private CheckBox checkBox1;

        /// <summary>
        /// A height step of 22 pixels, equal to the control's own height, so rows stack without
        /// gaps.
        /// </summary>
        public static int VerticalOffset
        {
            get
            {
                return 22;
            }
        }

        public dependantVar(Common common, GroupBox gb, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            gb.Controls.Add(this);
            _control.X = this.Left;
            _control.Y = this.Top;
        }

        public dependantVar(Common common, TabPage tp, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            tp.Controls.Add(this);
            _control.X = this.Left;
            _control.Y = this.Top;
        }

        public dependantVar(Common common, Panel pnl, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            pnl.Controls.Add(this);
            _control.X = this.Left;
            _control.Y = this.Top;
        }

        /// <summary>
        /// As in CopyFPVars, below full scale a row at X 340 or more wraps to the left edge at
        /// NextPosition; otherwise it returns to the position stored in _control.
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

        /// <summary>
        /// "check" and "uncheck" only set the box. "ignorecheckbox" always reads, any other mode
        /// only while the box is ticked.
        /// </summary>
        public void RefreshControl(string mode)
        {
            if (mode == "check") checkBox1.Checked = true;
            else if (mode == "uncheck") checkBox1.Checked = false;
            else if (mode == "ignorecheckbox" || checkBox1.Checked) ReadVar();
        }

        public void SetUp()
        {
            this.Left = _control.X;
            this.Top = _control.Y;
            label1.Text = _control.String1;
            label3.Text = _control.String3;
            // The checkbox that gates scan reads is shown only when scanning is enabled for the
            // whole application; while hidden it can still be ticked through
            // RefreshControl("check").
            if (MainApp.ScanningEnabled) checkBox1.Visible = true;
            if (_common.mAutoScan) ReadVar();
        }

        /// <summary>
        /// No reading of String2 ("----") counts as not allowed. Setting the text fires
        /// TextChanged, so the clean state is put back afterwards.
        /// </summary>
        public void ReadVar()
        {
            string allow = _common.ReadVariable(_control.String2, "I", _control.VarAddress);
            // For example, "1" or "5" enables the box, while "0" or "----" disables it; the value
            // is read and shown in either case.
            textBox1.Enabled = (allow != "0" && allow != "----");
            textBox1.Text = _common.ReadVariable(_control.Var, _control.VarType, _control.VarAddress);
            button1.Visible = false;
            textBox1.ForeColor = Color.DarkGreen;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // On a failed write the red text and the W button stay, so the edit stays marked
            // unsaved and can be retried.
            if (_common.WriteVariable(_control.Var, _control.VarType, textBox1.Text, _control.VarAddress))
            {
                button1.Visible = false;
                textBox1.ForeColor = Color.DarkGreen;
            }
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            _common.SimpleTextChanged(textBox1, button1);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.label3 = new Label();
            this.button1 = new Button();
            this.checkBox1 = new CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new Point(3, 4);
            this.label1.Name = "label1";
            this.label1.Size = new Size(145, 13);
            this.label1.TabIndex = 0;
            // 
            // textBox1
            // 
            this.textBox1.ForeColor = Color.DarkGreen;
            this.textBox1.Location = new Point(150, 1);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(100, 20);
            this.textBox1.TabIndex = 1;
            this.textBox1.TextChanged += new EventHandler(this.textBox1_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(253, 4);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0, 13);
            this.label3.TabIndex = 2;
            // 
            // button1
            // 
            this.button1.FlatStyle = FlatStyle.Popup;
            this.button1.Location = new Point(280, 0);
            this.button1.Name = "button1";
            this.button1.Size = new Size(26, 21);
            this.button1.TabIndex = 3;
            this.button1.Text = "W";
            this.button1.Visible = false;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.Location = new Point(308, 4);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(15, 14);
            this.checkBox1.TabIndex = 4;
            this.checkBox1.Visible = false;
            // 
            // dependantVar
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.checkBox1);
            this.Name = "dependantVar";
            this.Size = new Size(326, 22);
            this.ResumeLayout(false);
        }
    }
}

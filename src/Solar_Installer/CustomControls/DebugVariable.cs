/*
 * One row for reading or writing any variable by name. Both actions pass the name through VarName,
 * which accepts the name itself or a four-character hex form, shows the hex form in the label and
 * returns the name to send. Type and address come from _control. SetUp fills the name box from
 * _control and reads at once when auto scan is on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TortaRia;

namespace Solar_Installer.CustomControls
{
    /// <summary>
    /// A debugging row for any variable: its 2-char name (or the name's 4-digit hex form), its
    /// value read at VarAddress as VarType, and read (R) and write (W) buttons. The label shows the
    /// hex form of the name last used.
    /// </summary>
    public class DebugVariable : UserControl
    {
        private ControlList _control;
        private Common _common;

        private TextBox textBox_Var;
        private Label label_Hex;
        private TextBox textBox_Value;
        private Button button_Read;
        private Button button_Write;

        public DebugVariable(Common common, GroupBox gb, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            gb.Controls.Add(this);
            _control.X = this.Left;
            _control.Y = this.Top;
        }

        public DebugVariable(Common common, TabPage tp, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            tp.Controls.Add(this);
            _control.X = this.Left;
            _control.Y = this.Top;
        }

        public DebugVariable(Common common, Panel pnl, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            pnl.Controls.Add(this);
            _control.X = this.Left;
            _control.Y = this.Top;
        }

        public void SetUp()
        {
            this.Left = _control.X;
            this.Top = _control.Y;
            textBox_Var.Text = _control.Var;
            if (_common.mAutoScan) ReadVar();
        }

        /// <summary>
        /// Four characters are taken as the hex form of the name, so "56F0" names 'V', 0xF0.
        /// </summary>
        private string VarName()
        {
            string name = textBox_Var.Text;
            // The name box's MaxLength of 4 caps input, so only names of exactly four characters
            // are converted; shorter ones are sent as typed.
            if (name.Length == 4) name = _common.HexStringtoParamName(name);
            // The label is refreshed on every read or write and shows the hex form of the name
            // actually sent.
            label_Hex.Text = _common.ParamNametoHexString(name);
            return name;
        }

        /// <summary>
        /// As in TestingControl, a name that does not convert is swallowed and nothing is sent.
        /// </summary>
        public void ReadVar()
        {
            try
            {
                // If the read throws after VarName returns, the label already shows the new hex
                // form while the value box keeps its old text.
                textBox_Value.Text = _common.ReadVariable(VarName(), _control.VarType, _control.VarAddress);
            }
            catch { }
        }

        public void WriteVar()
        {
            try
            {
                // The value box text is sent as typed; unlike dependantVar, no colour or button
                // state changes after the write.
                _common.WriteVariable(VarName(), _control.VarType, textBox_Value.Text, _control.VarAddress);
            }
            catch { }
        }

        private void button_Read_Click(object sender, EventArgs e)
        {
            ReadVar();
        }

        private void button_Write_Click(object sender, EventArgs e)
        {
            WriteVar();
        }

        private void InitializeComponent()
        {
            this.textBox_Var = new TextBox();
            this.label_Hex = new Label();
            this.textBox_Value = new TextBox();
            this.button_Read = new Button();
            this.button_Write = new Button();
            this.SuspendLayout();
            // 
            // textBox_Var
            // 
            this.textBox_Var.Location = new Point(3, 1);
            this.textBox_Var.MaxLength = 4;
            this.textBox_Var.Name = "textBox_Var";
            this.textBox_Var.Size = new Size(36, 20);
            this.textBox_Var.TabIndex = 0;
            // 
            // label_Hex
            // 
            this.label_Hex.Location = new Point(42, 4);
            this.label_Hex.Name = "label_Hex";
            this.label_Hex.Size = new Size(36, 13);
            this.label_Hex.TabIndex = 1;
            // 
            // textBox_Value
            // 
            this.textBox_Value.Location = new Point(81, 1);
            this.textBox_Value.Name = "textBox_Value";
            this.textBox_Value.Size = new Size(180, 20);
            this.textBox_Value.TabIndex = 2;
            // 
            // button_Read
            // 
            this.button_Read.FlatStyle = FlatStyle.Popup;
            this.button_Read.Location = new Point(264, 0);
            this.button_Read.Name = "button_Read";
            this.button_Read.Size = new Size(26, 21);
            this.button_Read.TabIndex = 3;
            this.button_Read.Text = "R";
            this.button_Read.Click += new EventHandler(this.button_Read_Click);
            // 
            // button_Write
            // 
            this.button_Write.FlatStyle = FlatStyle.Popup;
            this.button_Write.Location = new Point(293, 0);
            this.button_Write.Name = "button_Write";
            this.button_Write.Size = new Size(26, 21);
            this.button_Write.TabIndex = 4;
            this.button_Write.Text = "W";
            this.button_Write.Click += new EventHandler(this.button_Write_Click);
            // 
            // DebugVariable
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.textBox_Var);
            this.Controls.Add(this.label_Hex);
            this.Controls.Add(this.textBox_Value);
            this.Controls.Add(this.button_Read);
            this.Controls.Add(this.button_Write);
            this.Name = "DebugVariable";
            this.Size = new Size(326, 22);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

/*
 * Carries the front-panel settings list from one unit to another. Read fetches every entry's
 * variable from the connected unit into a temporary array and, only if all succeed, stores the
 * values back into the shared config list. Write sends each entry's stored Data in list order. The
 * list box mirrors the config list, so ShowValues runs after SetUp and after each successful Read.
 * The three constructors differ only in the parent container they add the control to.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TortaRia;

namespace Solar_Installer.CustomControls
{
    /// <summary>
    /// Copies the front-panel settings ([FrontPanelSettings] in the config) from one unit to
    /// another: Read holds every value of the unit connected, Write sends the held values to the
    /// unit connected then.
    /// </summary>
    public class CopyFPVars : UserControl
    {
        /// <summary>
        /// Holds the layout position: SetUp places the control from it, and the constructors copy
        /// the final Left and Top back so SizeAndMove can restore that spot.
        /// </summary>
        private ControlList _control;
        private Common _common;

        private ListBox listBox1;
        private Button button_Read;
        private Button button_Write;

        /// <summary>
        /// A fixed height step of 150 pixels, 4 more than the control's own 146-pixel height.
        /// </summary>
        public static int VerticalOffset
        {
            get
            {
                return 150;
            }
        }

        public CopyFPVars(Common common, GroupBox gb, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            gb.Controls.Add(this);
            _control.X = this.Left;
            _control.Y = this.Top;
        }

        public CopyFPVars(Common common, TabPage tp, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            tp.Controls.Add(this);
            _control.X = this.Left;
            _control.Y = this.Top;
        }

        public CopyFPVars(Common common, Panel pnl, ControlList cont)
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
        /// Below full scale, a control at X 340 or further right wraps to the left edge at
        /// NextPosition; at scale 1 or more it returns to the position stored in _control. For
        /// example, at width scale 0.8 a control at X 350 moves to (0, NextPosition), while one at
        /// X 12 stays where it is.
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
        /// A refresh never reads: the values held are the ones to copy to the next unit.
        /// </summary>
        public void RefreshControl(string mode)
        {
        }

        /// <summary>
        /// Position comes from _control before the constructor adds the control to its parent;
        /// button captions are looked up as config display texts.
        /// </summary>
        public void SetUp()
        {
            this.Left = _control.X;
            this.Top = _control.Y;
            button_Read.Text = _common._config.getDisplayText("Read");
            button_Write.Text = _common._config.getDisplayText("Write");
            ShowValues();
        }

        private void ShowValues()
        {
            listBox1.Items.Clear();
            foreach (FrontPanelSettingsEntry fpse in _common._config.FrontPanelSettingsList)
                listBox1.Items.Add(fpse.String1 + ": " + fpse.Data);
        }

        /// <summary>
        /// All or nothing: one failed read keeps the values held before.
        /// </summary>
        private void button_Read_Click(object sender, EventArgs e)
        {
            var list = _common._config.FrontPanelSettingsList;
            // Values go into a separate array first, so a failure partway leaves every entry's
            // Data as it was.
            string[] values = new string[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                values[i] = _common.ReadVariable(list[i].Var, list[i].VarType, list[i].VarAddress, false);
                if (values[i] == "----")
                {
                    _common.ShowStatusMessage("ReadFail", 100);
                    return;
                }
            }
            for (int i = 0; i < list.Count; i++)
            {
                // Copying the entry out, changing it and storing it back works whether the entry
                // is a class or a struct; with a struct, setting list[i].Data directly would not
                // compile.
                FrontPanelSettingsEntry fpse = list[i];
                fpse.Data = values[i];
                list[i] = fpse;
            }
            ShowValues();
            _common.ShowStatusMessage("ReadSuccess", 100);
        }

        /// <summary>
        /// Stops at the first value the unit refuses; before any Read there is no value to send.
        /// </summary>
        private void button_Write_Click(object sender, EventArgs e)
        {
            // Entries are written in list order, so after a failure the earlier ones are already
            // on the unit.
            foreach (FrontPanelSettingsEntry fpse in _common._config.FrontPanelSettingsList)
            {
                if (!_common.WriteVariable(fpse.Var, fpse.VarType, fpse.Data, fpse.VarAddress, false))
                {
                    _common.ShowStatusMessage("WriteFail", 100);
                    return;
                }
            }
            _common.ShowStatusMessage("WriteSuccess", 100);
        }

        private void InitializeComponent()
        {
            this.listBox1 = new ListBox();
            this.button_Read = new Button();
            this.button_Write = new Button();
            this.SuspendLayout();
            // 
            // listBox1
            // 
            this.listBox1.Location = new Point(3, 3);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new Size(320, 108);
            this.listBox1.TabIndex = 0;
            // 
            // button_Read
            // 
            this.button_Read.FlatStyle = FlatStyle.Popup;
            this.button_Read.Location = new Point(3, 118);
            this.button_Read.Name = "button_Read";
            this.button_Read.Size = new Size(75, 23);
            this.button_Read.TabIndex = 1;
            this.button_Read.Text = "Read";
            this.button_Read.Click += new EventHandler(this.button_Read_Click);
            // 
            // button_Write
            // 
            this.button_Write.FlatStyle = FlatStyle.Popup;
            this.button_Write.Location = new Point(84, 118);
            this.button_Write.Name = "button_Write";
            this.button_Write.Size = new Size(75, 23);
            this.button_Write.TabIndex = 2;
            this.button_Write.Text = "Write";
            this.button_Write.Click += new EventHandler(this.button_Write_Click);
            // 
            // CopyFPVars
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.button_Read);
            this.Controls.Add(this.button_Write);
            this.Name = "CopyFPVars";
            this.Size = new Size(326, 146);
            this.ResumeLayout(false);
        }
    }
}

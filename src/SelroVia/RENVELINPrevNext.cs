using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TortaRia;
using Solar_Installer;

namespace SelroVia
{
    /// <summary>
    /// Previous and Next buttons. On a tab page they step the enclosing tab control; on a page
    /// they show the page whose ID is in String1 (previous) or String2 (next).
    /// </summary>
    public class RENVELINPrevNext : UserControl
    {
        ControlList _control;
        Common _common;

        private IContainer components = null;
        private Button buttonPrev;
        private Button buttonNext;

        public RENVELINPrevNext(Common common, GroupBox gb, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            gb.Controls.Add(this);
            _control.X = this.Left;
            _control.Y = this.Top;
        }

        public RENVELINPrevNext(Common common, TabPage tp, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            tp.Controls.Add(this);
            _control.X = this.Left;
            _control.Y = this.Top;
        }

        public RENVELINPrevNext(Common common, Panel pnl, ControlList cont)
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
            buttonPrev.Text = _common._config.getDisplayText("Previous");
            buttonNext.Text = _common._config.getDisplayText("Next");
        }

        /// <summary>
        /// The tab index is kept within range, so Previous does nothing on the first tab and Next
        /// nothing on the last.
        /// </summary>
        private void Step(int step, string pageID)
        {
            Control c = this.Parent;
            while ((c != null) && !(c is TabPage)) c = c.Parent;

            if (c == null)
            {
                _common._mainapp.SelectPage(pageID);
                return;
            }

            TabControl tc = (TabControl)c.Parent;
            if ((tc.SelectedIndex + step >= 0) && (tc.SelectedIndex + step < tc.TabCount))
            {
                tc.SelectedIndex = tc.SelectedIndex + step;
            }
        }

        private void buttonPrev_Click(object sender, EventArgs e)
        {
            Step(-1, _control.String1);
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            Step(1, _control.String2);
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
            this.buttonPrev = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // buttonPrev
            // 
            this.buttonPrev.BackColor = System.Drawing.SystemColors.Control;
            this.buttonPrev.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonPrev.ForeColor = System.Drawing.SystemColors.WindowText;
            this.buttonPrev.Location = new System.Drawing.Point(46, 0);
            this.buttonPrev.Name = "buttonPrev";
            this.buttonPrev.Size = new System.Drawing.Size(75, 21);
            this.buttonPrev.TabIndex = 0;
            this.buttonPrev.Text = "Previous";
            this.buttonPrev.UseVisualStyleBackColor = false;
            this.buttonPrev.Click += new System.EventHandler(this.buttonPrev_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.BackColor = System.Drawing.SystemColors.Control;
            this.buttonNext.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonNext.ForeColor = System.Drawing.SystemColors.WindowText;
            this.buttonNext.Location = new System.Drawing.Point(197, 0);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 21);
            this.buttonNext.TabIndex = 1;
            this.buttonNext.Text = "Next";
            this.buttonNext.UseVisualStyleBackColor = false;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // RENVELINPrevNext
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonPrev);
            this.Controls.Add(this.buttonNext);
            this.Name = "RENVELINPrevNext";
            this.Size = new System.Drawing.Size(326, 22);
            this.ResumeLayout(false);
        }
    }
}

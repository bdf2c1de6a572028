using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TortaRia;
using Solar_Installer;
using Solar_Installer.CustomControls;

namespace SelroVia
{
    /// <summary>
    /// A group box captioned String1. It is handed out to MainApp, which puts the controls up to
    /// [End GroupBox] into it; it grows to hold them where the font scales them wider than the
    /// width the config gives.
    /// </summary>
    public class RENVELINGroupBox : UserControl
    {
        ControlList _control;
        Common _common;

        private IContainer components = null;
        private GroupBox groupBox1;

        public RENVELINGroupBox(Common common, TabPage tp, ControlList cont, out GroupBox gb)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            tp.Controls.Add(this);
            gb = groupBox1;
            _control.X = this.Left;
            _control.Y = this.Top;
        }

        public RENVELINGroupBox(Common common, Panel pnl, ControlList cont, out GroupBox gb)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            pnl.Controls.Add(this);
            gb = groupBox1;
            _control.X = this.Left;
            _control.Y = this.Top;
        }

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

        public void SetUp()
        {
            this.Left = _control.X;
            this.Top = _control.Y;
            this.Width = _control.Width;
            this.Height = _control.Height;
            groupBox1.Text = _control.String1;
        }

        private void groupBox1_ControlAdded(object sender, ControlEventArgs e)
        {
            this.Width = Math.Max(this.Width, e.Control.Right + e.Control.Left);
        }

        /// <summary>
        /// Passes the mode on to the controls inside, as MainApp.RefreshPage does for a page.
        /// </summary>
        public void RefreshControl(string mode)
        {
            for (int i = 0; i < groupBox1.Controls.Count; i++)
            {
                Application.DoEvents();
                if (!groupBox1.Controls[i].Visible) continue;

                switch (groupBox1.Controls[i].Name)
                {
                    case "RENVELINTextEdit":
                        ((RENVELINTextEdit)groupBox1.Controls[i]).RefreshControl(mode);
                        break;
                    case "RENVELINTimeControl":
                        ((RENVELINTimeControl)groupBox1.Controls[i]).RefreshControl(mode);
                        break;
                    case "RENVELINCheckBox":
                        ((RENVELINCheckBox)groupBox1.Controls[i]).RefreshControl(mode);
                        break;
                    case "RENVELINCheckedListBox":
                        ((RENVELINCheckedListBox)groupBox1.Controls[i]).RefreshControl(mode);
                        break;
                    case "RENVELINComboBox":
                        ((RENVELINComboBox)groupBox1.Controls[i]).RefreshControl(mode);
                        break;
                    case "Alarms":
                        ((Alarms)groupBox1.Controls[i]).RefreshControl(mode);
                        break;
                    case "LargeVariable":
                        ((LargeVariable)groupBox1.Controls[i]).RefreshControl(mode);
                        break;
                    case "DPHRTCControl":
                        ((DPHRTCControl)groupBox1.Controls[i]).RefreshControl(mode);
                        break;
                    case "WiFi":
                        ((WiFi)groupBox1.Controls[i]).RefreshControl(mode);
                        break;
                    case "WiFi2":
                        ((WiFi2)groupBox1.Controls[i]).RefreshControl(mode);
                        break;
                    case "TimeZoneControl":
                        ((TimeZoneControl)groupBox1.Controls[i]).RefreshControl(mode);
                        break;
                    case "GridSettings":
                        ((GridSettings)groupBox1.Controls[i]).RefreshControl(mode);
                        break;
                    case "ViewLog":
                        ((ViewLog)groupBox1.Controls[i]).RefreshControl(mode);
                        break;
                    case "FlashReadWrite":
                        ((FlashReadWrite)groupBox1.Controls[i]).RefreshControl(mode);
                        break;
                    case "CopyFPVars":
                        ((CopyFPVars)groupBox1.Controls[i]).RefreshControl(mode);
                        break;
                    case "EarthFuse":
                        ((EarthFuse)groupBox1.Controls[i]).RefreshControl(mode);
                        break;
                    case "dependantVar":
                        ((dependantVar)groupBox1.Controls[i]).RefreshControl(mode);
                        break;
                }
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

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(340, 100);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "groupBox1";
            this.groupBox1.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.groupBox1_ControlAdded);
            // 
            // RENVELINGroupBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "RENVELINGroupBox";
            this.Size = new System.Drawing.Size(340, 100);
            this.ResumeLayout(false);
        }
    }
}

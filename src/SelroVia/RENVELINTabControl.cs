/*
 * Hosts a tab control whose pages hold other generated setting controls, and passes layout and
 * refresh calls down to them. The constructors place it from the ControlList and hand back the
 * first page through an out parameter; AddPage later swaps the caller's page for a new one in the
 * same tab control, so the controls that follow land on it. SizeAndMove walks every page and
 * RefreshControl only the selected one, each switching on a child's Name to call the matching
 * typed method. When Var is "WIZARD", AddButtons adds Next and Previous buttons in a 30 pixel
 * strip below the tabs, and SelectedIndexChanged shows or hides them by page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TortaRia;
using Solar_Installer;
using CustomControls = Solar_Installer.CustomControls;

namespace SelroVia
{
	public partial class RENVELINTabControl : UserControl
	{
        ControlList _control;
        Common _common = null;
        /// <summary>
        /// Created only by AddButtons for a "WIZARD" control; otherwise both stay null.
        /// </summary>
        Button buttonNext;
        Button buttonPrev;

        public RENVELINTabControl()
		{
			InitializeComponent();
		}
		
		public RENVELINTabControl(Common common, GroupBox gb, ControlList cont, out TabPage tp)
		{
            _common = common;
            _control = cont;

            // Only this overload turns on user painting and transparent back colour support, and
            // it does so before InitializeComponent.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            InitializeComponent();
            SetUp();
            gb.Controls.Add(this);
            // The first page is handed back so the caller can add the child controls to it.
            tp = tabControl1.TabPages[0];
		}

        public RENVELINTabControl(Common common, Form frm, ControlList cont, out TabPage tp)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            frm.Controls.Add(this);
            tp = tabControl1.TabPages[0];
        }

        public RENVELINTabControl(Common common, Panel pnl, ControlList cont, out TabPage tp)
        {
            _common = common;
            _control = cont;
            
            InitializeComponent();
            SetUp();
            pnl.Controls.Add(this);
            tp = tabControl1.TabPages[0];
            // A SubType of "FW" makes the tabs stretch with the panel's width, anchored top, left
            // and right.
            if (_control.SubType == "FW")
            {
                this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
                this.Width = pnl.Width;
            }
        }

        /// <summary>
        /// The first page takes its caption from String1. Height is set before AddButtons, which
        /// adds 30 to it for the button strip.
        /// </summary>
        public void SetUp()
        {
            this.Left = _control.X;
            this.Top = _control.Y;
            tabControl1.TabPages[0].Text = _control.String1;
            tabControl1.Width = _control.Width;
            tabControl1.Height = _control.Height;

            this.Height = _control.Height;
            refreshThisPanelToolStripMenuItem.Text = _common._config.getDisplayText("RefreshThisPanel");
            if (_control.Var == "WIZARD")
            {
                AddButtons();
            }
        }

        /// <summary>
        /// Lays out the children of every page top to bottom, then sizes the control to the lowest
        /// child. The vertical scale is recomputed without a 24 pixel band: with a parent height of
        /// 600 and a scale of 1.5, cHeight is 400 and the new scale is 576 / 376, about 1.53.
        /// </summary>
        public void SizeAndMove(SizeF ScaleFactor, Size ParentSize, int NextPosition)
        {
            int MyNextPosition = 0;
            int MyLastPosition = 0;

            float cHeight = ParentSize.Height / ScaleFactor.Height;
            float newHeight = ((ParentSize.Height - 24.0f) / (cHeight - 24.0f));
            ScaleFactor = new SizeF(ScaleFactor.Width, newHeight);

            // Width follows the parent less 20 pixels, both for this control and for each page
            // that lays out without error.
            this.Width = (ParentSize.Width - 20);
            tabControl1.Width = this.Width;

            // Every page is laid out, not only the selected one, so hidden pages are already sized
            // when they are shown.
            foreach(TabPage tp in tabControl1.TabPages)
            { 
                // A child whose Name matches a case but whose type does not throws at the cast;
                // the catch then drops the rest of that page, including its width.
                try
                {
                    for (int i = 0; i < tp.Controls.Count; i++)
                    {
                        // DoEvents between children keeps the window responsive during a long
                        // layout, but also lets other events run partway through the loop.
                        Application.DoEvents();
                        // Each child is given the position 5 pixels below the previous child's
                        // bottom. Children with unlisted names are left where they are, but their
                        // bottom still sets the position for the next child.
                        switch (tp.Controls[i].Name)
                        {
                            case "RENVELINTextEdit":
                                ((RENVELINTextEdit)tp.Controls[i]).SizeAndMove(ScaleFactor, ParentSize, MyNextPosition);
                                break;
                            case "RENVELINTimeControl":
                                ((RENVELINTimeControl)tp.Controls[i]).SizeAndMove(ScaleFactor, ParentSize, MyNextPosition);
                                break;
                            case "RENVELINCheckBox":
                                ((RENVELINCheckBox)tp.Controls[i]).SizeAndMove(ScaleFactor, ParentSize, MyNextPosition);
                                break;
                            case "RENVELINCheckedListBox":
                                ((RENVELINCheckedListBox)tp.Controls[i]).SizeAndMove(ScaleFactor, ParentSize, MyNextPosition);
                                break;
                            case "RENVELINComboBox":
                                ((RENVELINComboBox)tp.Controls[i]).SizeAndMove(ScaleFactor, ParentSize, MyNextPosition);
                                break;
                            case "RENVELINGroupBox":
                                ((RENVELINGroupBox)tp.Controls[i]).SizeAndMove(ScaleFactor, ParentSize, MyNextPosition);
                                break;
                            case "RENVELINTabControl":
                                ((RENVELINTabControl)tp.Controls[i]).SizeAndMove(ScaleFactor, ParentSize, MyNextPosition);
                                break;
                            case "Alarms":
                                ((CustomControls.Alarms)tp.Controls[i]).SizeAndMove(ScaleFactor, ParentSize, MyNextPosition);
                                break;
                            case "LargeVariable":
                                ((CustomControls.LargeVariable)tp.Controls[i]).SizeAndMove(ScaleFactor, ParentSize, MyNextPosition);
                                break;
                            // This case passes the NextPosition received by this method, not the
                            // running position.
                            case "DPHRTCControl":
                                ((DPHRTCControl)tp.Controls[i]).SizeAndMove(ScaleFactor, ParentSize, NextPosition);
                                break;
                            case "WiFi":
                                ((CustomControls.WiFi)tp.Controls[i]).SizeAndMove(ScaleFactor, ParentSize, MyNextPosition);
                                break;
                            case "WiFi2":
                                ((CustomControls.WiFi2)tp.Controls[i]).SizeAndMove(ScaleFactor, ParentSize, MyNextPosition);
                                break;
                            case "TimeZoneControl":
                                ((CustomControls.TimeZoneControl)tp.Controls[i]).SizeAndMove(ScaleFactor, ParentSize, MyNextPosition);
                                break;
                            case "GridSettings":
                                ((CustomControls.GridSettings)tp.Controls[i]).SizeAndMove(ScaleFactor, ParentSize, MyNextPosition);
                                break;
                            // ViewLog is sized without a position.
                            case "ViewLog":
                                ((CustomControls.ViewLog)tp.Controls[i]).SizeAndMove(ScaleFactor, ParentSize);
                                break;
                            case "FlashReadWrite":
                                ((CustomControls.FlashReadWrite)tp.Controls[i]).SizeAndMove(ScaleFactor, ParentSize, MyNextPosition);
                                break;
                            case "RENVELINButton":
                                ((RENVELINButton)tp.Controls[i]).SizeAndMove(ScaleFactor, ParentSize, MyNextPosition);
                                break;
                            case "RENVELINCustomButton":
                                ((RENVELINCustomButton)tp.Controls[i]).SizeAndMove(ScaleFactor, ParentSize, MyNextPosition);
                                break;
                            case "CopyFPVars":
                                ((CustomControls.CopyFPVars)tp.Controls[i]).SizeAndMove(ScaleFactor, ParentSize, MyNextPosition);
                                break;
                            case "Bootloader":
                                ((CustomControls.Bootloader)tp.Controls[i]).SizeAndMove(ScaleFactor, ParentSize, MyNextPosition);
                                break;
                            case "WiFiBootloader":
                                ((CustomControls.WiFiBootloader)tp.Controls[i]).SizeAndMove(ScaleFactor, ParentSize, MyNextPosition);
                                break;
                            case "RFTest":
                                ((CustomControls.RFTest)tp.Controls[i]).SizeAndMove(ScaleFactor, ParentSize, MyNextPosition);
                                break;
                            case "EarthFuse":
                                ((CustomControls.EarthFuse)tp.Controls[i]).SizeAndMove(ScaleFactor, ParentSize, MyNextPosition);
                                break;
                            case "dependantVar":
                                ((CustomControls.dependantVar)tp.Controls[i]).SizeAndMove(ScaleFactor, ParentSize, MyNextPosition);
                                break;
                        }
                        tp.Update();
                        // The running position is not reset between pages, and MyLastPosition
                        // keeps the greatest value over all pages, so the control's height fits
                        // the tallest page.
                        MyNextPosition = tp.Controls[i].Bottom + 5;
                        if (MyNextPosition > MyLastPosition)  // There might be an off-screen control that forces a taller height
                        {
                            MyLastPosition = MyNextPosition;
                        }
                    }
                    tp.Width = ParentSize.Width - 20;
                }
                catch
                {

                }
            }

            MyNextPosition = MyLastPosition;

            // For a wizard, 24 and then 30 pixels are added. With MyLastPosition at 200, the
            // control is 254 high, the tabs 224, and both buttons sit at Y 229 in the strip below
            // the tabs.
            if (_control.Var == "WIZARD")
            {
                MyNextPosition += 24;
                MyNextPosition += 30;
                this.Height = MyNextPosition;
                tabControl1.Height = this.Height - 30;
                buttonNext.Location = new Point(197, this.Height - 25);
                buttonPrev.Location = new Point(46, this.Height - 25);
            }
            else
            {
                // Without wizard buttons only the 24 pixels are added, and the tabs fill the whole
                // height.
                this.Height = MyNextPosition + 24;
                tabControl1.Height = this.Height;
            }
            
            tabControl1.Update();
            this.Update();
        }




        /// <summary>
        /// Must run after Height is set, because both buttons are placed 25 pixels above the new
        /// bottom. Previous starts hidden and disabled because the first page is selected;
        /// SelectedIndexChanged keeps both in step from then on.
        /// </summary>
        public void AddButtons()
        {
            this.Height += 30;
            buttonNext = new System.Windows.Forms.Button();
            buttonPrev = new System.Windows.Forms.Button();
            SuspendLayout();

            buttonNext.BackColor = System.Drawing.SystemColors.Control;
            buttonNext.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            buttonNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            buttonNext.ForeColor = System.Drawing.SystemColors.WindowText;
            buttonNext.Location = new System.Drawing.Point(197, this.Height-25);
            buttonNext.Name = "buttonNext";
            buttonNext.Size = new System.Drawing.Size(75, 23);
            buttonNext.TabIndex = 7;
            buttonNext.Text = _common._config.getDisplayText("Next");
            buttonNext.UseVisualStyleBackColor = false;
            buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            buttonNext.Visible = true;
            buttonNext.Enabled = true;

            buttonPrev.BackColor = System.Drawing.SystemColors.Control;
            buttonPrev.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            buttonPrev.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            buttonPrev.ForeColor = System.Drawing.SystemColors.WindowText;
            buttonPrev.Location = new System.Drawing.Point(46, this.Height -25);
            buttonPrev.Name = "buttonPrev";
            buttonPrev.Size = new System.Drawing.Size(75, 23);
            buttonPrev.TabIndex = 8;
            buttonPrev.Text = _common._config.getDisplayText("Previous");
            buttonPrev.UseVisualStyleBackColor = false;
            buttonPrev.Click += new System.EventHandler(this.buttonPrev_Click);
            buttonPrev.Visible = false;
            buttonPrev.Enabled = false;


            Controls.Add(buttonPrev);
            Controls.Add(buttonNext);
            ResumeLayout(false);

        }

        /// <summary>
        /// Needs tp to be a page already held by a TabControl. The new page goes into that same
        /// control and replaces the caller's reference, so the controls the caller adds next go
        /// onto the new page, while the old page stays in place.
        /// </summary>
        public static void AddPage(ControlList cont, ref TabPage tp)
        {
            TabControl tc =  (TabControl)tp.Parent;
            tp = new TabPage(cont.String1);
            tp.BackColor = System.Drawing.Color.Transparent;
            tc.TabPages.Add(tp);
        }



        /// <summary>
        /// Refreshes only the visible children of the selected page, in order. Fewer control types
        /// are handled here than in SizeAndMove, and others are skipped. Any exception ends the
        /// whole refresh.
        /// </summary>
        public void RefreshControl(string mode)
        {
            try
            {
                TabPage _tp = tabControl1.TabPages[tabControl1.SelectedIndex];

                for (int i = 0; i < _tp.Controls.Count; i++)
                {
                    Application.DoEvents();
                    // DoEvents can let the user switch tabs; once the selected page differs from
                    // the one being refreshed, the loop stops instead of reading a page that is no
                    // longer shown.
                    if (tabControl1.TabPages[tabControl1.SelectedIndex] != _tp) break;

                    if (_tp.Controls[i].Visible)
                    {
                        switch (_tp.Controls[i].Name)
                        {
                            case "RENVELINTextEdit":
                                ((RENVELINTextEdit)_tp.Controls[i]).RefreshControl(mode);
                                break;
                            case "RENVELINTimeControl":
                                ((RENVELINTimeControl)_tp.Controls[i]).RefreshControl(mode);
                                break;
                            case "RENVELINCheckBox":
                                ((RENVELINCheckBox)_tp.Controls[i]).RefreshControl(mode);
                                break;
                            case "RENVELINCheckedListBox":
                                ((RENVELINCheckedListBox)_tp.Controls[i]).RefreshControl(mode);
                                break;
                            case "RENVELINComboBox":
                                ((RENVELINComboBox)_tp.Controls[i]).RefreshControl(mode);
                                break;
                            case "RENVELINGroupBox":
                                ((RENVELINGroupBox)_tp.Controls[i]).RefreshControl(mode);
                                break;
                            case "RENVELINTabControl":
                                ((RENVELINTabControl)_tp.Controls[i]).RefreshControl(mode);
                                break;
                            case "Alarms":
                                ((CustomControls.Alarms)_tp.Controls[i]).RefreshControl(mode);
                                break;
                            case "LargeVariable":
                                ((CustomControls.LargeVariable)_tp.Controls[i]).RefreshControl(mode);
                                break;
                            case "DPHRTCControl":
                                ((DPHRTCControl)_tp.Controls[i]).RefreshControl(mode);
                                break;
                            case "WiFi":
                                ((CustomControls.WiFi)_tp.Controls[i]).RefreshControl(mode);
                                break;
                            case "WiFi2":
                                ((CustomControls.WiFi2)_tp.Controls[i]).RefreshControl(mode);
                                break;
                            case "TimeZoneControl":
                                ((CustomControls.TimeZoneControl)_tp.Controls[i]).RefreshControl(mode);
                                break;
                            case "GridSettings":
                                ((CustomControls.GridSettings)_tp.Controls[i]).RefreshControl(mode);
                                break;
                            case "ViewLog":
                                ((CustomControls.ViewLog)_tp.Controls[i]).RefreshControl(mode);
                                break;
                            case "FlashReadWrite":
                                ((CustomControls.FlashReadWrite)_tp.Controls[i]).RefreshControl(mode);
                                break;
                            case "CopyFPVars":
                                ((CustomControls.CopyFPVars)_tp.Controls[i]).RefreshControl(mode);
                                break;

                        }
                        this.Update();
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Does nothing on the last page, just as Previous does nothing on the first.
        /// </summary>
        void buttonNext_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex != tabControl1.TabCount - 1)
            {
                tabControl1.SelectedIndex = tabControl1.SelectedIndex + 1;
            }
        }

        void buttonPrev_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex != 0)
            {
                tabControl1.SelectedIndex = tabControl1.SelectedIndex - 1;
            }
        }



        private void contextMenuStrip1_Click(object sender, EventArgs e)
        {
            // "ignorecheckbox" makes children read even when their own scan box is cleared.
            RefreshControl("ignorecheckbox");
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Contains is false while the buttons are null, so a control without wizard buttons
            // goes straight to the refresh step.
            if (Contains(buttonNext) && Contains(buttonPrev))
            {
                if (tabControl1.SelectedIndex == tabControl1.TabCount - 1)
                {
                    buttonNext.Enabled = false;
                    buttonNext.Visible = false;
                }
                else
                {
                    // Next is hidden on the last page and Previous on the first; each is shown
                    // again only if it had been disabled.
                    if (!buttonNext.Enabled)
                    {
                        buttonNext.Enabled = true;
                        buttonNext.Visible = true;
                    }
                }
                if (tabControl1.SelectedIndex == 0)
                {
                    buttonPrev.Enabled = false;
                    buttonPrev.Visible = false;
                }
                else
                {
                    if (!buttonPrev.Enabled)
                    {
                        buttonPrev.Enabled = true;
                        buttonPrev.Visible = true;
                    }
                }
            }
            // Changing page reads the new page only when a front panel was found and
            // RefreshPagesOnChange is set.
            if (_common._monitor.FrontPanelFound)
            {
                if (_common.RefreshPagesOnChange)
                {
                    RefreshControl("ignorecheckbox");
                }
            }
        }

    }
}

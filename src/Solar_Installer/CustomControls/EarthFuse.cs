/*
 * Edits one integer setting for earth-fault handling through a small panel of check boxes and a
 * combo box. A constructor stores the shared Common and the ControlList entry, builds the
 * controls, runs SetUp, and may add itself to a parent. ReadVar fetches the stored code and
 * spreads it across the controls, and WriteVar folds the controls back into one code and sends it.
 * CheckedChanged enables, disables and forces controls from the current state and the inverter
 * firmware version. The userChange flag decides whether a change counts as a user edit that shows
 * the SET button.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Solar_Installer.CustomControls
{
	public class EarthFuse : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Supplies the stored position (X, Y) and the variable name, type and address that ReadVar
        /// and WriteVar use.
        /// </summary>
        private TortaRia.ControlList _control;
		private Common _common;
		/// <summary>
		/// Stays 0 until a reply parses as an integer, so by default the firmware restrictions in
		/// CheckedChanged (below 14, below 16) all apply.
		/// </summary>
		private int inverterFirmwareVersion;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.CheckBox checkBoxFaultDetectionEnabled;
		private System.Windows.Forms.Label labelFusePosition;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox checkBoxGenerateWithFault;
		private System.Windows.Forms.CheckBox checkBox2;
		private System.Windows.Forms.Label labelGenerateWithFault;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Label labelFaultDetectionEnabled;

        /// <summary>
        /// True only while the user is editing. Code that sets controls itself clears it, so
        /// CheckedChanged does not show the SET button.
        /// </summary>
        private bool userChange = true;

		/// <summary>
		/// Designer-only constructor: _common and _control stay null and SetUp is not run.
		/// </summary>
		public EarthFuse()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		/// <summary>
		/// The parenting constructors all follow the same order: store dependencies, build
		/// controls, run SetUp (which needs _common and _control), add to the parent, translate the
		/// menu captions, then write the position back to _control.
		/// </summary>
		public EarthFuse( Common common, System.Windows.Forms.GroupBox gb, TortaRia.ControlList cont )
		{
			_common = common;
            _control = cont;

			InitializeComponent();		
			SetUp();
			
			gb.Controls.Add( this );
			toolStripMenuItem1.Text = _common._config.getDisplayText("ReadValue");
			toolStripMenuItem2.Text = _common._config.getDisplayText("WriteValue");

            _control.X = this.Left;
            _control.Y = this.Top;
		}
		public EarthFuse( Common common, System.Windows.Forms.TabPage tp, TortaRia.ControlList cont )
		{
			_common = common;
            _control = cont;

			InitializeComponent();		
			SetUp();
			
			tp.Controls.Add( this );
			toolStripMenuItem1.Text = _common._config.getDisplayText("ReadValue");
			toolStripMenuItem2.Text = _common._config.getDisplayText("WriteValue");

            _control.X = this.Left;
            _control.Y = this.Top;
		}
		public EarthFuse( Common common, System.Windows.Forms.Form frm, TortaRia.ControlList cont )
		{
			_common = common;
            _control = cont;

			InitializeComponent();		
			SetUp();
			
			frm.Controls.Add( this );
			toolStripMenuItem1.Text = _common._config.getDisplayText("ReadValue");
			toolStripMenuItem2.Text = _common._config.getDisplayText("WriteValue");

            _control.X = this.Left;
            _control.Y = this.Top;
		}

		public EarthFuse( Common common, Panel pnl, TortaRia.ControlList cont )
		{
			_common = common;
            _control = cont;

			InitializeComponent();		
			SetUp();
				
			pnl.Controls.Add( this );
			toolStripMenuItem1.Text = _common._config.getDisplayText("ReadValue");
			toolStripMenuItem2.Text = _common._config.getDisplayText("WriteValue");

            _control.X = this.Left;
            _control.Y = this.Top;		
		}


		/// <summary>
		/// Same steps as the other constructors, but the caller adds the control to a parent.
		/// </summary>
		public EarthFuse( Common common, TortaRia.ControlList cont )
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
		/// Equals the control's designer height of 105.
		/// </summary>
		public static int VerticalOffset
		{
			get
			{
				return(105);
			}
		}

		/// <summary>
		/// Only a control whose stored X is 340 or more moves. Below scale 1 it drops to column 0
		/// at NextPosition; otherwise it returns to the stored (X, Y). Example: X = 400, scale 0.8
		/// and NextPosition 210 give (0, 210).
		/// </summary>
		public void SizeAndMove( System.Drawing.SizeF ScaleFactor, System.Drawing.Size ParentSize, int NextPosition )
		{
            if (ScaleFactor.Width < 1 && _control.X >= 340)
			{
				this.Location = new System.Drawing.Point( 0, NextPosition );
			}	
			else if (_control.X >= 340)
			{
                this.Location = new System.Drawing.Point(_control.X, _control.Y);
			}
		}

		public void SetUp()
		{
			// This order fixes the code mapping used by WriteVar and ReadVar: index 0 pairs with
			// 1, index 1 with 2, and index 2 with 3 or 5.
			string[] strPosition = new string[3]
				{	
					_common._config.getDisplayText("Positive"),
					_common._config.getDisplayText("Negative"),
					_common._config.getDisplayText("Isolated")
				};
			this.comboBox1.Items.AddRange(strPosition);
            this.userChange = false;

			// The designer texts act as lookup keys for the translated captions.
			labelFaultDetectionEnabled.Text = _common._config.getDisplayText(this.labelFaultDetectionEnabled.Text);
			label2.Text = _common._config.getDisplayText(this.label2.Text);
			labelFusePosition.Text = _common._config.getDisplayText(this.labelFusePosition.Text);
			labelGenerateWithFault.Text = _common._config.getDisplayText(this.labelGenerateWithFault.Text);

			// userChange is already false, so the SelectedIndexChanged raised here does not show
			// the SET button.
			this.comboBox1.SelectedIndex = 0;

            this.Left = _control.X;
            this.Top = _control.Y;

			if (MainApp.ScanningEnabled == true)
			{
				this.checkBox1.Visible = true;			
			}

			// With auto-scan a full read runs. Otherwise only the firmware version is fetched, and
			// a reply that is null, "----" or not an integer leaves it at 0.
			if (_common.mAutoScan == true)
			{
				RefreshControl("ignorecheckbox");
			}
            else
			{
				string var = _common.ReadVariable("D1", "I", '\r', false);
				if (var != null && var != "----")
				{
					try
					{
						inverterFirmwareVersion = int.Parse(var);
					}
					catch {}
				}
			}
			// Applies the firmware rules to the initial state without marking it as a user edit.
			this.userChange = false;
			CheckedChanged();
            this.userChange = true;
		}

		/// <summary>
		/// "check" and "uncheck" only set checkBox1. "ignorecheckbox" always reads, and any other
		/// mode reads only when checkBox1 is checked.
		/// </summary>
		public void RefreshControl( string mode )
		{			
			if (mode == "check")
			{
				this.checkBox1.Checked = true;
			}
			else if (mode == "uncheck")
			{
				this.checkBox1.Checked = false;
			}
			else if (mode == "ignorecheckbox" || this.checkBox1.Checked == true)
			{
				ReadVar();
			}
		}

		/// <summary>
		/// Detection off gives 0. With the fuse fitted, combo index 0 gives 1 and index 1 gives 2;
		/// index 2 gives 3 with generate-with-fault and 5 without. With the fuse not fitted, the
		/// result is 4 or 6. Example: detection on, fitted, index 2 and generate unchecked give 5.
		/// </summary>
		public void WriteVar()
		{
			int value;

			if (checkBoxFaultDetectionEnabled.Checked == false)
			{
				value = 0;
			}
			else if (checkBox2.Checked == true)
			{
				if (comboBox1.SelectedIndex == 0)
				{
					value = 1;
				}
				else if (comboBox1.SelectedIndex == 1)
				{
					value = 2;
				}
				else
				{
					if (checkBoxGenerateWithFault.Checked == true)
					{
						value = 3;
					}
					else
					{
						value = 5;
					}
				}
			}
			else
			{
				if (checkBoxGenerateWithFault.Checked == true)
				{
					value = 4;
				}
				else
				{
					value = 6;
				}
			}

            // On success the SET button hides until the next edit. On failure the labels turn grey
            // and the button stays.
            if (_common.WriteVariable(_control.Var, "I", String.Format("{0:D}", value), _control.VarAddress) == true)
			{
				button1.Visible = false;
				showValidity(true);
			}
			else
			{
				showValidity(false);
			}
		}

		private void ReadVar()
		{
            this.userChange = false;

			string answer="";
			// Each later read runs only when the one before it answered with something other than
			// null or "----". After a failed answer the previous firmware version is kept.
			answer = _common.ReadVariable("SV", "I", '\u0001', false);
			if (answer != null && answer != "----")
			{
				answer = _common.ReadVariable("SV", "I", '\u0001', false);
			}
			if (answer != null && answer != "----")
			{
				answer = _common.ReadVariable("D1", "I", '\r', false);
			}
			if (answer != null && answer != "----")
			{
				try
				{
					inverterFirmwareVersion = int.Parse(answer);
				}
				catch {}
			}

            answer = _common.ReadVariable(_control.Var, _control.VarType, _control.VarAddress);
			// A non-numeric answer counts as no reading, like "----" and null.
			int value;
			if (int.TryParse(answer, out value))
			{
				if (value == 0)
				{
					checkBoxFaultDetectionEnabled.Checked = false;
				}
				else
				{
					checkBoxFaultDetectionEnabled.Checked = true;
				}

				// Codes 1, 2, 3 and 5 mean a fitted fuse, with 3 and 5 sharing combo index 2. Any
				// other non-zero code, such as 4 or 6, unticks it.
				if (value == 1 || value == 2 || value == 3 || value == 5)
				{
					checkBox2.Checked = true;

					if (value == 1)
					{
						comboBox1.SelectedIndex = 0;
					}
					else if (value == 2)
					{
						comboBox1.SelectedIndex = 1;
					}
					else
					{
						comboBox1.SelectedIndex = 2;
					}
				}
				else
				{
					checkBox2.Checked = false;
				}

				// Only 3 and 4 tick generate-with-fault. Example: 5 gives detection on, fitted,
				// index 2 and generate off, which matches WriteVar.
				if (value == 3 || value == 4)
				{
					checkBoxGenerateWithFault.Checked = true;
				}
				else
				{
					checkBoxGenerateWithFault.Checked = false;
				}

				showValidity(true);
			}
			else
			{
				showValidity(false);
			}

			// CheckedChanged then reapplies the firmware rules with userChange still false. Those
			// rules may override values just read.
			button1.Visible = false;
			CheckedChanged();
            this.userChange = true;
		}
		/// <summary>
		/// Grey text marks values that are not a confirmed device reading. The normal colour
		/// returns after a good read or write, or on any user edit.
		/// </summary>
		private void showValidity( bool valid )
		{
			if (valid == true)
			{
				labelFaultDetectionEnabled.ForeColor = this.ForeColor;
				label2.ForeColor = this.ForeColor;
				labelFusePosition.ForeColor = this.ForeColor;
				labelGenerateWithFault.ForeColor = this.ForeColor;
				checkBoxFaultDetectionEnabled.ForeColor = this.ForeColor;
				checkBox2.ForeColor = this.ForeColor;
				comboBox1.ForeColor = this.ForeColor;
				checkBoxGenerateWithFault.ForeColor = this.ForeColor;
			}
			else
			{
				labelFaultDetectionEnabled.ForeColor = Color.LightGray;
				label2.ForeColor = Color.LightGray;
				labelFusePosition.ForeColor = Color.LightGray;
				labelGenerateWithFault.ForeColor = Color.LightGray;
				checkBoxFaultDetectionEnabled.ForeColor = Color.LightGray;
				checkBox2.ForeColor = Color.LightGray;
				comboBox1.ForeColor = Color.LightGray;
				checkBoxGenerateWithFault.ForeColor = Color.LightGray;
			}
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			WriteVar();
		}

		private void EarthFuse_Load(object sender, System.EventArgs e)
		{
		}

		private void label2_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Which item reports Selected at click time decides between reading and writing.
		/// </summary>
		private void contextMenuStrip1_Click(object sender, System.EventArgs e)
		{
			if (toolStripMenuItem1.Selected == true)
			{
				RefreshControl("ignorecheckbox");
			}
			if (toolStripMenuItem2.Selected == true)
			{
				WriteVar();
			}
		}

		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			CheckedChanged();
		}

		private void checkBox2_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckedChanged();
		}

		private void checkBoxGenerateWithFault_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckedChanged();
		}

		private void checkBoxFaultDetectionEnabled_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckedChanged();
		}

		/// <summary>
		/// Setting Checked or SelectedIndex here raises the handlers again and re-enters this
		/// method. The second pass assigns the same values, so no further change events follow.
		/// </summary>
		private void CheckedChanged()
		{
			if (checkBoxFaultDetectionEnabled.Checked == true)
			{
				// Below firmware 14 the fitted box is locked on.
				if (inverterFirmwareVersion < 14)
				{
					checkBox2.Enabled = false;
					label2.Enabled = false;
					checkBox2.Checked = true;
				}
				else
				{
					checkBox2.Enabled = true;
					label2.Enabled = true;
				}
				if (checkBox2.Checked == true)
				{
					comboBox1.Enabled = true;
					// Restores the selected position's text, which the Automatic and Disabled
					// branches overwrite.
					comboBox1.Text = (string)comboBox1.SelectedItem;
					labelFusePosition.Enabled = true;

					// Positions 0 and 1 lock generate-with-fault off. Position 2 locks it on below
					// firmware 16 and leaves it to the user from 16 on.
					if (comboBox1.SelectedIndex == 0)
					{
						checkBoxGenerateWithFault.Checked = false;
						checkBoxGenerateWithFault.Enabled = false;
						labelGenerateWithFault.Enabled = false;
					}
					else if (comboBox1.SelectedIndex == 1)
					{
						checkBoxGenerateWithFault.Checked = false;
						checkBoxGenerateWithFault.Enabled = false;
						labelGenerateWithFault.Enabled = false;
					}
					else
					{
						if (inverterFirmwareVersion < 16)
						{
							checkBoxGenerateWithFault.Checked = true;
							checkBoxGenerateWithFault.Enabled = false;
							labelGenerateWithFault.Enabled = false;
						}
						else
						{
							checkBoxGenerateWithFault.Enabled = true;
							labelGenerateWithFault.Enabled = true;
						}
					}
				}
				else
				{
					// An unfitted fuse shows Automatic and follows the same firmware 16 rule as
					// position 2.
					comboBox1.Enabled = false;
					comboBox1.Text = _common._config.getDisplayText("Automatic");
					labelFusePosition.Enabled = false;

					if (inverterFirmwareVersion < 16)
					{
						checkBoxGenerateWithFault.Checked = true;
						checkBoxGenerateWithFault.Enabled = false;
						labelGenerateWithFault.Enabled = false;
					}
					else
					{
						checkBoxGenerateWithFault.Enabled = true;
						labelGenerateWithFault.Enabled = true;
					}
				}
			}
			else
			{
				checkBox2.Enabled = false;
				label2.Enabled = false;
				checkBoxGenerateWithFault.Enabled = false;
				labelGenerateWithFault.Enabled = false;
				comboBox1.Enabled = false;
				comboBox1.Text = _common._config.getDisplayText("Disabled");
				labelFusePosition.Enabled = false;
			}
			
			// Only user edits reset the colours and offer the SET button.
			if (userChange == true)
			{
				showValidity(true);
				button1.Visible = true;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

        #region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.button1 = new System.Windows.Forms.Button();
			this.checkBoxFaultDetectionEnabled = new System.Windows.Forms.CheckBox();
			this.labelFusePosition = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.checkBoxGenerateWithFault = new System.Windows.Forms.CheckBox();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.labelGenerateWithFault = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.labelFaultDetectionEnabled = new System.Windows.Forms.Label();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(135, 48);
			this.contextMenuStrip1.Click += new System.EventHandler(this.contextMenuStrip1_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(134, 22);
			this.toolStripMenuItem1.Text = "Read Value";
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(134, 22);
			this.toolStripMenuItem2.Text = "Write Value";
			// 
			// checkBox1
			// 
			this.checkBox1.AutoSize = true;
			this.checkBox1.Location = new System.Drawing.Point(295, 4);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(15, 14);
			this.checkBox1.TabIndex = 34;
			this.checkBox1.UseVisualStyleBackColor = true;
			this.checkBox1.Visible = false;
			// 
			// button1
			// 
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button1.Location = new System.Drawing.Point(284, 29);
			this.button1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(39, 21);
			this.button1.TabIndex = 33;
			this.button1.Text = "SET";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Visible = false;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// checkBoxFaultDetectionEnabled
			// 
			this.checkBoxFaultDetectionEnabled.AutoSize = true;
			this.checkBoxFaultDetectionEnabled.Location = new System.Drawing.Point(208, 10);
			this.checkBoxFaultDetectionEnabled.Name = "checkBoxFaultDetectionEnabled";
			this.checkBoxFaultDetectionEnabled.Size = new System.Drawing.Size(15, 14);
			this.checkBoxFaultDetectionEnabled.TabIndex = 37;
			this.checkBoxFaultDetectionEnabled.UseVisualStyleBackColor = false;
			this.checkBoxFaultDetectionEnabled.CheckedChanged += new System.EventHandler(this.checkBoxFaultDetectionEnabled_CheckedChanged);
			// 
			// labelFusePosition
			// 
			this.labelFusePosition.AutoSize = true;
			this.labelFusePosition.Enabled = false;
			this.labelFusePosition.Location = new System.Drawing.Point(3, 56);
			this.labelFusePosition.Name = "labelFusePosition";
			this.labelFusePosition.Size = new System.Drawing.Size(86, 13);
			this.labelFusePosition.TabIndex = 31;
			this.labelFusePosition.Text = "Earthing Position";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Enabled = false;
			this.label2.Location = new System.Drawing.Point(3, 33);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(87, 13);
			this.label2.TabIndex = 36;
			this.label2.Text = "Earth Fuse Fitted";
			this.label2.Click += new System.EventHandler(this.label2_Click);
			// 
			// checkBoxGenerateWithFault
			// 
			this.checkBoxGenerateWithFault.AutoSize = true;
			this.checkBoxGenerateWithFault.Checked = true;
			this.checkBoxGenerateWithFault.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxGenerateWithFault.Enabled = false;
			this.checkBoxGenerateWithFault.Location = new System.Drawing.Point(208, 82);
			this.checkBoxGenerateWithFault.Name = "checkBoxGenerateWithFault";
			this.checkBoxGenerateWithFault.Size = new System.Drawing.Size(15, 14);
			this.checkBoxGenerateWithFault.TabIndex = 39;
			this.checkBoxGenerateWithFault.UseVisualStyleBackColor = true;
			this.checkBoxGenerateWithFault.CheckedChanged += new System.EventHandler(this.checkBoxGenerateWithFault_CheckedChanged);
			// 
			// checkBox2
			// 
			this.checkBox2.AutoSize = true;
			this.checkBox2.Checked = true;
			this.checkBox2.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox2.Enabled = false;
			this.checkBox2.Location = new System.Drawing.Point(208, 33);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(15, 14);
			this.checkBox2.TabIndex = 35;
			this.checkBox2.UseVisualStyleBackColor = true;
			this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
			// 
			// labelGenerateWithFault
			// 
			this.labelGenerateWithFault.AutoSize = true;
			this.labelGenerateWithFault.Enabled = false;
			this.labelGenerateWithFault.Location = new System.Drawing.Point(3, 82);
			this.labelGenerateWithFault.Name = "labelGenerateWithFault";
			this.labelGenerateWithFault.Size = new System.Drawing.Size(146, 13);
			this.labelGenerateWithFault.TabIndex = 40;
			this.labelGenerateWithFault.Text = "Inverter Generates With Fault";
			// 
			// comboBox1
			// 
			this.comboBox1.Enabled = false;
			this.comboBox1.FormattingEnabled = true;
			this.comboBox1.Location = new System.Drawing.Point(174, 53);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(92, 21);
			this.comboBox1.TabIndex = 32;
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// labelFaultDetectionEnabled
			// 
			this.labelFaultDetectionEnabled.AutoSize = true;
			this.labelFaultDetectionEnabled.Location = new System.Drawing.Point(3, 10);
			this.labelFaultDetectionEnabled.Name = "labelFaultDetectionEnabled";
			this.labelFaultDetectionEnabled.Size = new System.Drawing.Size(149, 13);
			this.labelFaultDetectionEnabled.TabIndex = 38;
			this.labelFaultDetectionEnabled.Text = "Earth Fault Detection Enabled";
			// 
			// EarthFuse
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ContextMenuStrip = this.contextMenuStrip1;
			this.Controls.Add(this.labelFaultDetectionEnabled);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.labelGenerateWithFault);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.checkBox2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.checkBoxGenerateWithFault);
			this.Controls.Add(this.checkBoxFaultDetectionEnabled);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.labelFusePosition);
			this.Name = "EarthFuse";
			this.Size = new System.Drawing.Size(325, 105);
			this.Load += new System.EventHandler(this.EarthFuse_Load);
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}

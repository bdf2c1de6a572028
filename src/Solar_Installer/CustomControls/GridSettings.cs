/*
 * Builds a grid-settings panel. It reads the country code, inverter model and AC firmware version
 * from the device, then creates a value box, caption and units control for each configured grid
 * variable that passes the firmware and editability checks, and fills them with the device's
 * current values. Fields start read-only. An installer ID plus a four-hex-digit key accepted by
 * CheckUserKey clears GridSettingsLocked. Every lock change rebuilds the grid through
 * reLoadAllControls, which disposes the old controls and then calls SetUp and ReadGridSettings in
 * that order. While unlocked, Load Country Defaults fills the editable fields, and Write Settings
 * validates every editable field, rechecks the country code and model, writes the installer ID and
 * then each value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Norsarix.DeviceAccess;
using TortaRia;
using System.Security.Cryptography;

namespace Solar_Installer.CustomControls
{
    public partial class GridSettings : UserControl
    {
        /// <summary>
        /// Placement record shared with the caller. Its X and Y position this control in each
        /// constructor, and SizeAndMove returns to them when the scale factor is 1 or more.
        /// </summary>
        private ControlList _control;
        /// <summary>
        /// Source of every configuration lookup, display-text lookup, device read and write, and
        /// status message used here.
        /// </summary>
        Common _common;
        /// <summary>
        /// Row 0 holds each entry's value TextBox and row 1 its caption Label. Row 2 holds a units
        /// Label, or an ms/s ComboBox for editable time values. Column n is the n-th created entry,
        /// so at most 32 entries fit, and only the first NumGridControlsCreated columns are
        /// current.
        /// </summary>
        public Control[,] GridControls = new Control[3, 32];
        /// <summary>
        /// Starts as a bare Control that is never added to this control, so reLoadAllControls'
        /// Contains check is false until SetUp creates the real button.
        /// </summary>
        public Control GridWriteButton = new Control();
        public Control GridLoadButton = new Control();
        /// <summary>
        /// Same placeholder pattern: replaced by a real Label only when createNoEditLabel runs.
        /// </summary>
        public Control NoEditLabel = new Control();
        public Control UnlockButton = new Control();
        /// <summary>
        /// Y coordinate of the first grid row. Each further column-0 row sits 30 pixels lower, and
        /// the Write and Load buttons go just below the last row.
        /// </summary>
        private int postionOffset = 80;
        /// <summary>
        /// Horizontal shift for entries whose configured Column is not 0. These are drawn to the
        /// right on the row of the previous entry.
        /// </summary>
        private int columnOffset = 100;
        /// <summary>
        /// Country code and model captured in SetUp after both pass validation. Default, min, max
        /// and password lookups use them, and Write_Click compares the device's current values
        /// against them before writing.
        /// </summary>
        private int countryCodeCopy, invModelCopy;
        /// <summary>
        /// An installer ID equal to this value is shown as "FACTORY" in the Last Changed By box.
        /// </summary>
        public readonly int FACTORY_UID = 554000999;
        /// <summary>
        /// Installer ID accepted by the last successful unlock. Write_Click writes it to the device
        /// before any grid value. It stays empty until an unlock succeeds.
        /// </summary>
        private string currentInstallerID = "";
        /// <summary>
        /// True by default, so SetUp builds read-only fields and no Write or Load buttons until
        /// button_Unlock_Click accepts a key.
        /// </summary>
        private bool GridSettingsLocked = true;
        /// <summary>
        /// Number of filled columns in GridControls; the reload, read, default and write loops stop
        /// here. It is zero before the first SetUp, so the first reload disposes nothing.
        /// </summary>
        int NumGridControlsCreated;

        /// <summary>
        /// Builds only the designer layout. _common stays null, so no captions, placement or grid
        /// loading happen here.
        /// </summary>
        public GridSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds itself to the group box first, then sets localized captions and takes its position
        /// from the ControlList. With auto scan on, it queries the device at once through
        /// reLoadAllControls; otherwise the grid stays empty until RefreshControl runs.
        /// </summary>
        public GridSettings(Common common, System.Windows.Forms.GroupBox gb, ControlList cont)
        {
            _common = common;
            _control = cont;

            InitializeComponent();
            gb.Controls.Add(this);

            // The three fixed captions come from the configuration's display-text lookup, so they
            // follow the configured language.
            label1.Text = _common._config.getDisplayText("Installer ID");
            LastChangedByLabel.Text = _common._config.getDisplayText("Last Changed By");
            button_Unlock.Text = _common._config.getDisplayText("Unlock");
            Left = _control.X;
            Top = _control.Y;
            
            if (_common.mAutoScan)
            {
                // Runs SetUp and ReadGridSettings in the locked state, so the first grid is
                // read-only.
                reLoadAllControls();
            }
            // Writes the position back to the shared ControlList so later SizeAndMove calls
            // restore the same spot.
            _control.X = this.Left;
            _control.Y = this.Top;
        }
        /// <summary>
        /// Same sequence as the group box overload, but hosted on a tab page.
        /// </summary>
        public GridSettings(Common common, System.Windows.Forms.TabPage tp, ControlList cont)
        {
            _common = common;
            _control = cont;

            InitializeComponent();
            tp.Controls.Add(this);

            label1.Text = _common._config.getDisplayText("Installer ID");
            LastChangedByLabel.Text = _common._config.getDisplayText("Last Changed By");
            button_Unlock.Text = _common._config.getDisplayText("Unlock");
            Left = _control.X;
            Top = _control.Y;

            if (_common.mAutoScan)
            {
                reLoadAllControls();
            }
            _control.X = this.Left;
            _control.Y = this.Top;
        }
        /// <summary>
        /// Hosts the control on a form. This overload sets captions and position but builds no
        /// grid; a later RefreshControl("ignorecheckbox") does that.
        /// </summary>
        public GridSettings(Common common, System.Windows.Forms.Form frm, ControlList cont)
        {
            _common = common;
            _control = cont;

            InitializeComponent();
            frm.Controls.Add(this);

            label1.Text = _common._config.getDisplayText("Installer ID");
            LastChangedByLabel.Text = _common._config.getDisplayText("Last Changed By");
            button_Unlock.Text = _common._config.getDisplayText("Unlock");
            Left = _control.X;
            Top = _control.Y;
            _control.X = this.Left;
            _control.Y = this.Top;
        }

        /// <summary>
        /// Same sequence as the group box overload, hosted on a panel.
        /// </summary>
        public GridSettings(Common common, System.Windows.Forms.Panel pnl, ControlList cont)
        {
            _common = common;
            _control = cont;

            InitializeComponent();
            pnl.Controls.Add(this);

            label1.Text = _common._config.getDisplayText("Installer ID");
            LastChangedByLabel.Text = _common._config.getDisplayText("Last Changed By");
            button_Unlock.Text = _common._config.getDisplayText("Unlock");
            Left = _control.X;
            Top = _control.Y;

            if (_common.mAutoScan)
            {
                reLoadAllControls();
            }
            _control.X = this.Left;
            _control.Y = this.Top;
        }

        /// <summary>
        /// Builds the control without adding it to a parent. The caller must add it to a container
        /// before it can be seen, although auto scan still reads the device here.
        /// </summary>
        public GridSettings(Common common, ControlList cont)
        {
            _common = common;
            _control = cont;

            InitializeComponent();

            label1.Text = _common._config.getDisplayText("Installer ID");
            LastChangedByLabel.Text = _common._config.getDisplayText("Last Changed By");
            button_Unlock.Text = _common._config.getDisplayText("Unlock");
            Left = _control.X;
            Top = _control.Y;

            if (_common.mAutoScan)
            {
                reLoadAllControls();
            }
            _control.X = this.Left;
            _control.Y = this.Top;
        }


        /// <summary>
        /// When the width scale factor is below 1, a control at X 340 or more moves to the left
        /// edge at NextPosition, and one left of 340 stays where it is. At a factor of 1 or more it
        /// returns to the position stored in _control. Example: factor 0.8, X 400 and NextPosition
        /// 500 give (0, 500).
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
        /// Only the mode "ignorecheckbox" rebuilds and rereads the grid; any other mode string
        /// leaves the control unchanged.
        /// </summary>
        public void RefreshControl(string mode)
        {
            if (mode == "ignorecheckbox")
            {
                reLoadAllControls();
            }
        }

        /// <summary>
        /// Height reserved for this control, matching the 350-pixel height set in the designer
        /// layout.
        /// </summary>
        public static int VerticalOffset // fixed offset
        {
            get
            {
                return 350;
            }
        }

        /// <summary>
        /// Queries the device, validates the country code and model, and creates the grid controls
        /// for the current lock state. Any failed read or check replaces the grid with the locked
        /// notice and returns with NumGridControlsCreated still 0.
        /// </summary>
        public void SetUp()
        {
            // numCreated is the next free GridControls column. columnPos counts the column-0 rows
            // placed so far and drives the vertical layout.
            int i = 0, numCreated = 0, columnPos = 0;
            int numControls = _common._config.NumGridControls;
            string varUnits = "";
            bool controlIsLocked = false;

            SuspendLayout();

            // find country code
            _common._mainapp.country_code = BaseProtocol.ToInteger(_common.ReadVariable("CC", "H", R_W_UTIL.VARIABLE_CLASS.Monitor_Readonly));
            // Each device read is tried up to three times. A converted result of -1 counts as a
            // failed read.
            if (_common._mainapp.country_code == -1)
                _common._mainapp.country_code = BaseProtocol.ToInteger(_common.ReadVariable("CC", "H", R_W_UTIL.VARIABLE_CLASS.Monitor_Readonly));
            if (_common._mainapp.country_code == -1)
                _common._mainapp.country_code = BaseProtocol.ToInteger(_common.ReadVariable("CC", "H", R_W_UTIL.VARIABLE_CLASS.Monitor_Readonly));
            // After three failed reads the user sees a comms error, the locked notice appears in
            // place of the grid, and no controls are created.
            if (_common._mainapp.country_code == -1)
            {
                MessageBox.Show(_common._config.getDisplayText("ErrorComms") + ", " + _common._config.getDisplayText("GridSettingsLocked"));
                createNoEditLabel();
                return;
            }
            // find inverter model
            _common._mainapp.inv_model = BaseProtocol.ToInteger(_common.ReadVariable("??", "H", R_W_UTIL.VARIABLE_CLASS.Monitor_Readonly));
            // The inverter model uses the same three-attempt pattern and the same failure
            // handling.
            if (_common._mainapp.inv_model == -1)
                _common._mainapp.inv_model = BaseProtocol.ToInteger(_common.ReadVariable("??", "H", R_W_UTIL.VARIABLE_CLASS.Monitor_Readonly));
            if (_common._mainapp.inv_model == -1)
                _common._mainapp.inv_model = BaseProtocol.ToInteger(_common.ReadVariable("??", "H", R_W_UTIL.VARIABLE_CLASS.Monitor_Readonly));
            if (_common._mainapp.inv_model == -1)
            {
                MessageBox.Show(_common._config.getDisplayText("ErrorComms") + ", " + _common._config.getDisplayText("GridSettingsLocked"));
                createNoEditLabel();
                return;
            }
            // find ac firmware version
            _common._mainapp.inv_ac_firmware_version = BaseProtocol.ToInteger(_common.ReadVariable("2#", "H", R_W_UTIL.VARIABLE_CLASS.Monitor_Readonly)); 
            // A firmware version below 30 hides entries with Index 17 or more below, and
            // LoadDefault_Click uses it to raise low frequency defaults.
            if (_common._mainapp.inv_ac_firmware_version == -1)
                _common._mainapp.inv_ac_firmware_version = BaseProtocol.ToInteger(_common.ReadVariable("2#", "H", R_W_UTIL.VARIABLE_CLASS.Monitor_Readonly));
            if (_common._mainapp.inv_ac_firmware_version == -1)
                _common._mainapp.inv_ac_firmware_version = BaseProtocol.ToInteger(_common.ReadVariable("2#", "H", R_W_UTIL.VARIABLE_CLASS.Monitor_Readonly));
            if (_common._mainapp.inv_ac_firmware_version == -1)
            {
                MessageBox.Show(_common._config.getDisplayText("ErrorComms") + ", " + _common._config.getDisplayText("GridSettingsLocked"));
                createNoEditLabel();
                return;
            }

            // inverter is talking and we have a country and model, create the appropriate controls
            if (!_common._config.checkGridCountryCode(_common._mainapp.country_code))
            {
                MessageBox.Show(_common._config.getDisplayText("InvalidCountry") + ", " + _common._config.getDisplayText("GridSettingsLocked"));
                createNoEditLabel();
                return;
            }

            // The country code must be known to the configuration, and the model must be allowed
            // for that country. Either failure locks the grid.
            if (!_common._config.checkGridInverterModel(_common._mainapp.country_code, _common._mainapp.inv_model))
            {
                MessageBox.Show(_common._config.getDisplayText("InvalidModel") + ", " + _common._config.getDisplayText("GridSettingsLocked"));
                createNoEditLabel();
                return;
            }

            // The snapshot is taken only after both checks pass, so the later lookups and the
            // change check in Write_Click work from a validated pair.
            countryCodeCopy = _common._mainapp.country_code;
            invModelCopy = _common._mainapp.inv_model;

            // fail the cases above and go no further
            numCreated = 0;
            columnPos = 0;
            // Walks the configured list in order. A null Var ends the walk even when numControls
            // is larger.
            for (i = 0; i < numControls; i++)
            {
                    if (_common._config.GridControlList[i].Var == null) break;

                    // The lock state sets ReadOnly on each text box in this pass. The time-pairing
                    // case below can force it to true even when the grid is unlocked.
                    if (GridSettingsLocked) { controlIsLocked = true; }
                    else { controlIsLocked = false; }

                    // On firmware below 30, entries with Index 17 or above are dropped entirely,
                    // so they take neither a column nor a row.
                    if (_common._mainapp.inv_ac_firmware_version < 30 && _common._config.GridControlList[i].Index >= 17)
                    {
                        /* Skip controls not supported by old firmware */
                        continue;
                    }

                    // Entries the configuration does not allow editing for this country and model
                    // are skipped, with one exception below.
                    if (!_common._config.isGridValueEditable(countryCodeCopy, invModelCopy, _common._config.GridControlList[i].Index))
                    {
                        // Exception: a time entry ("T") directly after a "V", "F" or "F2" entry
                        // that was just created is still shown, read-only, beside it. The i - 1
                        // index is valid because numCreated > 0 means an earlier entry was
                        // processed.
                        if (numCreated > 0 && _common._config.GridControlList[i].VarType == "T")
                        {
                            /* aggregate both records in GridControls[] */
                            if (GridControls[0, (numCreated - 1)].Name == _common._config.GridControlList[i - 1].Var && (_common._config.GridControlList[i - 1].VarType == "V" || _common._config.GridControlList[i - 1].VarType == "F" || _common._config.GridControlList[i - 1].VarType == "F2"))
                            {
                                /* the two records match - aggregate times rather than create separate control */
                                controlIsLocked = true;
                            }
                            else
                            {
                                // The last created control belongs to a different variable, so
                                // this non-editable time entry is dropped.
                                continue;
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    // Value box. Its Name is the device variable name, which ReadGridSettings,
                    // LoadDefault_Click and Write_Click use to find the configuration entry again.
                    GridControls[0, numCreated] = new TextBox();
                    ((TextBox)GridControls[0, numCreated]).ReadOnly = controlIsLocked;
                    // Column-0 entries start a new row at y = 80 + 30 * columnPos; other columns
                    // reuse the previous row (columnPos - 1), shifted right by columnOffset.
                    // Example: the first column-0 entry lands at (174, 80) and columnPos becomes
                    // 1. A following column-1 entry then lands at (274, 80).
                    if (_common._config.GridControlList[i].Column == 0)
                    {
                        GridControls[0, numCreated].Location = new System.Drawing.Point(174, postionOffset + (30 * columnPos));
                    }
                    else
                    {
                        GridControls[0, numCreated].Location = new System.Drawing.Point(174 + columnOffset, postionOffset + (30 * (columnPos - 1)));
                    }
                    GridControls[0, numCreated].Name = _common._config.GridControlList[i].Var;
                    GridControls[0, numCreated].Size = new System.Drawing.Size(50, 20);
                    GridControls[0, numCreated].TabIndex = numCreated;
                    this.Controls.Add(GridControls[0, numCreated]);

                    // Caption at x 10. For entries outside column 0 it is shifted and hidden, so
                    // each row shows one caption.
                    GridControls[1, numCreated] = new Label();
                    GridControls[1, numCreated].AutoSize = true;
                    if (_common._config.GridControlList[i].Column == 0)
                    {
                        GridControls[1, numCreated].Location = new System.Drawing.Point(10, postionOffset + (30 * columnPos));
                    }
                    else
                    {
                        GridControls[1, numCreated].Location = new System.Drawing.Point(10 + columnOffset, postionOffset + (30 * (columnPos - 1)));
                        GridControls[1, numCreated].Visible = false;
                    }
                    GridControls[1, numCreated].Name = "label" + i.ToString();
                    GridControls[1, numCreated].Size = new System.Drawing.Size(180, 13);
                    GridControls[1, numCreated].TabIndex = 0;

                    // Write_Click uses this caption text to prefix its error messages for the
                    // entry.
                    GridControls[1, numCreated].Text = _common._config.GridControlList[i].TextString;
                    this.Controls.Add(GridControls[1, numCreated]);

                    // Only an editable time value gets an ms/s selector, with index 0 for ms and
                    // index 1 for s; the read, default and write code all rely on this order. A
                    // read-only time value gets a plain label whose text ReadGridSettings later
                    // sets.
                    if (_common._config.GridControlList[i].VarType == "T" && !controlIsLocked)
                    {
                        GridControls[2, numCreated] = new ComboBox();
                        // add units to combobox
                        ((ComboBox)GridControls[2, numCreated]).Items.Insert(0, "ms");
                        ((ComboBox)GridControls[2, numCreated]).Items.Insert(1, "s");
                        ((ComboBox)GridControls[2, numCreated]).SelectedIndex = 0;
                        ((ComboBox)GridControls[2, numCreated]).FlatStyle = FlatStyle.Popup;
                        GridControls[2, numCreated].ForeColor = this.ForeColor;
                        ((ComboBox)GridControls[2, numCreated]).DropDownStyle = ComboBoxStyle.DropDownList;
                        GridControls[2, numCreated].AutoSize = true;
                        if (_common._config.GridControlList[i].Column == 0)
                        {
                            GridControls[2, numCreated].Location = new System.Drawing.Point(228, postionOffset + (30 * columnPos));
                        }
                        else
                        {
                            GridControls[2, numCreated].Location = new System.Drawing.Point(228 + columnOffset, postionOffset + (30 * (columnPos - 1)));
                        }
                        GridControls[2, numCreated].Name = "label" + numCreated.ToString();
                        GridControls[2, numCreated].Size = new System.Drawing.Size(50, 20);
                        GridControls[2, numCreated].TabIndex = 0;
                    }
                    else
                    {
                        // Fixed units label: V for voltage, Hz for both frequency types, ms for a
                        // read-only time value until ReadGridSettings sets the real unit, and
                        // empty for unknown types.
                        GridControls[2, numCreated] = new Label();
                        GridControls[2, numCreated].AutoSize = true;
                        if (_common._config.GridControlList[i].Column == 0)
                        {
                            GridControls[2, numCreated].Location = new System.Drawing.Point(228, postionOffset + (30 * columnPos));
                        }
                        else
                        {
                            GridControls[2, numCreated].Location = new System.Drawing.Point(228 + columnOffset, postionOffset + (30 * (columnPos - 1)));
                        }
                        GridControls[2, numCreated].Name = "label" + numCreated.ToString();
                        GridControls[2, numCreated].Size = new System.Drawing.Size(35, 13);
                        GridControls[2, numCreated].TabIndex = 0;
                        switch (_common._config.GridControlList[i].VarType)
                        {
                            case "V":
                                varUnits = "V";
                                break;
                            case "F":
                            case "F2":
                                varUnits = "Hz";
                                break;
                            case "T":
                                varUnits = "ms";
                                break;
                            default:
                                varUnits = "";
                                break;
                        }
                        GridControls[2, numCreated].Text = varUnits;
                    }
                    this.Controls.Add(GridControls[2, numCreated]);
                    // The column index advances for every created entry, but the row counter
                    // advances only for column-0 entries.
                    numCreated++;
                    if (_common._config.GridControlList[i].Column == 0)
                    {
                        columnPos++;
                    }
            }

            // With nothing created, the locked notice replaces the grid. The Write and Load
            // buttons are added only when entries exist and the settings are unlocked.
            NumGridControlsCreated = numCreated;
            if (NumGridControlsCreated == 0)
            {
                createNoEditLabel();
            }
            else
            {
                if (!GridSettingsLocked)
                {
                    GridWriteButton = new Button();
                    GridWriteButton.BackColor = System.Drawing.SystemColors.Control;
                    ((Button)GridWriteButton).FlatStyle = FlatStyle.Popup;
                    GridWriteButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    GridWriteButton.ForeColor = this.ForeColor;
                    ((Button)GridWriteButton).UseVisualStyleBackColor = false;
                    // Placed just below the last row. With three column-0 rows (columnPos 3), the
                    // Write button sits at y 80 + 25 + 90 = 195 and the Load button at y 190.
                    GridWriteButton.Location = new System.Drawing.Point(228, postionOffset + 25 + (30 * columnPos));
                    GridWriteButton.Name = "Write";
                    GridWriteButton.Size = new System.Drawing.Size(124, 23);
                    GridWriteButton.TabIndex = 1;
                    GridWriteButton.Text = _common._config.getDisplayText("Write Settings");
                    GridWriteButton.Click += new EventHandler(this.Write_Click);
                    this.Controls.Add(GridWriteButton);
                    GridLoadButton = new Button();
                    GridLoadButton.BackColor = System.Drawing.SystemColors.Control;
                    ((Button)GridLoadButton).FlatStyle = FlatStyle.Popup;
                    GridLoadButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    GridLoadButton.ForeColor = this.ForeColor;
                    ((Button)GridLoadButton).UseVisualStyleBackColor = false;
                    GridLoadButton.Location = new System.Drawing.Point(3, postionOffset + 20 + (30 * columnPos));
                    GridLoadButton.Name = "LoadDefault";
                    GridLoadButton.Size = new System.Drawing.Size(160, 23);
                    GridLoadButton.TabIndex = 2;
                    GridLoadButton.Text = _common._config.getDisplayText("Load Country Defaults");
                    GridLoadButton.Click += new System.EventHandler(this.LoadDefault_Click);
                    this.Controls.Add(GridLoadButton);
                    ResumeLayout(false);
                    PerformLayout();
                }
            }
            // Processes queued window messages so the newly added controls can paint before the
            // caller continues.
            Application.DoEvents();
        }

        /// <summary>
        /// Adds a fresh label with the locked-settings text. reLoadAllControls removes and disposes
        /// it on the next rebuild.
        /// </summary>
        private void createNoEditLabel()
        {
            NoEditLabel = new Label();
            NoEditLabel.Location = new System.Drawing.Point(10, 100);
            NoEditLabel.Name = "No edit";
            NoEditLabel.Size = new System.Drawing.Size(200, 23);
            NoEditLabel.TabIndex = 0;
            NoEditLabel.Text = _common._config.getDisplayText("GridSettingsLocked");
            this.Controls.Add(NoEditLabel);           
        }
        /// <summary>
        /// Order matters here. The old triplets and buttons are removed and disposed, and the count
        /// is reset. Then SetUp rebuilds for the current lock state, and ReadGridSettings fills in
        /// the values. Lock changes, default loads and detected country or model changes all come
        /// through here.
        /// </summary>
        private void reLoadAllControls()
        {
            int i;
            
            // Only the first NumGridControlsCreated columns hold live controls. Columns beyond
            // that can still reference controls disposed in an earlier rebuild, which is why every
            // loop stops at the count.
            for (i = 0; i < NumGridControlsCreated; i++)
            {
                this.Controls.Remove(GridControls[0, i]);
                GridControls[0, i].Dispose();
                this.Controls.Remove(GridControls[1, i]);
                GridControls[1, i].Dispose();
                this.Controls.Remove(GridControls[2, i]);
                GridControls[2, i].Dispose();
            }
            NumGridControlsCreated = 0;
            // Contains is false for the initial placeholder Controls, so nothing is disposed
            // before SetUp has created real ones.
            if (this.Contains(NoEditLabel))
            {
                this.Controls.Remove(NoEditLabel);
                NoEditLabel.Dispose();
            }
            if (this.Contains(GridWriteButton))
            {
                this.Controls.Remove(GridWriteButton);
                GridWriteButton.Dispose();
            }
            if (this.Contains(GridLoadButton))
            {
                this.Controls.Remove(GridLoadButton);
                GridLoadButton.Dispose();
            }
            SetUp();
            ReadGridSettings();
        }

        /// <summary>
        /// Rebuilds and rereads the grid first, then overwrites only the editable text boxes with
        /// the configured defaults for the snapshot country and model. Nothing reaches the device
        /// until Write Settings is pressed.
        /// </summary>
        private void LoadDefault_Click(object sender, System.EventArgs e)
        {
            int i, j;
            int numDefaultProfileControls = _common._config.NumGridControls;
            reLoadAllControls();
            for (i = 0; i < NumGridControlsCreated; i++)
            {
                /* check for no controls created or end of created controls in range */
                if (GridControls[0, i] == null)
                {
                    // A null slot ends the scan early.
                    return;
                }
                /* read only not allowed - input masked allowed*/
                if (((TextBox)GridControls[0, i]).ReadOnly != true)
                {
                    // Finds the configuration entry by variable name to get its Index and type.
                    for (j = 0; j < numDefaultProfileControls; j++)
                    {
                        if (GridControls[0, i].Name == _common._config.GridControlList[j].Var)
                        {
                            int varDefaultValue;
                            string varType;
                            varDefaultValue = _common._config.getGridDefaultValue(countryCodeCopy, invModelCopy, _common._config.GridControlList[j].Index);
                            varType = _common._config.GridControlList[j].VarType;
                            // On firmware below 30, a frequency default under 455 is raised to
                            // 455, which formatGridSettings shows as 45.5.
                            if (_common._mainapp.inv_ac_firmware_version < 30 && varType == "F" && varDefaultValue < 455)
                            {
                                varDefaultValue = 455;
                            }
                            /* fix up units if needed */
                            if (varType == "T")
                            {
                                // A time default carries its unit in its sign: negative means
                                // milliseconds (index 0), zero or positive means seconds (index
                                // 1). Example: -200 shows 200 with ms selected, and 2 shows 2 with
                                // s. The ComboBox cast holds because only editable rows reach this
                                // point.
                                if (varDefaultValue < 0)
                                {
                                    varDefaultValue = Math.Abs(varDefaultValue);
                                    ((ComboBox)GridControls[2, i]).SelectedIndex = 0;
                                }
                                else
                                {
                                    ((ComboBox)GridControls[2, i]).SelectedIndex = 1;
                                }
                            }
                            // Converts the raw integer to display text; for example, a V default
                            // of 2300 becomes 230.0.
                            GridControls[0, i].Text = formatGridSettings(varType, varDefaultValue);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the Last Changed By box and every created value box from the device, choosing the
        /// read token by the entry's type.
        /// </summary>
        private void ReadGridSettings()
        {
            int i, j;
            int numDefaultProfileControls = _common._config.NumGridControls;
            string token = "";
            int varValue;
            string Value;

            if (this.Contains(LastChangedByText))
            {
                // If the installer ID is not a valid integer, Int32.Parse throws, the catch
                // ignores it, and the raw text is shown.
                Value = _common.ReadInstallerID();
                try
                {
                    if (Int32.Parse(Value) == FACTORY_UID) Value = "FACTORY";
                }
                catch (Exception) { }
                LastChangedByText.Text = Value;
            }

            // Reads each created entry with the token for its type: div10 for V and F, div100 for
            // F2, and H for time values. Other types are left unread.
            for (i = 0; i < NumGridControlsCreated; i++)
            {
                if (GridControls[0, i] == null)
                {
                    return;
                }
                // look up the units type expected for this variable @ j
                for (j = 0; j < numDefaultProfileControls; j++)
                {
                    if (GridControls[0, i].Name == _common._config.GridControlList[j].Var)
                    {
                        switch (_common._config.GridControlList[j].VarType)
                        {
                            case "V":
                            case "F":
                                token = "div10";
                                // read value
                                Value = _common.ReadVariable(GridControls[0, i].Name, token, R_W_UTIL.VARIABLE_CLASS.Monitor_Readonly);
                                // A null or "----" result triggers one retry. The text box then
                                // shows whatever the second read returned.
                                if (Value == null || Value == "----") Value = _common.ReadVariable(GridControls[0, i].Name, token, R_W_UTIL.VARIABLE_CLASS.Monitor_Readonly);
                                GridControls[0, i].Text = Value;
                                break;
                            case "F2":
                                token = "div100";
                                // read value
                                Value = _common.ReadVariable(GridControls[0, i].Name, token, R_W_UTIL.VARIABLE_CLASS.Monitor_Readonly);
                                if (Value == null || Value == "----") Value = _common.ReadVariable(GridControls[0, i].Name, token, R_W_UTIL.VARIABLE_CLASS.Monitor_Readonly);
                                GridControls[0, i].Text = Value;
                                break;
                            case "T":
                                token = "H";
                                // read value
                                Value = _common.ReadVariable(GridControls[0, i].Name, token, R_W_UTIL.VARIABLE_CLASS.Monitor_Readonly);
                                // Time values come back signed: negative means milliseconds,
                                // otherwise seconds. The magnitude goes in the text box. The unit
                                // goes into the row-2 label for read-only rows, or selects
                                // ComboBox index 0 or 1 for editable rows. Example: -300 shows 300
                                // ms, and 5 shows 5 s.
                                if (Value == null || Value == "----") Value = _common.ReadVariable(GridControls[0, i].Name, token, R_W_UTIL.VARIABLE_CLASS.Monitor_Readonly);
                                // fix up units if needed
                                if (Value != null && Value != "----")
                                {
                                    varValue = BaseProtocol.ToInteger(Value);
                                    if (varValue < 0)
                                    {
                                        varValue = Math.Abs(varValue);
                                        Value = String.Format("{0:F0}", varValue);
                                        if (((TextBox)GridControls[0, i]).ReadOnly)
                                        {
                                            GridControls[2, i].Text = "ms";
                                        }
                                        else
                                        {
                                            ((ComboBox)GridControls[2, i]).SelectedIndex = 0;
                                        }
                                    }
                                    else
                                    {
                                        Value = String.Format("{0:F0}", varValue);
                                        if (((TextBox)GridControls[0, i]).ReadOnly)
                                        {
                                            GridControls[2, i].Text = "s";
                                        }
                                        else
                                        {
                                            ((ComboBox)GridControls[2, i]).SelectedIndex = 1;
                                        }
                                    }
                                }
                                // After a failed retry the failure text is shown unchanged, and
                                // the unit is left as it was.
                                GridControls[0, i].Text = Value;
                                break;
                            default:
                                break;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Formats a raw device integer as text. V and F divide by 10 with one decimal (2300 gives
        /// 230.0), F2 divides by 100 with two decimals (5013 gives 50.13), and T is shown as a
        /// whole number. Unknown types give an empty string, and the decimal separator follows the
        /// current culture.
        /// </summary>
        private string formatGridSettings(string varType, int varValue)
        {
            string retString = "";
            switch (varType)
            {
                case "V":
                case "F":
                    retString = String.Format("{0:F1}", varValue / 10.0);
                    break;
                case "F2":
                    retString = String.Format("{0:F2}", varValue / 100.0);
                    break;
                case "T":
                    retString = String.Format("{0:F0}", varValue);
                    break;
                default:
                    break;
            }
            return retString;
        }

        /// <summary>
        /// One pending write: the variable name and the scaled or signed integer to send. Var stays
        /// null for entries that are not written.
        /// </summary>
        public struct WriteBufferStruct
        {
            public string Var;
            public int VarValue;
        };

        /// <summary>
        /// Works in three phases: it validates every editable value, rechecks the device's country
        /// code and model, then writes the installer ID followed by the values. Any failure before
        /// the last phase returns with nothing written.
        /// </summary>
        private void Write_Click(object sender, System.EventArgs e)
        {
            int i, j;
            int numDefaultProfileControls = _common._config.NumGridControls;
            int varInputValue = 0;
            double dv;
            int varMaxValue, varMinValue;
            int varWriteValue = 0;
            // Holds one slot per created entry, indexed like GridControls. Read-only entries leave
            // Var null so the write loop skips them.
            WriteBufferStruct[] TempSettingToWrite = new WriteBufferStruct[NumGridControlsCreated];

            int result;

            /* validate all editable controls and collect the values to write */
            for (i = 0; i < NumGridControlsCreated; i++)
            {
                // A null slot ends validation; the rest of the buffer stays empty.
                if (GridControls[0, i] == null)
                {
                    break;
                }
                /* read only not allowed - input masked allowed*/
                if (((TextBox)GridControls[0, i]).ReadOnly != true)
                {
                    for (j = 0; j < numDefaultProfileControls; j++)
                    {
                        if (GridControls[0, i].Name == _common._config.GridControlList[j].Var)
                        {
                            // look up max and min values
                            varMaxValue = _common._config.getGridMaxValue(countryCodeCopy, invModelCopy, _common._config.GridControlList[j].Index);
                            // Limits for the snapshot country and model. For time values they use
                            // the same sign convention as the values themselves.
                            varMinValue = _common._config.getGridMinValue(countryCodeCopy, invModelCopy, _common._config.GridControlList[j].Index);
                            // check input is valid
                            try
                            {
                                // Double.Parse follows the current culture. A FormatException
                                // aborts the whole write, and the message names the entry by its
                                // caption.
                                dv = Double.Parse(GridControls[0, i].Text);
                            }
                            catch (System.FormatException)
                            {
                                MessageBox.Show(GridControls[1, i].Text + " " + _common._config.getDisplayText("InvalidFormat"));
                                return;
                            }
                            switch (_common._config.GridControlList[j].VarType)
                            {
                                case "V":
                                case "F":
                                    // Adds half a tenth before truncating so positive input rounds
                                    // to the nearest tenth. 230.04 becomes 2300, and 230.06
                                    // becomes 2301.
                                    varInputValue = (int)((dv + 0.05) * 10);
                                    varWriteValue = varInputValue;
                                    break;
                                case "F2":
                                    // Same rounding at hundredths: 50.126 becomes 5013.
                                    varInputValue = (int)((dv + 0.005) * 100);
                                    varWriteValue = varInputValue;
                                    break;
                                case "T":
                                    // A selected ms is sent as a negative whole number and s as a
                                    // positive one, so 250 ms becomes -250 and 2 s becomes 2.
                                    if (((ComboBox)GridControls[2, i]).SelectedIndex == 0)
                                    {
                                        varInputValue = -((int)(dv + 0.5)); // milliseconds
                                    }
                                    else
                                    {
                                        varInputValue = (int)(dv + 0.5);
                                    }
                                    varWriteValue = varInputValue;

                                    // For the range check only, all three values are converted to
                                    // milliseconds: a negative value is already in ms and is
                                    // negated, and a positive value is seconds times 1000.
                                    // Example: min -100, max 5 and input 2 s give 100 <= 2000 <=
                                    // 5000, which is in range, and 2 is stored for writing.
                                    varMinValue = varMinValue < 0 ? -varMinValue : varMinValue * 1000;
                                    varMaxValue = varMaxValue < 0 ? -varMaxValue : varMaxValue * 1000;
                                    varWriteValue = varWriteValue < 0 ? -varWriteValue : varWriteValue * 1000;
                                    break;
                                default:
                                    break;
                            }
                            // One out-of-range value stops the method before the device is
                            // touched, so no value is written.
                            if (varWriteValue >= varMinValue && varWriteValue <= varMaxValue)
                            {
                                TempSettingToWrite[i].Var = _common._config.GridControlList[j].Var;
                                TempSettingToWrite[i].VarValue = varInputValue;
                            }
                            else
                            {
                                _common.ShowStatusMessage("WriteFail", 100);
                                MessageBox.Show(GridControls[1, i].Text + " " + _common._config.getDisplayText("OutOfRange"));
                                return; // do not proceed to write
                            }
                            break;
                        }
                    }
                }
            }

            /* check coutry code not changed, and inverter model not changed */
            result = BaseProtocol.ToInteger(_common.ReadVariable("CC", "H", R_W_UTIL.VARIABLE_CLASS.Monitor_Readonly, false));
            // If the reread country code differs, one more read decides. A result of -1 is a comms
            // error. A different valid code means the device changed since SetUp, so the grid is
            // rebuilt for the new state and nothing is written.
            if (countryCodeCopy != result)
            {
                result = BaseProtocol.ToInteger(_common.ReadVariable("CC", "H", R_W_UTIL.VARIABLE_CLASS.Monitor_Readonly, false));
                if (result != -1)
                {
                    if (countryCodeCopy != result)
                    {
                        _common.ShowStatusMessage("WriteFail", 0);
                        MessageBox.Show(_common._config.getDisplayText("ErrorCountryCodeHasChanged"));
                        reLoadAllControls();
                        return; // do not proceed to write
                    }
                }
                else
                {
                    _common.ShowStatusMessage("WriteFail", 0);
                    MessageBox.Show(_common._config.getDisplayText("ErrorComms"));
                    return; // do not proceed to write
                }
            }
            // The inverter model gets the same two-read check, with the same rebuild on a
            // confirmed change.
            result = BaseProtocol.ToInteger(_common.ReadVariable("??", "H", R_W_UTIL.VARIABLE_CLASS.Monitor_Readonly, false));
            if (invModelCopy != result)
            {
                result = BaseProtocol.ToInteger(_common.ReadVariable("??", "H", R_W_UTIL.VARIABLE_CLASS.Monitor_Readonly, false));
                if (result != -1)
                {
                    if (invModelCopy != result)
                    {
                        _common.ShowStatusMessage("WriteFail", 0);
                        MessageBox.Show(_common._config.getDisplayText("ErrorInverterModelHasChanged"));
                        reLoadAllControls();
                        return; // do not proceed to write
                    }
                }
                else
                {
                    _common.ShowStatusMessage("WriteFail", 0);
                    MessageBox.Show(_common._config.getDisplayText("ErrorComms"));
                    return; // do not proceed to write
                }
            }

            // The installer ID from the last unlock is written before any setting, with one retry.
            // If both attempts fail, no setting is written.
            if (!_common.WriteInstallerID(currentInstallerID))
            {
                if (!_common.WriteInstallerID(currentInstallerID))
                {
                    _common.ShowStatusMessage("WriteFail", 0);
                    MessageBox.Show(_common._config.getDisplayText("FailedToWriteInstallerID"));
                    return; // do not proceed to write
                }
            }


            /* write new values */
            for (i = 0; i < NumGridControlsCreated; i++)
            {
                // if data in range write out data
                if (TempSettingToWrite[i].Var != null)
                {
                    if (((TextBox)GridControls[0, i]).ReadOnly != true)
                    {
                        // Each value is converted by BaseProtocol.it4h and sent, with one retry. A
                        // second failure stops the loop, so earlier entries stay written and later
                        // ones are never sent.
                        if(!_common._monitor.WriteVariable(TempSettingToWrite[i].Var, null, BaseProtocol.it4h(TempSettingToWrite[i].VarValue), R_W_UTIL.VARIABLE_CLASS.Monitor_Readonly))
                            if (!_common._monitor.WriteVariable(TempSettingToWrite[i].Var, null, BaseProtocol.it4h(TempSettingToWrite[i].VarValue), R_W_UTIL.VARIABLE_CLASS.Monitor_Readonly))
                            {
                                _common.ShowStatusMessage("WriteFail", 0);
                                MessageBox.Show(_common._config.getDisplayText("ErrorWriteFailed") + " @ " + GridControls[1, i].Text);
                                return; // do not proceed to write
                            }
                    }
                }
            }
            // write complete
            _common.ShowStatusMessage("WriteSuccess", 100);
        }

        /// <summary>
        /// Accepts the key when its two hex bytes equal the first two bytes of an HMAC-SHA1. The
        /// hash uses the UID's four bytes, most significant first, as the HMAC key. Its message is
        /// a fixed array, extended with the serial number's characters for models that need an
        /// individual password.
        /// </summary>
        private bool CheckUserKey(string UID, string key)
        {
            uint uKey;
            byte[] retKey = new byte[2];
            byte[] binUID = new byte[4];

            // An empty UID, or a key that is not exactly four characters, fails without any
            // parsing.
            if (UID.Length == 0 || key.Length != 4) return false;

            try
            {
                // A UID that is not an unsigned 32-bit number, or key characters that are not hex,
                // throw and make the check fail. Key "A1B2" gives the bytes 0xA1 and 0xB2.
                uKey = uint.Parse(UID);
                retKey[0] = Byte.Parse(key.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
                retKey[1] = Byte.Parse(key.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
            }
            catch (Exception)
            {
                return false;
            }

            // UID as array bytes
            binUID[0] = (byte)((uKey >> 24) & 0xFF);
            // The bytes run most significant first, so UID 258 yields 0x00, 0x00, 0x01, 0x02.
            binUID[1] = (byte)((uKey >> 16) & 0xFF);
            binUID[2] = (byte)((uKey >> 8) & 0xFF);
            binUID[3] = (byte)((uKey >> 0) & 0xFF);

            // default password (placeholder)
            byte[] kArray = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

            // some models need individual password, use serial number
            if (_common._config.isIndividualPassword(countryCodeCopy, invModelCopy))
            {
                // The serial number is read again if the first read returns "----". Two failures
                // show a message and reject the key.
                string SN = _common.ReadSerialNumber();
                if (SN == "----") SN = _common.ReadSerialNumber();
                if (SN == "----")
                {
                    MessageBox.Show(_common._config.getDisplayText("SNReadFailed"));
                    return false;
                }

                // append ascii of serial number to array
                byte[] kArray2 = new byte[kArray.Length];
                // Copies the base array into a longer one, followed by one byte per serial-number
                // character. Casting a char to byte keeps only its low 8 bits.
                kArray.CopyTo(kArray2, 0);
                kArray = new byte[kArray2.Length + SN.Length];
                kArray2.CopyTo(kArray, 0);
                for (int i = 0; i < SN.Length; i++)
                {
                    kArray[kArray2.Length + i] = (byte)SN[i];
                }
            }

            // k_array is now the array to work with, calculate the expected key
            byte[] Key2 = new byte[20];
            // The UID bytes are the HMAC key and the array is the message. Only the first two of
            // the 20 hash bytes are compared, so the user key carries 16 bits. Clear releases the
            // HMAC's resources.
            HMACSHA1 HMAC_SHA1 = new HMACSHA1(binUID);
            Key2 = HMAC_SHA1.ComputeHash(kArray);
            HMAC_SHA1.Clear();

            // does the expected key 2 bytes match the response key?
            if ((retKey[0] == Key2[0]) && (retKey[1] == Key2[1]))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private void button_Unlock_Click(object sender, EventArgs e)
        {
            button_Unlock.Enabled = false; // prevent user doing this repeatedly

            // first thing - is the configuration locked? we need to check each time to see if it is
            // locked or unlocked

            if (GridSettingsLocked == true)
            {
                // lock is engaged, can we unlock it using the key?
                if (CheckUserKey(Text_UID.Text, text_UKey.Text))
                {
                    // store the ID in case the user makes some changes 
                    currentInstallerID = Text_UID.Text;

                    // key matches the UID
                    GridSettingsLocked = false;
                    // press the button to lock again
                    button_Unlock.Text = "Lock";
                    // The ID and key boxes stay disabled while unlocked and are re-enabled when
                    // locking or after a failed check.
                    Text_UID.Enabled = false;
                    text_UKey.Enabled = false;

                    // we need to reload all the controls, with them writeable this time
                    reLoadAllControls();
                }
                else
                {
                    // nope, key does not match
                    GridSettingsLocked = true;
                    // A wrong key shows no message. The lock stays engaged and the boxes stay
                    // editable for another try.
                    Text_UID.Enabled = true;
                    text_UKey.Enabled = true;
                    // offer to unlock again
                    button_Unlock.Text = "Unlock";
                }
            }
            else
            {
                // lock the settings again
                GridSettingsLocked = true;
                // Locking keeps currentInstallerID, but the rebuild in the locked state creates no
                // Write button, so it cannot be written until the next unlock.
                Text_UID.Enabled = true;
                text_UKey.Enabled = true;
                // offer to unlock again
                button_Unlock.Text = "Unlock";

                // we need to reload all the controls, with them writeable disabled this time
                reLoadAllControls();
            }
            // allow user to press button again
            button_Unlock.Enabled = true;

        }
    }
}

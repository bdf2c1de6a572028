/*
 * Five page controls are tested end to end. Each test calls TestApp.Start, seeds device variables
 * through Set, and then works on the UI thread through TestApp.Ui. There it builds a control from
 * a parsed config line with Line and Build, drives the control's private buttons and fields by
 * reflection, and checks the fields or the variable TestApp.Device holds afterwards. Every value
 * Set overwrites is recorded, and Dispose restores them in reverse order after the test, so later
 * tests start from what device.txt loaded. A dialog that a click opens is answered by a handler
 * registered with TestApp.AnswerNextDialog before that click.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Solar_Installer.CustomControls;
using Solar_Installer.Properties;
using TortaRia;
using Xunit;

namespace Solar_Installer.Tests
{
    /// <summary>
    /// WiFi, TimeZoneControl, GridSettings, ViewLog and EarthFuse, each built as MainApp builds it
    /// from its config line, driven through its own buttons against the device stand-in.
    /// </summary>
    public class ExistingControlsBTests : IDisposable
    {
        /// <summary>
        /// The one panel Build has placed on the main window. It is static, so the next Build
        /// disposes it even when that Build runs in another test's instance.
        /// </summary>
        static Panel page;
        /// <summary>
        /// Undo actions collected by Set and run by Dispose.
        /// </summary>
        readonly List<Action> restore = new List<Action>();

        /// <summary>Sets a device variable for this test only; Dispose puts back what device.txt gave it.</summary>
        void Set(int address, string name, string value)
        {
            // The current value is read before the change so the undo closure can capture it. If a
            // test sets the same variable twice, the first undo holds the device.txt value, and it
            // runs last.
            string old = TestApp.Device.Get(address, name);
            restore.Add(() => TestApp.Device.Set(address, name, "", old));
            TestApp.Device.Set(address, name, "", value);
        }

        /// <summary>
        /// xUnit makes a new instance for each test and calls Dispose when that test ends, so each
        /// instance undoes only its own Sets.
        /// </summary>
        public void Dispose()
        {
            // Reversing matters for repeated Sets of one variable: the undos unwind to the
            // earliest value instead of stopping at an intermediate one.
            restore.Reverse();
            restore.ForEach(undo => undo());
        }

        /// <summary>The ControlList that ConfigReader.CheckLine makes of one page line of a config file.</summary>
        static ControlList Line(string line)
        {
            ConfigReader reader = new ConfigReader(false);
            // Page 0 gets a fresh 256-slot control array for CheckLine to store into, and slot 0
            // is read back below.
            reader.PageEntry[0].Controls = new ControlList[256];
            // Ten extra tabs give Split more columns than the line wrote. For example,
            // "\tTimeZoneControl" splits into 12 fields instead of 2, and the extra fields are
            // empty.
            line = line.PadRight(line.Length + 10, '\t');
            reader.CheckLine(4, line.Split('\t'));
            return reader.PageEntry[0].Controls[0];
        }

        /// <summary>Builds a control on a fresh page panel of the main window, as ShowPage does.</summary>
        static T Build<T>(Func<Common, Panel, T> make)
        {
            // The previous page is disposed first, so only one page's controls are on the main
            // window at a time.
            if (page != null)
                page.Dispose();
            page = new Panel();
            page.Dock = DockStyle.Fill;
            TestApp.App.Controls.Add(page);
            // Bringing the page to the front puts it on top of the window's z-order, so the docked
            // panel is the one shown and filled.
            page.BringToFront();
            return make(TestApp.Common, page);
        }

        static T Get<T>(object control, string field)
        {
            // GetField returns null for an unknown name, so a misspelled field ends in
            // NullReferenceException. A field of another type ends in InvalidCastException.
            return (T)control.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
        }

        static void Click(object control, string button)
        {
            Get<Button>(control, button).PerformClick();
        }

        /// <summary>Raises a mouse event on a control as Windows Forms does for a real mouse.</summary>
        static void Raise(Control control, string handler, EventArgs e)
        {
            // The protected On* method is looked up on Control and invoked with the given
            // arguments. Reflection's Invoke dispatches virtually, so an override in the control's
            // class runs, followed by any handlers attached to the event.
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        /// <summary>Answers the message box that opens next with OK, noting that it opened.</summary>
        static void AnswerOk(Action seen)
        {
            // The handler has to be registered before the click that opens the box. Setting
            // DialogResult on the modal box closes it.
            TestApp.AnswerNextDialog(box =>
            {
                // The flag lets the caller assert that the box appeared, or that it never did.
                seen();
                box.DialogResult = DialogResult.OK;
            });
        }

        // ---------- WiFi ----------

        static WiFi BuildWiFi()
        {
            return Build((c, p) => new WiFi(c, p, Line("\tWiFi\t\t\t\t\t\t10\t10")));
        }

        [Fact]
        public void WiFiReadFillsSsidRegionChannelsAndSecurity()
        {
            TestApp.Start();
            // SSID "MyNet" padded to 32, region ETSI, channels 1,3,5,7,9, WEP with Shared authentication
            Set(12, "NN", "4D794E6574" + new string('0', 54) + "02" + "0155" + "01" + "01");
            TestApp.Ui(() =>
            {
                WiFi wifi = BuildWiFi();
                Click(wifi, "button_Read");
                Assert.Equal("MyNet", Get<TextBox>(wifi, "Text_SSID").Text);
                // The region byte "02" selects index 2.
                Assert.Equal(2, Get<ComboBox>(wifi, "comboBox_Region").SelectedIndex);
                Assert.Equal(new[] { true, false, true, false, true, false, true, false, true, false, false, false, false },
                    Enumerable.Range(1, 13).Select(n => Get<CheckBox>(wifi, "checkBox" + n).Checked));
                // Channel 14's box is hidden for this region.
                Assert.False(Get<CheckBox>(wifi, "checkBox14").Visible);
                // The security byte "01" and the authentication byte "01" each select index 1 of
                // their boxes.
                Assert.Equal(1, Get<ComboBox>(wifi, "comboBox_Security").SelectedIndex);
                Assert.Equal(1, Get<ComboBox>(wifi, "comboBoxWEPA").SelectedIndex);

                Set(12, "NN", "4D794E6574" + new string('0', 54) + "02" + "0155" + "03" + "00");   // a security mode with no entry
                Click(wifi, "button_Read");
                // A security byte with no matching entry makes the read report the ReadFail status
                // text on the main window's status label.
                Assert.Equal(TestApp.Common._config.getStatusMessage("ReadFail"), Get<ToolStripStatusLabel>(TestApp.App, "toolStripStatusLabel1").Text);
            });
        }

        /// <summary>
        /// A key that keeps the WEP rules (26/10 hex digits or 13/5 characters) or the WPA rule (1 to
        /// 64 characters) goes on to the factory unlock, whose hidden code ends the write there.
        /// </summary>
        [Theory]
        [InlineData(1, "12345", "unlock")]
        [InlineData(1, "0123456789abcdef0123456789", "unlock")]
        [InlineData(1, "123456", "message")]
        [InlineData(1, "12345678Z9", "message")]
        [InlineData(2, "passphrase", "unlock")]
        [InlineData(2, "", "fail")]
        public void WiFiWriteChecksTheKeyThenGoesUpToTheFactoryUnlock(int security, string key, string outcome)
        {
            TestApp.Start();
            // The settings are taken before the click so the last assertion can show that no
            // outcome changed NN on the device.
            string settings = TestApp.Device.Get(12, "NN");
            bool message = false;
            TestApp.Ui(() =>
            {
                WiFi wifi = BuildWiFi();
                Get<TextBox>(wifi, "Text_SSID").Text = "Home";
                Get<ComboBox>(wifi, "comboBox_Security").SelectedIndex = security;
                Get<TextBox>(wifi, "textBox_Passphrase").Text = key;
                // Only a key that breaks the rules gets a message box. Its OK answer must be
                // queued before the click.
                if (outcome == "message")
                    AnswerOk(() => message = true);
                // For an accepted key the FormatException from the unlock step leaves PerformClick
                // and is caught here, so the test goes on to its checks. Examples: "12345" is 5
                // characters under WEP and is accepted. "123456" is 6 characters and is refused.
                // "12345678Z9" is 10 characters but has a non-hex digit, so it is refused.
                if (outcome == "unlock")
                    Assert.Throws<FormatException>(() => Click(wifi, "button_Write"));   // "<FACTORY_CODE>"
                else
                    Click(wifi, "button_Write");
            });
            // The empty WPA key ("fail") ends the write with neither a message box nor the
            // exception.
            Assert.Equal(outcome == "message", message);
            // All six cases leave NN as it was.
            Assert.Equal(settings, TestApp.Device.Get(12, "NN"));
        }

        // ---------- TimeZoneControl ----------

        static TimeZoneControl BuildTimeZone()
        {
            return Build((c, p) => new TimeZoneControl(c, p, Line("\tTimeZoneControl")));
        }

        [Fact]
        public void TimeZoneReadShowsTheDeviceOffset()
        {
            TestApp.Start();
            // 0xFF2E as a signed 16-bit number is -210 minutes, which is -3 h 30 min and shows as
            // "-3:30".
            Set(13, "DT", "FF2E");
            Assert.Equal("-3:30", TestApp.Ui(() =>
            {
                TimeZoneControl tz = BuildTimeZone();
                Click(tz, "buttonRead");
                return Get<TextBox>(tz, "textBoxTZoffset").Text;
            }));
        }

        [Fact]
        public void TimeZonePickedFromRegionAndCityIsWritten()
        {
            TestApp.Start();
            // Starting from 0000 makes the write visible.
            Set(13, "DT", "0000");
            TestApp.Ui(() =>
            {
                TimeZoneControl tz = BuildTimeZone();
                ComboBox region = Get<ComboBox>(tz, "comboBoxRegion");
                ComboBox city = Get<ComboBox>(tz, "comboBoxCity");
                // the regions are filled from Tz.txt when the box is first clicked
                Raise(region, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                // The four regions are the ones Tz.txt supplies.
                Assert.Equal(new[] { "America", "Asia", "Australia", "Europe" }, region.Items.Cast<string>());
                // Setting SelectedItem runs the change handlers at once. They fill the city list
                // and show the first city's offset: Kolkata, 5:30.
                region.SelectedItem = "Asia";
                Assert.Equal(new[] { "Kolkata", "Tokyo" }, city.Items.Cast<string>());
                Assert.Equal("5:30", Get<TextBox>(tz, "textBoxTZoffset").Text);
                // Tokyo is 9 h, which is 540 minutes, or 0x021C, the value checked after the UI
                // work.
                city.SelectedItem = "Tokyo";
                Click(tz, "buttonWrite");
            });
            Assert.Equal("021C", TestApp.Device.Get(13, "DT"));
        }

        [Fact]
        public void TimeZoneSetToPcWritesThePcStandardOffset()
        {
            TestApp.Start();
            // 7FFF is 32767 minutes, which no PC offset can equal, so the write is sure to change
            // the variable.
            Set(13, "DT", "7FFF");
            TestApp.Ui(() => Click(BuildTimeZone(), "buttonSetToPC"));
            // BaseUtcOffset leaves out daylight saving, so the expected value does not depend on
            // the date the test runs.
            int minutes = (int)TimeZoneInfo.Local.BaseUtcOffset.TotalMinutes;
            // The mask turns negative minutes into their 16-bit two's complement. For example,
            // -300 becomes 0xFED4 and is written as "FED4".
            Assert.Equal((minutes & 0xFFFF).ToString("X4"), TestApp.Device.Get(13, "DT"));
        }

        /// <summary>h:m entry: a negative hour takes the minutes negative too; hours beyond ±24 or minutes beyond 59 are refused.</summary>
        [Theory]
        [InlineData("-3:30", "FF2E")]
        [InlineData("25:00", null)]
        [InlineData("5:60", null)]
        public void TimeZoneOffsetEntryRules(string entered, string written)
        {
            TestApp.Start();
            // The seed 1234 is what a refused entry must leave behind.
            Set(13, "DT", "1234");
            bool message = false;
            TestApp.Ui(() =>
            {
                TimeZoneControl tz = BuildTimeZone();
                Get<TextBox>(tz, "textBoxTZoffset").Text = entered;
                if (written == null)
                    AnswerOk(() => message = true);
                Click(tz, "buttonWrite");
            });
            // "-3:30" is -210 minutes, which is FF2E. "25:00" and "5:60" leave 1234.
            Assert.Equal(written ?? "1234", TestApp.Device.Get(13, "DT"));
            Assert.Equal(written == null, message);
        }

        // ---------- GridSettings ----------

        /// <summary>device.txt: Australia (61), model 1, AC firmware 32, so all thirteen limits of the shipped grid file show.</summary>
        static GridSettings BuildGrid()
        {
            GridSettings grid = Build((c, p) => new GridSettings(c, p, Line("\tGridSettings\t\t\t\t\t\t10\t10")));
            // The control is refreshed once after it is built, before any test reads its fields.
            grid.RefreshControl("ignorecheckbox");
            return grid;
        }

        static IEnumerable<TextBox> Limits(GridSettings grid)
        {
            // Only the limit boxes have two-character names, such as V1, T2 and TG.
            return grid.Controls.OfType<TextBox>().Where(t => t.Name.Length == 2);
        }

        [Fact]
        public void GridSettingsReadShowsTheLimitsLockedAndWhoChangedThemLast()
        {
            TestApp.Start();
            // 0xFF38 is -200. A negative time means milliseconds, so the box shows "200" and its
            // unit label shows "ms".
            Set(1, "T2", "FF38");
            TestApp.Ui(() =>
            {
                GridSettings grid = BuildGrid();
                Assert.Equal("FACTORY", Get<TextBox>(grid, "LastChangedByText").Text);   // installer ID 554000999
                Assert.Equal(13, Limits(grid).Count());
                // While locked, every limit box is read-only.
                Assert.All(Limits(grid), t => Assert.True(t.ReadOnly));
                Assert.Equal("255.0", grid.Controls["V1"].Text);
                Assert.Equal("200", grid.Controls["T2"].Text);
                // The unit label is the one on T2's row, to the right of the box.
                Assert.Equal("ms", grid.Controls.OfType<Label>().Single(l => l.Top == grid.Controls["T2"].Top && l.Left > grid.Controls["T2"].Left).Text);
                Assert.Equal("60", grid.Controls["TG"].Text);
                // A locked page offers no Write control.
                Assert.Null(grid.Controls["Write"]);
            });
        }

        [Fact]
        public void GridSettingsUnlockWithAKeyOfTheWrongFormStaysLocked()
        {
            TestApp.Start();
            TestApp.Ui(() =>
            {
                GridSettings grid = BuildGrid();
                // A two-digit key does not have the form the unlock expects, so nothing unlocks.
                Get<TextBox>(grid, "Text_UID").Text = "12345";
                Get<TextBox>(grid, "text_UKey").Text = "12";
                Click(grid, "button_Unlock");
                // The ID box stays enabled and the button keeps its Unlock caption, so the page is
                // still waiting for a key.
                Assert.True(Get<TextBox>(grid, "Text_UID").Enabled);
                Assert.Equal("Unlock", Get<Button>(grid, "button_Unlock").Text);
                Assert.All(Limits(grid), t => Assert.True(t.ReadOnly));
                Assert.Null(grid.Controls["Write"]);
                Assert.Null(grid.Controls["LoadDefault"]);
            });
        }

        /// <summary>
        /// Limits of Australia/model 1: V1 244.0-265.0 V in tenths; T1 from 100 ms (-100) to 5 s (5),
        /// a negative time meaning milliseconds and a positive one seconds, entries likewise.
        /// </summary>
        [Theory]
        [InlineData("V1", "255.0", "09F6")]
        [InlineData("V1", "265.1", null)]
        [InlineData("T1", "-100", "FF9C")]
        [InlineData("T1", "6", null)]
        [InlineData("TH", "1", null)]
        public void WriteGridSettingsKeepsToTheCountryLimits(string name, string entered, string written)
        {
            TestApp.Start();
            // The variable starts at 0000 so a refused entry can be seen as no change.
            Set(1, name, "0000");
            bool done = TestApp.Ui(() =>
            {
                // Country and model are set on the main window directly, so the limits come from
                // Australia, model 1, whatever the device reported.
                TestApp.App.country_code = 61;
                TestApp.App.inv_model = 1;
                // WriteGridSettings returns whether it wrote. "255.0" becomes 2550 tenths, which
                // is 0x09F6. "-100" ms becomes 0xFF9C. "265.1" is above 265.0 and "6" is above 5
                // s, so both are refused, and "1" is refused for TH.
                return TestApp.Common.WriteGridSettings(name, entered, '\x01');
            });
            Assert.Equal(written != null, done);
            Assert.Equal(written ?? "0000", TestApp.Device.Get(1, name));
        }

        [Fact]
        public void GridFileLookupsMatchCountryAndModel()
        {
            string file = Path.GetTempFileName();
            // There are 19 triples of min, default and max, indexed 0 to 18. Triple 1 is 5,6,7 and
            // every other triple is -1,0,1.
            string limits = string.Join(",", Enumerable.Range(0, 19).Select(i => i == 1 ? "5,6,7" : "-1,0,1"));
            // Row A lists "1:3", which covers models 1 and 3 but not 2, as the model-2 lookup
            // below shows. Row B's model 0 matches any model, and its limit 1 is 6,6,6.
            File.WriteAllLines(file, new[] { "A,61,1:3,0," + limits, "B,44,0,1," + limits.Replace("5,6,7", "6,6,6"), "[CHECKSUM]" });
            try
            {
                ConfigReader reader = new ConfigReader(false);
                Assert.True(reader.LoadGridDefaults(file));
                Assert.Equal(new[] { 5, 6, 7 }, new[] { reader.getGridMinValue(61, 3, 1), reader.getGridDefaultValue(61, 3, 1), reader.getGridMaxValue(61, 3, 1) });
                Assert.Equal(0, reader.getGridMaxValue(61, 2, 1));          // model not listed
                Assert.True(reader.checkGridInverterModel(44, 9));          // model 0 takes any model
                // Limit 1 of country 44 has min 6 and max 6, so it cannot be edited.
                Assert.False(reader.isGridValueEditable(44, 9, 1));         // min equals max
                // Index 19 is one past the last triple.
                Assert.False(reader.isGridValueEditable(61, 1, 19));        // no such limit
                Assert.False(reader.isIndividualPassword(61, 1));
                Assert.True(reader.isIndividualPassword(44, 9));
                Assert.False(reader.checkGridCountryCode(49));
                // File.OpenWrite asks for the file unshared, so this throws IOException if the
                // loader still holds the file open.
                File.OpenWrite(file).Dispose();                           // the file is closed again
            }
            finally
            {
                File.Delete(file);
            }
        }

        // ---------- ViewLog (logs of device.txt: 3 daily, 3 five-minute, 3 event records) ----------

        static ViewLog BuildLog(int kind)
        {
            // The sixth column picks the log: 0 is the five-minute log, 1 the daily log and 2 the
            // event log. "The Log" becomes the title used in the export.
            return Build((c, p) => new ViewLog(c, p, Line("\tViewLog\tThe Log\t\t\t" + kind + "\t\t10\t10")));
        }

        static DataGridView Grid(ViewLog log)
        {
            return Get<DataGridView>(log, "dataGridView1");
        }

        static string Text(string id)
        {
            // Expected texts come from the loaded config, so they follow whatever language it
            // supplies.
            return TestApp.Common._config.getDisplayText(id);
        }

        [Fact]
        public void ViewLogReadAllListsEveryEventRecord()
        {
            TestApp.Start();
            TestApp.Ui(() =>
            {
                ViewLog log = BuildLog(2);
                // button1 reads every record of the log.
                Click(log, "button1");
                Assert.Equal(3, Grid(log).RowCount);
                Assert.Equal(Text("Event100"), Grid(log).Rows[0].Cells["Events"].Value);
                // The third record carries two events, joined by a comma in a single cell.
                Assert.Equal(Text("Event101") + "," + Text("Event404"), Grid(log).Rows[2].Cells["Events"].Value);
                // Record times are converted from UTC to local time and shown with the default
                // ToString, so the expectation does the same and holds on any machine's zone.
                Assert.Equal(new DateTime(2025, 5, 30, 4, 0, 0, DateTimeKind.Utc).ToLocalTime().ToString(), Grid(log).Rows[0].Cells["Date"].Value);
                Assert.Equal("3 " + Text("records"), Get<Label>(log, "label_count").Text);
            });
        }

        [Fact]
        public void ViewLogReadLastTakesTheNumberTyped()
        {
            TestApp.Start();
            try
            {
                Assert.Equal(2, TestApp.Ui(() =>
                {
                    ViewLog log = BuildLog(2);
                    Get<TextBox>(log, "textBoxNumb").Text = "2";
                    // button3 reads only the last N records, taking N from textBoxNumb.
                    Click(log, "button3");
                    return Grid(log).RowCount;
                }));
            }
            finally
            {
                // LogsToDownload is put back to "100" on the UI thread whatever the outcome, so a
                // value left by this test does not carry into later tests.
                TestApp.Ui(() => Settings.Default.LogsToDownload = "100");
            }
        }

        [Fact]
        public void ViewLogDeleteAsksThenDeletesTheLogOnTheDevice()
        {
            TestApp.Start();
            // the stand-in's daily log, put back after the test
            Dictionary<string, List<string>> logs = (Dictionary<string, List<string>>)typeof(InverterStandIn.Device)
                .GetField("logs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(TestApp.Device);
            List<string> daily = logs["0010"];
            try
            {
                Assert.Equal(0, TestApp.Ui(() =>
                {
                    ViewLog log = BuildLog(1);
                    // The Yes answer is queued for the confirmation that the delete button,
                    // button2, opens.
                    TestApp.AnswerNextDialog(box => box.DialogResult = DialogResult.Yes);
                    Click(log, "button2");
                    // Reading again after the delete finds no rows.
                    Click(log, "button1");
                    return Grid(log).RowCount;
                }));
            }
            finally
            {
                // The saved list goes back under its key for the tests that follow.
                logs["0010"] = daily;
            }
        }

        [Fact]
        public void ViewLogExportWritesTheGridWithTheSerialNumberToTheFileChosen()
        {
            TestApp.Start();
            Set(12, "LS", "0055006E00690074");   // unit name "Unit"
            // The file has a fixed name in the temp folder and is deleted before and after the
            // test, so a file left by an earlier run cannot pass the test.
            string file = Path.Combine(Path.GetTempPath(), "ExistingControlsB_export.csv");
            File.Delete(file);
            try
            {
                TestApp.Ui(() =>
                {
                    ViewLog log = BuildLog(2);
                    Click(log, "button1");
                    TestApp.AnswerNextDialog(dialog =>
                    {
                        // The save dialog's file-name box is the combo box whose proposed name
                        // ends in ".csv". The full path typed into it replaces that name.
                        dialog.Controls.OfType<ComboBox>().Single(c => c.Text.EndsWith(".csv")).Text = file;
                        dialog.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
                    });
                    Click(log, "buttonExportLog");
                });
                // The export is read as UTF-16 and split on CRLF. The five pieces are the title,
                // the header and the three event rows.
                string[] lines = File.ReadAllText(file, Encoding.Unicode).Split(new[] { "\r\n" }, StringSplitOptions.None);
                Assert.Equal(5, lines.Length);
                // The title is the config's page title, the unit name, two spaces and the serial
                // number.
                Assert.Equal("The Log - Unit  0000123456", lines[0]);
                Assert.Equal(Text("Date") + "\t" + Text("Events") + "\t" + Text("Serial Number"), lines[1]);
                // The second data row ends with its event text and the serial number.
                Assert.EndsWith("\t" + Text("Event202") + "\t0000123456", lines[3]);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// The result maps each visible column except Date to its first-row text. Hidden columns
        /// are dropped, so the expected dictionaries list exactly what the flags, model and
        /// firmware turn on.
        /// </summary>
        static Dictionary<string, string> FirstRecord(int kind)
        {
            return TestApp.Ui(() =>
            {
                ViewLog log = BuildLog(kind);
                Click(log, "button1");
                DataGridView grid = Grid(log);
                return grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible && c.Name != "Date")
                    .ToDictionary(c => c.Name, c => (string)grid.Rows[0].Cells[c.Index].Value);
            });
        }

        /// <summary>
        /// Five-minute record: meter impulses (flag 1, KE per kWh), input 2 (flag 2), °C to °F input 3
        /// (flags 4 and 0x100), the second tracker on models 4 and 5 and hot water from firmware 29.
        /// </summary>
        [Fact]
        public void FiveMinuteRecordLayoutFollowsFlagsModelAndFirmware()
        {
            TestApp.Start();
            // 0x0107 is 0x100 + 4 + 2 + 1, which sets every flag the summary names. With 0x100
            // set, Input3 is shown in °F as 77.00.
            Set(13, "DF", "0107");
            Set(13, "KE", "2EE0");
            Set(13, "D4", "0004");
            Set(12, "HE", "0001");
            Assert.Equal(new Dictionary<string, string>
            {
                { "OutputPower", "2200" }, { "OutputVolts", "240.0" }, { "PVAVolts", "380.0" }, { "PVACurr", "6.00" },
                { "InputPower", "2300" }, { "PV2Volts", "0.0" }, { "PV2Curr", "0.00" }, { "Input2Power", "0" },
                { "OutputCurr", "9.17" }, { "ACFreq", "50.0" }, { "ACInputDCVolts", "380.0" }, { "ACPcbTemp", "45.0" },
                { "DCPcbTemp", "42.0" }, { "DC2PcbTemp", "0.0" }, { "OperState", "3" }, { "Input1", "150" },
                { "Input2", "800" }, { "Input3", "77.00" }, { "HotwaterPower", "500" }, { "GridPower", "200" },
            }, FirstRecord(0));
        }

        /// <summary>Daily record: energy in hundredths, exporting minutes as h/m, insolation (flag 2), meter (flag 1, KE/10 per kWh); no hot water before it is enabled.</summary>
        [Fact]
        public void DailyRecordLayoutFollowsTheFlags()
        {
            TestApp.Start();
            // Flags 1 and 2 give the insolation and meter columns. KE 0x2710 is 10000, so the
            // meter counts 1000 impulses per kWh. "10h 0m" is 600 exporting minutes.
            Set(13, "DF", "0003");
            Set(13, "KE", "2710");
            Set(12, "HE", "0000");
            Assert.Equal(new Dictionary<string, string>
            {
                { "EnergyToday", "24.00" }, { "HrsExporting", "10h 0m" }, { "SolarInsolation", "21" }, { "PowerMeter", "24.00" },
            }, FirstRecord(1));
        }

        // ---------- EarthFuse ----------

        static EarthFuse BuildEarthFuse()
        {
            // The fourth column names EF, the variable the control reads at address 1.
            return Build((c, p) => new EarthFuse(c, p, Line("\tEarthFuse\t\tEF\tI\t1\t\t10\t10")));
        }

        /// <summary>Opens the control's context menu, moves the mouse onto an entry and clicks.</summary>
        static void Menu(Control control, int item)
        {
            ContextMenuStrip menu = control.ContextMenuStrip;
            // Showing the menu lays out its items, so their Bounds are known for the mouse move.
            menu.Show(control, 5, 5);
            System.Drawing.Rectangle entry = menu.Items[item].Bounds;
            // Moving to the middle of an entry selects it, and the OnClick that follows then acts
            // on that entry.
            Raise(menu, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, entry.X + entry.Width / 2, entry.Y + entry.Height / 2, 0));
            Raise(menu, "OnClick", EventArgs.Empty);
            // Closing the menu keeps it from staying open into the next step.
            menu.Close();
        }

        /// <summary>Opened with auto-scan (as in Admin mode) it shows the device's code unedited; "Read Value" reads it again.</summary>
        [Fact]
        public void EarthFuseReadShowsTheDeviceCode()
        {
            TestApp.Start();
            Set(1, "EF", "0001");   // fuse fitted, positive
            TestApp.Ui(() =>
            {
                // Auto-scan is on only while the control is built, and the finally turns it off
                // even if building fails, so later tests do not see it.
                TestApp.Common.mAutoScan = true;
                EarthFuse fuse;
                try
                {
                    fuse = BuildEarthFuse();
                }
                finally
                {
                    TestApp.Common.mAutoScan = false;
                }
                // 0001 shows as index 0, with no Set button because nothing has been edited.
                Assert.Equal(0, Get<ComboBox>(fuse, "comboBox1").SelectedIndex);
                Assert.False(Get<Button>(fuse, "button1").Visible);
                // This change goes to the device directly rather than through Set, because the Set
                // above has already queued the restore of the device.txt value.
                TestApp.Device.Set(1, "EF", "", "0005");   // fuse fitted, isolated, not generating
                // Entry 0 reads the value again, and the new code 0005 is shown as isolated, index
                // 2, with generation off.
                Menu(fuse, 0);
                Assert.True(Get<CheckBox>(fuse, "checkBoxFaultDetectionEnabled").Checked);
                Assert.True(Get<CheckBox>(fuse, "checkBox2").Checked);
                Assert.Equal(2, Get<ComboBox>(fuse, "comboBox1").SelectedIndex);
                Assert.False(Get<CheckBox>(fuse, "checkBoxGenerateWithFault").Checked);
                Assert.False(Get<Button>(fuse, "button1").Visible);
            });
        }

        [Fact]
        public void EarthFuseEditShowsSetWhichWritesTheCode()
        {
            TestApp.Start();
            // Starting from 0000 makes the code written by Set distinguishable.
            Set(1, "EF", "0000");
            TestApp.Ui(() =>
            {
                EarthFuse fuse = BuildEarthFuse();
                Menu(fuse, 0);
                Get<CheckBox>(fuse, "checkBoxFaultDetectionEnabled").Checked = true;
                Get<CheckBox>(fuse, "checkBox2").Checked = true;          // fuse fitted
                Get<ComboBox>(fuse, "comboBox1").SelectedIndex = 1;      // negative
                // Editing the fields brings up the Set button.
                Assert.True(Get<Button>(fuse, "button1").Visible);
                Click(fuse, "button1");
                // Writing hides the Set button again, and the device now holds 0002 for a fitted
                // fuse on the negative side.
                Assert.False(Get<Button>(fuse, "button1").Visible);
                Assert.Equal("0002", TestApp.Device.Get(1, "EF"));
                // The device code is changed behind the control's back so the next step can show
                // where the write takes its value from.
                TestApp.Device.Set(1, "EF", "", "0006");
                Menu(fuse, 1);   // "Write Value" writes what is shown
            });
            // Entry 1 wrote the 0002 still shown, replacing 0006.
            Assert.Equal("0002", TestApp.Device.Get(1, "EF"));
        }
    }
}

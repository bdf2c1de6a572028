/*
 * Each test sets variables on TestApp.Device, builds one control or dialog inside TestApp.Ui,
 * often on a shown Host form, and drives it with button clicks, RefreshControl, or protected event
 * methods invoked through Raise. It then checks the text, colours and visibility shown, or the hex
 * value written back. Pump keeps the message loop running where a control works on its own timing,
 * as scanning does.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SelroVia;
using Solar_Installer.CustomControls;
using Solar_Installer.Dialogs;
using TortaRia;
using Xunit;

namespace Solar_Installer.Tests
{
    /// <summary>
    /// MonitorMain, DPHRTCControl, RENVELINSerialInterface, RENVELINCheckedListBox, RENVELINTabControl,
    /// Alarms, LargeVariable and TestingControl built from a ControlList as MainApp.ShowPage builds them,
    /// against the device stand-in; then the library parts nothing in the program builds.
    /// </summary>
    public class ExistingControlsATests
    {
        /// <summary>
        /// Every string field gets a non-null value (String1 repeats the type, the rest are empty)
        /// and the size is fixed at 340 by 200; address is cast to the char that VarAddress holds.
        /// </summary>
        static ControlList Line(string type, string var, string varType, int address, string data = "")
        {
            return new ControlList { Type = type, String1 = type, String2 = "", String3 = "", Var = var, VarType = varType,
                VarAddress = (char)address, SubType = "", ReadType = "", Data = data, Width = 340, Height = 200 };
        }

        /// <summary>
        /// The form is shown because WinForms reports Visible as false for any control whose parent
        /// chain is not shown, and several tests assert button visibility; the tests close it
        /// through FindForm when done.
        /// </summary>
        static Panel Host()
        {
            Form form = new Form { Size = new Size(800, 600) };
            Panel panel = new Panel { Dock = DockStyle.Fill };
            form.Controls.Add(panel);
            form.Show();
            return panel;
        }

        internal static T Find<T>(Control control, string name) where T : Control
        {
            return (T)control.Controls.Find(name, true)[0];
        }

        static void Click(Control control, string name)
        {
            Find<Button>(control, name).PerformClick();
        }

        /// <summary>
        /// Processes window messages every 20 ms until done returns true or the time runs out; a
        /// timeout does not fail, so callers assert afterwards, and Pump(() =&gt; false, 1) just
        /// lets a second of timers and messages pass.
        /// </summary>
        static void Pump(Func<bool> done, int seconds = 5)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); !done() && DateTime.Now < end; Thread.Sleep(20))
                Application.DoEvents();
        }

        /// <summary>
        /// Invokes a protected Control method such as OnKeyDown, OnLeave or OnClick by reflection,
        /// to act as a key press, focus loss or menu click; an exception thrown inside arrives
        /// wrapped in TargetInvocationException.
        /// </summary>
        internal static void Raise(Control control, string onEvent, EventArgs e)
        {
            typeof(Control).GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        [Fact]
        public void MonitorMainF5ScansThePageUntilF5Again()
        {
            TestApp.Start();
            // The scan is expected to bring zm's box to 1, and after the device changes, to 2,
            // without any click.
            TestApp.Device.Set(13, "zm", "", "0001");
            TestApp.Ui(() =>
            {
                // Only this page's monitor answers F5, not also the one on the Home page that stays built beside it.
                typeof(MainApp).GetField("ScanningStartStop", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                TestApp.App.ShowPage(63);
                Panel page = TestApp.App.myPanels[63];
                MonitorMain monitor = new MonitorMain(TestApp.Common, page, Line("MonitorMain", "", "", 13));
                LargeVariable value = new LargeVariable(TestApp.Common, page, Line("LargeVariable", "zm", "I", 13));
                value.RefreshControl("check");
                ToolStripStatusLabel scanning = (ToolStripStatusLabel)TestApp.App.GetType().GetField("toolStripStatusLabel_ScanningActive",
                    BindingFlags.NonPublic | BindingFlags.Instance).GetValue(TestApp.App);

                // F5 goes to the main window, not to the monitor, so the window must pass it on to
                // the shown page's monitor.
                Raise(TestApp.App, "OnKeyDown", new KeyEventArgs(Keys.F5));
                Pump(() => Find<TextBox>(value, "textBox1").Text == "1");
                Assert.Equal("1", Find<TextBox>(value, "textBox1").Text);
                Assert.Equal("Stop Scanning", Find<Button>(monitor, "buttonStartScanning").Text);
                Assert.Equal("Scanning Active", scanning.Text);
                TestApp.Device.Set(13, "zm", "", "0002");
                Pump(() => Find<TextBox>(value, "textBox1").Text == "2");
                Assert.Equal("2", Find<TextBox>(value, "textBox1").Text);

                Raise(TestApp.App, "OnKeyDown", new KeyEventArgs(Keys.F5));
                Assert.Equal("Start Scanning", Find<Button>(monitor, "buttonStartScanning").Text);
                Assert.Equal("", scanning.Text);
                TestApp.Device.Set(13, "zm", "", "0003");
                // zm is now 3, but after a second of pumping the box must still show 2, proving
                // the second F5 stopped the reads.
                Pump(() => false, 1);
                Assert.Equal("2", Find<TextBox>(value, "textBox1").Text);

                // Going offline stops a running scan as F5 does.
                Raise(TestApp.App, "OnKeyDown", new KeyEventArgs(Keys.F5));
                // OfflineState is held true for a second with messages pumped, then cleared; the
                // scan must stay stopped after going back online.
                TestApp.App.OfflineState = true;
                Pump(() => false, 1);
                TestApp.App.OfflineState = false;
                Assert.Equal("Start Scanning", Find<Button>(monitor, "buttonStartScanning").Text);
                Assert.Equal("", scanning.Text);
            });
        }

        [Fact]
        public void DPHRTCControlReadsSetsAndSetsThePcTime()
        {
            TestApp.Start();
            // CZ counts seconds from 2000-01-01 UTC: 0x3C is 60, so the picker should show
            // 00:01:00 on that day in local time (ToLocalTime treats this Unspecified DateTime as
            // UTC).
            TestApp.Device.Set(13, "CZ", "", "0000003C");
            TestApp.Ui(() =>
            {
                DPHRTCControl clock = new DPHRTCControl(TestApp.Common, Host(), Line("DPHRTCControl", "", "", 13));
                Click(clock, "buttonControlRTC1");
                Assert.Equal(new DateTime(2000, 1, 1, 0, 1, 0).ToLocalTime(), Find<DateTimePicker>(clock, "dateTimePicker1").Value);
                TestApp.Device.Set(13, "CZ", "", "010000003C");     // a reply too long for the clock leaves the picker
                Click(clock, "buttonControlRTC1");
                Assert.Equal(new DateTime(2000, 1, 1, 0, 1, 0).ToLocalTime(), Find<DateTimePicker>(clock, "dateTimePicker1").Value);

                TestApp.Device.Set(13, "CZ", "", "00000000");
                // The second button writes the picker's time back, replacing the zero with
                // 0000003C.
                Click(clock, "buttonControlRTC2");
                Assert.Equal("0000003C", TestApp.Device.Get(13, "CZ"));

                Click(clock, "buttonControlRTC3");
                // now is taken after the click, so the written seconds lie slightly below it; the
                // range allows 5 s before and 1 s after.
                double now = (DateTime.UtcNow - new DateTime(2000, 1, 1)).TotalSeconds;
                Assert.InRange(Convert.ToUInt32(TestApp.Device.Get(13, "CZ"), 16), now - 5, now + 1);
                clock.FindForm().Close();
            });
        }

        [Fact]
        public void SerialInterfaceSwitchesTheMonitorToATypedUdpName()
        {
            TestApp.Start();
            TestApp.Device.Set(13, "zs", "", "0042");
            TestApp.Ui(() =>
            {
                RENVELINSerialInterface serial = new RENVELINSerialInterface(TestApp.Common, Host(), Line("RENVELINSerialInterface", "", "", 13));
                ComboBox port = Find<ComboBox>(serial, "comboBoxPort1");
                Norsarix.DeviceAccess.Tester3x original = TestApp.Common._monitor;
                string standIn = port.Text;
                string typed = standIn.Replace("127.0.0.1", "localhost");

                port.Items.Clear();     // as on a machine without serial ports
                port.Text = typed;
                // FrontPanelFound is set on the old monitor; the monitor in place after the switch
                // must report it too, and read zs (0x42) as 66.
                original.FrontPanelFound = true;
                Raise(port, "OnLeave", EventArgs.Empty);
                Assert.Equal(typed, TestApp.Common._monitor.port.PortName);
                Assert.True(TestApp.Common._monitor.FrontPanelFound);
                Assert.Equal("66", TestApp.Common.ReadVariable("zs", "I", '\x0D'));

                port.Text = standIn;
                Raise(port, "OnLeave", EventArgs.Empty);
                Assert.Equal(standIn, TestApp.Common._monitor.port.PortName);
                // Later tests rely on the original monitor object and its connection.
                TestApp.Common._monitor = original;     // the other tests keep the monitor's state
                serial.FindForm().Close();
            });
        }

        [Fact]
        public void CheckedListBoxShowsBitsAndSetWritesThem()
        {
            TestApp.Start();
            TestApp.Ui(() =>
            {
                RENVELINCheckedListBox bits = new RENVELINCheckedListBox(TestApp.Common, Host(), Line("RENVELINCheckedListBox", "zc", "I", 13, "Run,,Fault"));
                CheckedListBox list = Find<CheckedListBox>(bits, "checkedListBox1");
                bits.RefreshControl("ignorecheckbox");              // zc is not on the device yet: the read fails
                TestApp.Device.Set(13, "zc", "", "0000");
                list.SetItemChecked(0, true);
                Click(bits, "button1");
                Assert.Equal("0000", TestApp.Device.Get(13, "zc"));  // Fault's bit is unknown, so nothing is written

                // 0004 sets bit 2 and item 1 is checked: the empty entry in "Run,,Fault" takes bit
                // 1 without an item, so Run is bit 0 and Fault is bit 2.
                TestApp.Device.Set(13, "zc", "", "0004");
                bits.RefreshControl("ignorecheckbox");
                Assert.Equal(new[] { CheckState.Unchecked, CheckState.Checked }, new[] { list.GetItemCheckState(0), list.GetItemCheckState(1) });
                Assert.False(Find<Button>(bits, "button1").Visible);

                // Checking Run shows the Set button; writing gives 4 + 1 = 0005, and the button
                // hides again.
                list.SetItemChecked(0, true);
                Assert.True(Find<Button>(bits, "button1").Visible);
                Click(bits, "button1");
                Assert.Equal("0005", TestApp.Device.Get(13, "zc"));
                Assert.False(Find<Button>(bits, "button1").Visible);
                bits.FindForm().Close();
            });
        }

        [Fact]
        public void WizardTabControlStepsPagesAndRefreshesThePanelFromItsMenu()
        {
            TestApp.Start();
            TestApp.Device.Set(13, "zt", "", "0007");
            TestApp.Ui(() =>
            {
                TestApp.Common._monitor.FrontPanelFound = true;
                TabPage page;
                RENVELINTabControl tabs = new RENVELINTabControl(TestApp.Common, Host(), Line("[TabControl]", "WIZARD", "", 0), out page);
                // AddPage moves page on to a second tab, where zt's LargeVariable is placed.
                RENVELINTabControl.AddPage(Line("[NewPage TabControl]", "", "", 0), ref page);
                LargeVariable value = new LargeVariable(TestApp.Common, page, Line("LargeVariable", "zt", "I", 13));
                TabControl pages = Find<TabControl>(tabs, "tabControl1");

                Click(tabs, "buttonNext");
                Assert.Equal(1, pages.SelectedIndex);
                // Moving to the second tab reads zt without a RefreshControl call; on the last tab
                // Next hides and Prev shows.
                Assert.Equal("7", Find<TextBox>(value, "textBox1").Text);
                Assert.False(Find<Button>(tabs, "buttonNext").Visible);
                Assert.True(Find<Button>(tabs, "buttonPrev").Visible);

                TestApp.Device.Set(13, "zt", "", "0008");
                // Clicking the tab control's context menu rereads the panel, so the device's new 8
                // appears.
                Raise(pages.ContextMenuStrip, "OnClick", EventArgs.Empty);
                Assert.Equal("8", Find<TextBox>(value, "textBox1").Text);

                Click(tabs, "buttonPrev");
                Assert.Equal(0, pages.SelectedIndex);
                Assert.True(Find<Button>(tabs, "buttonNext").Visible);
                Assert.False(Find<Button>(tabs, "buttonPrev").Visible);
                tabs.FindForm().Close();
            });
        }

        [Fact]
        public void AlarmsLightLatchAndClear()
        {
            TestApp.Start();
            // za = 0005 sets bits 0 and 2, one light per Data name in bit order, so A and C should
            // be red and B green.
            TestApp.Device.Set(13, "za", "", "0005");
            TestApp.Ui(() =>
            {
                Alarms alarms = new Alarms(TestApp.Common, Host(), Line("Alarms", "za", "I", 13, "A,B,C"));
                alarms.RefreshControl("ignorecheckbox");
                Assert.Equal(new[] { Color.Red, Color.LimeGreen, Color.Red }, new[] { alarms.AlarmPanels[0, 0].BackColor, alarms.AlarmPanels[0, 1].BackColor, alarms.AlarmPanels[0, 2].BackColor });

                Find<CheckBox>(alarms, "checkBoxLatched").Checked = true;
                alarms.RefreshControl("ignorecheckbox");
                // With Latched on, clearing bit 2 (0001) turns C yellow rather than green.
                TestApp.Device.Set(13, "za", "", "0001");
                alarms.RefreshControl("ignorecheckbox");
                Assert.Equal(Color.Yellow, alarms.AlarmPanels[0, 2].BackColor);

                // Clear greys the latched light until the next read, which shows green because bit
                // 2 is now clear.
                Click(alarms, "buttonClear");
                Assert.Equal(SystemColors.ControlDark, alarms.AlarmPanels[0, 2].BackColor);
                alarms.RefreshControl("ignorecheckbox");
                Assert.Equal(Color.LimeGreen, alarms.AlarmPanels[0, 2].BackColor);
                alarms.FindForm().Close();
            });
        }

        [Fact]
        public void LargeVariableReadsAndWritesItsVariable()
        {
            TestApp.Start();
            TestApp.Device.Set(13, "zl", "", "0123");
            TestApp.Ui(() =>
            {
                LargeVariable value = new LargeVariable(TestApp.Common, Host(), Line("LargeVariable", "zl", "I", 13));
                TextBox box = Find<TextBox>(value, "textBox1");
                value.RefreshControl("ignorecheckbox");
                // 0x0123 is 291; DarkGreen marks a box that matches the device.
                Assert.Equal("291", box.Text);
                Assert.Equal(Color.DarkGreen, box.ForeColor);

                // An unsaved edit turns red; -5 is written as 16-bit two's complement FFFB, after
                // which the colour returns to DarkGreen.
                box.Text = "-5";
                Assert.Equal(Color.Red, box.ForeColor);
                value.RefreshControl("uncheck");    // no read: the edit stays marked unsaved
                Assert.Equal(Color.Red, box.ForeColor);
                Click(value, "button1");
                Assert.Equal("FFFB", TestApp.Device.Get(13, "zl"));
                Assert.Equal(Color.DarkGreen, box.ForeColor);
                value.FindForm().Close();
            });
        }

        /// <summary>
        /// With Var set to Custom, each row's VarType also names the device variable; PM 0 shows
        /// Disabled, Be 0x7FFF shows ----, SV 0x0102 is 258 shown as 0258, and NM's six bytes
        /// appear as colon-separated pairs.
        /// </summary>
        [Theory]
        [InlineData("PM", 13, "PM", "0000", "Disabled")]
        [InlineData("Be", 13, "Be", "7FFF", "----")]
        [InlineData("SV", 13, "SV", "0102", "0258")]
        [InlineData("NM", 12, "NM", "0011223344AB", "00:11:22:33:44:AB")]
        public void LargeVariableCustomTypesReadTheirOwnWay(string varType, int address, string name, string deviceValue, string shown)
        {
            TestApp.Start();
            TestApp.Device.Set(address, name, "", deviceValue);
            Assert.Equal(shown, TestApp.Ui(() =>
            {
                LargeVariable value = new LargeVariable(TestApp.Common, Host(), Line("LargeVariable", "Custom", varType, address));
                value.RefreshControl("ignorecheckbox");
                string text = Find<TextBox>(value, "textBox1").Text;
                value.FindForm().Close();
                return text;
            }));
        }

        [Fact]
        public void LargeVariableCustomSerialNumberJoinsTwoWordsAndPmWritesDisabledAsZero()
        {
            TestApp.Start();
            // SM is the high word: 0x0001 × 65536 + 0x1170 (4464) = 70000, shown padded to ten
            // digits.
            TestApp.Device.Set(1, "SM", "", "0001");
            TestApp.Device.Set(1, "SN", "", "1170");
            TestApp.Device.Set(13, "PM", "", "0005");
            TestApp.Ui(() =>
            {
                LargeVariable serial = new LargeVariable(TestApp.Common, Host(), Line("LargeVariable", "Custom", "SN", 1));
                serial.RefreshControl("ignorecheckbox");
                Assert.Equal("0000070000", Find<TextBox>(serial, "textBox1").Text);

                LargeVariable pm = new LargeVariable(TestApp.Common, serial.Parent as Panel, Line("LargeVariable", "Custom", "PM", 13));
                // Lower-case "disabled" must still write PM as 0000.
                Find<TextBox>(pm, "textBox1").Text = "disabled";
                Click(pm, "button1");
                Assert.Equal("0000", TestApp.Device.Get(13, "PM"));
                serial.FindForm().Close();
            });
        }

        [Fact]
        public void TestingControlReadsWithItsDataAndMarksAFailedReadRed()
        {
            TestApp.Start();
            // The device's Find matches only a variable whose extension begins the request's data,
            // so CAFE comes back only if the control sends 00010000000A after the name.
            TestApp.Device.Set(12, "LF", "00010000000A", "CAFE");
            TestApp.Ui(() =>
            {
                TestingControl testing = new TestingControl(TestApp.Common, Host(), Line("TestingControl", "", "H", 12));
                TextBox value = Find<TextBox>(testing, "textBox_Value");
                Click(testing, "button2");
                Assert.Equal("CAFE", value.Text);

                // q! is set on no variable, so the read fails: the box keeps CAFE and turns red.
                Find<TextBox>(testing, "textBox_Var").Text = "q!";
                Click(testing, "button2");
                Assert.Equal("CAFE", value.Text);
                Assert.Equal(Color.Red, value.ForeColor);
                testing.FindForm().Close();
            });
        }

        [Fact]
        public void FailedReadsLeaveBitsIndeterminateAndAlarmLightsGrey()
        {
            TestApp.Start();
            TestApp.Device.Set(13, "zf", "", "0002");
            TestApp.Ui(() =>
            {
                Panel host = Host();
                // q! is never set, so the failed read leaves the bit Indeterminate instead of
                // checked or unchecked.
                RENVELINCheckedListBox bits = new RENVELINCheckedListBox(TestApp.Common, host, Line("RENVELINCheckedListBox", "q!", "I", 13, "Run"));
                bits.RefreshControl("ignorecheckbox");
                Assert.Equal(CheckState.Indeterminate, Find<CheckedListBox>(bits, "checkedListBox1").GetItemCheckState(0));

                // Two variables give two rows of lights: zf = 0002 makes A green and B red, and
                // the failed q! row stays grey.
                Alarms alarms = new Alarms(TestApp.Common, host, Line("Alarms", "zf,q!", "H", 13, "A,B"));
                alarms.RefreshControl("ignorecheckbox");
                Assert.Equal(new[] { Color.LimeGreen, Color.Red }, new[] { alarms.AlarmPanels[0, 0].BackColor, alarms.AlarmPanels[0, 1].BackColor });
                Assert.Equal(new[] { SystemColors.ControlDark, SystemColors.ControlDark }, new[] { alarms.AlarmPanels[1, 0].BackColor, alarms.AlarmPanels[1, 1].BackColor });
                host.FindForm().Close();
            });
        }

        /// <summary>
        /// 0.29 gives 29 (001D), -0.29 gives -29 (FFE3 in 16 bits), 0.125 gives 12.5 rounded up to
        /// 13 (000D), and 0.57 gives 57 in 32 bits (00000039); 0.57 × 100 as a double is just under
        /// 57, so truncation would write 56.
        /// </summary>
        [Theory]
        [InlineData("div100", "0.29", "001D")]
        [InlineData("div100", "-0.29", "FFE3")]
        [InlineData("div100", "0.125", "000D")]
        [InlineData("ULIdiv100", "0.57", "00000039")]
        public void HundredthsWritesRoundToTheNearestHundredth(string type, string text, string written)
        {
            TestApp.Start();
            // An empty value with no extension gives the write a variable that Find matches for
            // any data.
            TestApp.Device.Set(13, "zh", "", "");
            Assert.True(TestApp.Ui(() => TestApp.Common.WriteVariable("zh", type, text, '\x0D')));
            Assert.Equal(written, TestApp.Device.Get(13, "zh"));
        }

        [Fact]
        public void VariableSelectorMenuEntrySetsTheTextAndRaisesItsEvent()
        {
            TestApp.Ui(() =>
            {
                // IF has no sub-entries, so it is a plain menu item; Inputs opens a submenu
                // holding Vb and Ib.
                VariableSelector selector = new VariableSelector(new[] {
                    new VariableSelectorMenuEntry("IF", null),
                    new VariableSelectorMenuEntry("Inputs", new[] { "Vb", "Ib" }) });
                bool? conditional = null;
                // The event reports true for the IF entry and false for a variable picked from the
                // submenu.
                selector.InputLogicConditionalSelectedEvent += c => conditional = c;

                selector.menu.Items[0].PerformClick();
                Assert.Equal("IF", selector.Text);
                Assert.True(conditional);

                ((ToolStripMenuItem)selector.menu.Items[1]).DropDownItems[1].PerformClick();
                Assert.Equal("Ib", selector.Text);
                Assert.False(conditional);
            });
        }

        [Fact]
        public void PasswordDialogCreateKeepsTheTypedPasswordAndDisableWritesDisabled()
        {
            TestApp.Start();
            TestApp.Ui(() =>
            {
                PasswordDialog dialog = new PasswordDialog(TestApp.Common);
                // The callback answers the modal dialog opened by ShowDialog below; the typed
                // password must still be in the box afterwards.
                TestApp.AnswerNextDialog(d =>
                {
                    Find<TextBox>(d, "textBoxUPW").Text = "1234";
                    Click(d, "buttonCreate");
                });
                dialog.ShowDialog();
                Assert.Equal("1234", Find<TextBox>(dialog, "textBoxUPW").Text);

                bool openAfterDisable = false;
                // Disable must fill in the translated "Disabled" and leave the dialog open; Create
                // then closes it.
                TestApp.AnswerNextDialog(d =>
                {
                    Click(d, "buttonDisable");
                    openAfterDisable = d.Visible;
                    Click(d, "buttonCreate");
                });
                dialog.ShowDialog();
                Assert.True(openAfterDisable);
                Assert.Equal(TestApp.Common.getTranslation("Disabled"), Find<TextBox>(dialog, "textBoxUPW").Text);
            });
        }

        [Fact]
        public void ScanningPortShowsProgressUntilCancelled()
        {
            TestApp.Ui(() =>
            {
                Form owner = Host().FindForm();
                ScanningPort scanning = new ScanningPort(owner);
                scanning.Show();
                // Showing the progress form disables its owner; UpdateScroll clamps 150 to 100 and
                // -5 to 0, shows the port name as the title, and returns true while not cancelled.
                Assert.False(owner.Enabled);
                Assert.True(scanning.UpdateScroll(150, "COM3"));
                Assert.Equal(100, Find<ProgressBar>(scanning, "progressBarSD").Value);
                Assert.Equal("COM3", scanning.Text);
                Assert.True(scanning.UpdateScroll(-5));
                Assert.Equal(0, Find<ProgressBar>(scanning, "progressBarSD").Value);

                // Cancel re-enables the owner, and every later UpdateScroll returns false.
                Click(scanning, "button1");
                Assert.True(owner.Enabled);
                Assert.False(scanning.UpdateScroll(10));

                scanning = new ScanningPort(owner);
                scanning.Show();
                // true as the third argument ends the scan: the form hides and the owner is
                // enabled again.
                scanning.UpdateScroll(100, "Found", true);
                Assert.True(owner.Enabled);
                Assert.False(scanning.Visible);
                owner.Close();
            });
        }

        [Fact]
        public void IOBoardShowsItsInputs()
        {
            TestApp.Ui(() =>
            {
                // Needs no device: only the checkbox texts and the four list items are checked.
                IOBoard board = new IOBoard();
                Assert.Equal("Power Meter Input", Find<CheckBox>(board, "checkBoxPowerMeter").Text);
                Assert.Equal("Solar Sensor", Find<CheckBox>(board, "checkBoxSolarSensor").Text);
                Assert.Equal("Temperature Sensor", Find<CheckBox>(board, "checkBoxTemperature").Text);
                Assert.Equal(4, Find<CheckedListBox>(board, "checkedListBox1").Items.Count);
            });
        }
    }
}

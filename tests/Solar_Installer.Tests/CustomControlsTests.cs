/*
 * xUnit tests that build the program's custom controls and its WEP and WPA key dialogs against
 * TestApp.Common, click their buttons found by name, and check either the text shown or the hex
 * value TestApp.Device holds afterwards. Device values are set before, and read after, the UI work
 * done inside TestApp.Ui. Key dialogs are modal, so each answer is registered with
 * TestApp.AnswerNextDialog before the ShowDialog or click that opens the dialog.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Solar_Installer.CustomControls;
using TortaRia;
using Xunit;

namespace Solar_Installer.Tests
{
    public class CustomControlsTests
    {
        /// <summary>
        /// Searches the whole child tree and takes the first match; a missing name fails with
        /// IndexOutOfRangeException on the empty array, a wrong type with InvalidCastException.
        /// </summary>
        static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        static void Click(Control parent, string name)
        {
            Find<Button>(parent, name).PerformClick();
        }

        [Fact]
        public void DebugVariableReadsAndWritesTheVariableNamedByNameOrHexForm()
        {
            TestApp.Start();
            // D7 at address 13 (0x0D, the row's VarAddress) holds 0x0042, so the read is expected
            // to show 66.
            TestApp.Device.Set(13, "D7", "", "0042");
            TestApp.Ui(() =>
            {
                DebugVariable row = new DebugVariable(TestApp.Common, new Panel(), new ControlList { Type = "DebugVariable", Var = "D7", VarType = "I", VarAddress = '\x0D' });
                Click(row, "button_Read");
                Assert.Equal("66", Find<TextBox>(row, "textBox_Value").Text);
                // The hex label holds the name's character codes: 'D' is 0x44 and '7' is 0x37.
                Assert.Equal("4437", Find<Label>(row, "label_Hex").Text);
                // The name typed in that hex form must still address D7, so writing 7 leaves 0007
                // there.
                Find<TextBox>(row, "textBox_Var").Text = "4437";
                Find<TextBox>(row, "textBox_Value").Text = "7";
                Click(row, "button_Write");
            });
            Assert.Equal("0007", TestApp.Device.Get(13, "D7"));
        }

        [Fact]
        public void CopyFPVarsReadsTheFrontPanelSettingsAndWritesThemToTheNextUnit()
        {
            TestApp.Start();
            var settings = TestApp.Common._config.FrontPanelSettingsList;
            Assert.NotEmpty(settings);
            string[] first = settings.Select(s => TestApp.Device.Get(s.VarAddress, s.Var)).ToArray();
            TestApp.Ui(() =>
            {
                CopyFPVars copy = new CopyFPVars(TestApp.Common, new Panel(), new ControlList { Type = "CopyFPVars" });
                Click(copy, "button_Read");
                foreach (FrontPanelSettingsEntry s in settings)
                    TestApp.Device.Set(s.VarAddress, s.Var, "", "0BAD");
                Click(copy, "button_Write");
            });
            Assert.Equal(first, settings.Select(s => TestApp.Device.Get(s.VarAddress, s.Var)));
        }

        [Fact]
        public void DependantVarIsEnabledOnlyWhileItsEnablingVariableIsNotZero()
        {
            TestApp.Start();
            TestApp.Device.Set(13, "D8", "", "0000");
            TestApp.Device.Set(13, "D9", "", "0005");
            TestApp.Ui(() =>
            {
                // String2 names D8 as the enabling variable: at zero, D9 is still read (5) but its
                // box stays disabled.
                dependantVar row = new dependantVar(TestApp.Common, new Panel(), new ControlList { Type = "dependantVar", Var = "D9", VarType = "I", VarAddress = '\x0D', String2 = "D8" });
                TextBox value = Find<TextBox>(row, "textBox1");
                row.RefreshControl("ignorecheckbox");
                Assert.Equal("5", value.Text);
                Assert.False(value.Enabled);
                // Each RefreshControl rereads D8, so setting it to 1 enables the box on the next
                // refresh.
                TestApp.Device.Set(13, "D8", "", "0001");
                row.RefreshControl("ignorecheckbox");
                Assert.True(value.Enabled);
                value.Text = "9";
                Click(row, "button1");
            });
            Assert.Equal("0009", TestApp.Device.Get(13, "D9"));
        }

        /// <summary>
        /// The write ends at the factory unlock: its code is a hidden placeholder, which does not parse
        /// as hex, so nothing is sent and NN stays as it was.
        /// </summary>
        [Fact]
        public void WiFi2ShowsTheNetworkHeldAndAsksForTheKeyBeforeTheFactoryUnlock()
        {
            TestApp.Start();
            // NN's earlier value is kept so it can be put back for the other tests.
            string before = TestApp.Device.Get(12, "NN");
            // The SSID bytes "Home" (0x48 0x6F 0x6D 0x65) padded with 28 zero bytes to 32, then
            // 0007FF, the byte 02 expected as the security combo's index, and a final 00.
            string held = "486F6D65" + new string('0', 56) + "0007FF" + "02" + "00";
            TestApp.Device.Set(12, "NN", "", held);
            TestApp.Ui(() =>
            {
                WiFi2 wifi = new WiFi2(TestApp.Common, new Panel(), new ControlList { Type = "WiFi2" });
                wifi.RefreshControl("ignorecheckbox");
                Assert.Equal("Home", Find<TextBox>(wifi, "Text_SSID").Text);
                Assert.Equal(2, Find<ComboBox>(wifi, "comboBox_Security").SelectedIndex);
                bool asked = false;
                TestApp.AnswerNextDialog(dialog =>
                {
                    asked = dialog is WPAPassphrase;
                    Find<TextBox>(dialog, "textBoxPassphrase").Text = "secret123";
                    Click(dialog, "buttonWPAConnect");
                });
                // The exception leaves the click only after the key dialog has been answered, so
                // asked is checked afterwards.
                Assert.Throws<FormatException>(() => Click(wifi, "button_Connect"));
                Assert.True(asked);
            });
            Assert.Equal(held, TestApp.Device.Get(12, "NN"));
            TestApp.Device.Set(12, "NN", "", before);
        }

        /// <summary>
        /// Opens the key dialog as WiFi2 does and types the key; a refused key shows a message (or
        /// leaves Connect off) and the dialog is then cancelled.
        /// </summary>
        static WiFi2.WifiSettingsStruct EnterKey(bool wep, string key, bool refused, int authentication = 0)
        {
            WiFi2.WifiSettingsStruct settings = new WiFi2.WifiSettingsStruct();
            TestApp.Ui(() =>
            {
                Form keyDialog = wep ? (Form)new WEPKey(TestApp.Common, TestApp.App, settings) : new WPAPassphrase(TestApp.Common, TestApp.App, settings);
                bool offered = false, told = false;
                TestApp.AnswerNextDialog(dialog =>
                {
                    Find<TextBox>(dialog, "textBoxPassphrase").Text = key;
                    if (wep)
                        Find<ComboBox>(dialog, "comboBoxWEPA").SelectedIndex = authentication;
                    Button connect = Find<Button>(dialog, wep ? "buttonWEPConnect" : "buttonWPAConnect");
                    // offered records whether Connect was enabled; the message answer is
                    // registered only then, since a refused key may just leave Connect off.
                    offered = connect.Enabled;
                    if (refused && offered)
                        TestApp.AnswerNextDialog(message => { told = true; message.DialogResult = DialogResult.OK; });
                    connect.PerformClick();
                    if (refused)
                        Click(dialog, wep ? "buttonWEPCancel" : "buttonWPACancel");
                });
                // ShowDialog blocks until the callback closes it: OK after an accepted Connect,
                // Cancel after Cancel on a refused key.
                Assert.Equal(refused ? DialogResult.Cancel : DialogResult.OK, keyDialog.ShowDialog());
                Assert.Equal(refused && offered, told);
                Assert.True(TestApp.App.Enabled);
            });
            return settings;
        }

        [Fact]
        public void WepKeyTakesFiveOrThirteenCharactersOrTenOrTwentySixHexDigits()
        {
            TestApp.Start();
            WiFi2.WifiSettingsStruct text = EnterKey(true, "ABCDE", false, 1);
            Assert.Equal("ABCDE", text.Phrase);
            Assert.Equal(1, text.Authentication);
            // Hex digits in either case are taken two at a time, so "0a1B2c3D4e" gives the 5 bytes
            // 0x0A to 0x4E, and 26 digits give 13 bytes.
            Assert.Equal("\x0A\x1B\x2C\x3D\x4E", EnterKey(true, "0a1B2c3D4e", false).Phrase);
            Assert.Equal(new string('\xFF', 13), EnterKey(true, new string('f', 26), false).Phrase);
            // G makes the key no longer 10 hex digits, and 8 characters matches no allowed length,
            // so both are refused.
            Assert.Null(EnterKey(true, "0a1B2c3D4G", true).Phrase);
            Assert.Null(EnterKey(true, "ABCDEFGH", true).Phrase);
        }

        [Fact]
        public void WpaPassphraseTakesEightToSixtyThreeCharacters()
        {
            TestApp.Start();
            // 7 and 64 characters fall just outside the accepted 8 to 63; both ends of that range
            // are accepted.
            Assert.Null(EnterKey(false, "1234567", true).Phrase);
            Assert.Equal("12345678", EnterKey(false, "12345678", false).Phrase);
            Assert.Equal(new string('x', 63), EnterKey(false, new string('x', 63), false).Phrase);
            Assert.Null(EnterKey(false, new string('x', 64), true).Phrase);
        }
    }
}

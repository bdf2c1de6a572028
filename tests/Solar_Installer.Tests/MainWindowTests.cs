/*
 * Drives the main window, TestApp.App, through its tree view, context menu, language drop-down,
 * offline status label and form events, and reads its private fields by reflection through Field.
 * Every check runs on the UI thread through TestApp.Ui. Each dialog that a menu item opens is
 * answered by a handler queued with TestApp.AnswerNextDialog before the click. Tests that change
 * settings shared through Settings.Default, such as the language, passwords and login mode, put
 * them back in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Solar_Installer.CustomControls;
using Solar_Installer.Properties;
using TortaRia;
using Xunit;

namespace Solar_Installer.Tests
{
    /// <summary>
    /// The main window's own jobs, driven through its menus as a user would.
    /// </summary>
    public class MainWindowTests
    {
        static T Field<T>(string name)
        {
            // Reads a private instance field of MainApp on the running window; an unknown name
            // makes GetField return null, and the test fails with an exception.
            return (T)typeof(MainApp).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(TestApp.App);
        }

        static string[] TopPages()
        {
            // Takes only the top-level nodes, not their children.
            return Field<TreeView>("treeViewMain").Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        /// <summary>Opens the window's context menu, which enables its items by the user's role.</summary>
        static void OpenMenu()
        {
            // The point is relative to the window.
            Field<ContextMenuStrip>("contextMenuStrip1").Show(TestApp.App, new System.Drawing.Point(10, 10));
        }

        /// <summary>Clicks a context menu item and answers the prompt that opens, then the message box if one follows.</summary>
        static void ClickAndAnswer(string menuItem, string password, bool messageFollows)
        {
            OpenMenu();
            // The message box handler is queued inside the prompt handler, so it answers the
            // dialog that comes after the prompt rather than the prompt itself.
            TestApp.AnswerNextDialog(prompt =>
            {
                if (messageFollows)
                    TestApp.AnswerNextDialog(box => box.DialogResult = DialogResult.OK);
                // Single requires the prompt to have exactly one TextBox.
                prompt.Controls.OfType<TextBox>().Single().Text = password;
                // Setting DialogResult ends the modal prompt with OK.
                prompt.DialogResult = DialogResult.OK;
            });
            Field<ToolStripMenuItem>(menuItem).PerformClick();
        }

        [Fact]
        public void StartFindsTheDeviceTypeAndBuildsTheTreeOfItsPages()
        {
            TestApp.Start();
            TestApp.Ui(() =>
            {
                Assert.Equal("Installer", TestApp.Common.MonitorType);
                Assert.Equal(new[] { "Home", "Inverter Settings", "Time and Clock", "Logs", "Communication", "Setup Wizard" }, TopPages());
            });
        }

        [Fact]
        public void SelectingAPageTitlesTheWindowAndBuildsItsControlsFilledFromTheDevice()
        {
            TestApp.Start();
            TestApp.Device.Set(1, "VP", "", "0FA0");
            TestApp.Ui(() =>
            {
                TestApp.Common._monitor.FrontPanelFound = true;   // as after -NOSCAN
                TreeView tree = Field<TreeView>("treeViewMain");
                // Selecting the node builds the Measurements page under Home and fills it from the
                // device.
                tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Measurements");
                // The Measurements page is panel 1 of myPanels.
                Panel page = TestApp.App.myPanels[1];
                Assert.True(page.Visible);
                Assert.Equal(14, page.Controls.OfType<SelroVia.RENVELINTextEdit>().Count());
                Assert.Contains(page.Controls.OfType<SelroVia.RENVELINTextEdit>().SelectMany(c => c.Controls.OfType<TextBox>()), t => t.Text == "400.0");
                Assert.EndsWith(" - Home - Measurements", TestApp.App.Text);

                PageEntry[] pages = TestApp.Common._config.PageEntry;   // a page whose rows end in a translation of a part
                // Only the first two rows are filled and the rest stay null.
                pages[40].Controls = new ControlList[256];
                pages[40].Controls[0] = pages[1].Controls[0];
                // The Trans row names label1 in String1 and the text in Var, and the check below
                // finds that text on label1, which the earlier row builds.
                pages[40].Controls[1] = new ControlList { Type = "Trans", String1 = "label1", Var = "Translated" };
                // ShowPage is called directly because this page has no node in the tree.
                TestApp.App.ShowPage(40);
                Assert.Equal("Translated", ExistingControlsATests.Find<Label>(TestApp.App.myPanels[40], "label1").Text);

                tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Setup Wizard");   // after WiFi2, a third-level page
                Assert.EndsWith(" - Setup Wizard", TestApp.App.Text);
            });
        }

        [Fact]
        public void SwitchingLanguageReloadsTheTreeAndIsKept()
        {
            TestApp.Start();
            TestApp.Ui(() =>
            {
                ToolStripDropDownButton languages = Field<ToolStripDropDownButton>("toolStripDropDownButton1");
                TestApp.App.ShowPage(0);
                // Keeps the Home page's button from before the switch, so the test can show later
                // that F5 leaves it alone.
                Button replaced = ExistingControlsATests.Find<Button>(TestApp.App.myPanels[0].Controls.OfType<MonitorMain>().Single(), "buttonStartScanning");
                ExistingControlsATests.Find<CheckBox>(TestApp.App.myPanels[0], "checkBox1").Focus();   // a read box ticked on the page replaced
                // The finally block switches back to English, so later tests see the English tree.
                try
                {
                    languages.DropDownItems.Cast<ToolStripItem>().Single(i => (string)i.Tag == "DE").PerformClick();
                    Assert.Equal("Startseite", TopPages()[0]);
                    Assert.Equal("Deutsch", languages.Text);

                    // F5 reaches the window and scans with the new Home page's monitor, not with the one of the page it replaced.
                    Assert.True(TestApp.App.ContainsFocus);
                    // Showing Home again returns the page built for the new language, whose
                    // monitor the F5 presses must reach.
                    TestApp.App.ShowPage(0);
                    MonitorMain monitor = TestApp.App.myPanels[0].Controls.OfType<MonitorMain>().Single();
                    // Rebuilding the pages must leave no disposed control in myControls.
                    Assert.DoesNotContain(TestApp.App.myControls, c => c != null && c.IsDisposed);
                    // The first F5 starts scanning, and the second one below stops it again.
                    ExistingControlsATests.Raise(TestApp.App, "OnKeyDown", new KeyEventArgs(Keys.F5));
                    Assert.Equal("Stop Scanning", ExistingControlsATests.Find<Button>(monitor, "buttonStartScanning").Text);
                    Assert.Equal("Start Scanning", replaced.Text);
                    ExistingControlsATests.Raise(TestApp.App, "OnKeyDown", new KeyEventArgs(Keys.F5));
                    Assert.Equal("Start Scanning", ExistingControlsATests.Find<Button>(monitor, "buttonStartScanning").Text);
                    // Keeps the port to prove that Reload drops nothing that was saved alongside
                    // the language.
                    string port = Settings.Default.MonitorPort;
                    Settings.Default.Reload();   // as the next start reads them
                    Assert.Equal("DE", Settings.Default.CurrentLanguage);
                    Assert.Equal(port, Settings.Default.MonitorPort);
                }
                finally
                {
                    languages.DropDownItems.Cast<ToolStripItem>().Single(i => (string)i.Tag == "EN").PerformClick();
                }
                Assert.Equal("Home", TopPages()[0]);
            });
        }

        [Fact]
        public void ShippedConfigFilesPassTheirChecksumAndAChangedByteIsRefused()
        {
            TestApp.Ui(() =>
            {
                // The second argument names the config in the failure message.
                foreach (string config in new[] { "EN\\Installer_Config", "EN\\Admin_Config", "DE\\Installer_Config", "DE\\Admin_Config" })
                    Assert.True(new ConfigReader(true).Load(config), config);
                Assert.True(new ConfigReader(true).LoadGridDefaults(Application.StartupPath + "\\grid_settings.txt"));

                string changed = Path.Combine(Application.StartupPath, "EN", "Changed_Config.TXT");
                byte[] bytes = File.ReadAllBytes(Path.Combine(Application.StartupPath, "EN", "Installer_Config.TXT"));
                // Flips the lowest bit of byte 10, for example 0x41 to 0x40, so the file no longer
                // matches its checksum.
                bytes[10] ^= 1;
                File.WriteAllBytes(changed, bytes);
                try
                {
                    // A refused load shows a message box, which is answered OK so Load can return.
                    TestApp.AnswerNextDialog(box => box.DialogResult = DialogResult.OK);
                    Assert.False(new ConfigReader(true).Load("EN\\Changed_Config"));
                }
                finally
                {
                    // The copy is deleted so no other test sees it in the EN folder.
                    File.Delete(changed);
                }
            });
        }

        [Fact]
        public void WrongPasswordIsRefusedAndTheLoginModeStays()
        {
            TestApp.Start();
            TestApp.Ui(() =>
            {
                // A wrong password brings a message box after the prompt, hence true.
                ClickAndAnswer("customerToolStripMenuItem", "wrong", true);
                // The login mode stays N and the user stays ReadOnly.
                Assert.Equal("N", TestApp.Common.LoginMode);
                Assert.Equal("ReadOnly", TestApp.App.security.CurrentUser());
            });
        }

        [Fact]
        public void StoredPasswordLogsInRebuildsTheTreeLogoutReturnsToNormalAndLoginUsesTheSavedMode()
        {
            TestApp.Start();
            TestApp.Ui(() =>
            {
                // Stores the hash the customer login checks against, and Logout clears it
                // afterwards.
                Settings.Default.pwd2 = Security.ComputeHash("customer-pass");
                try
                {
                    ClickAndAnswer("customerToolStripMenuItem", "customer-pass", false);
                    Assert.Equal("C", TestApp.Common.LoginMode);
                    Assert.Equal("Customer", TestApp.App.security.CurrentUser());
                    // The Service page appears only after the login.
                    Assert.Contains("Service", TopPages());

                    OpenMenu();
                    Field<ToolStripMenuItem>("logoutToolStripMenuItem").PerformClick();
                    Assert.Equal("N", TestApp.Common.LoginMode);
                    Assert.Equal("ReadOnly", TestApp.App.security.CurrentUser());
                    Assert.DoesNotContain("Service", TopPages());

                    // Login uses the mode saved by the customer login, and its item shows that
                    // mode.
                    ClickAndAnswer("loginToolStripMenuItem1", "customer-pass", false);
                    Assert.Equal("Login (Customer)", Field<ToolStripMenuItem>("loginToolStripMenuItem1").Text);
                    Assert.Equal("Customer", TestApp.App.security.CurrentUser());

                    Settings.Default.pwd3 = Security.ComputeHash("expert-pass");
                    // The Expert check calls Security.Login directly with a hash stored in pwd3.
                    Assert.True(TestApp.App.security.Login("Expert", "expert-pass"));
                }
                finally
                {
                    Logout();
                }
            });
        }

        [Fact]
        public void PasswordChangeIsOfferedByRoleAndStoresTheHash()
        {
            TestApp.Start();
            TestApp.Ui(() =>
            {
                OpenMenu();
                // In read-only mode neither password change is offered.
                Assert.False(Field<ToolStripMenuItem>("changePasswordNormalToolStripMenuItem").Enabled);
                Assert.False(Field<ToolStripMenuItem>("changePasswordCustomerToolStripMenuItem").Enabled);

                Settings.Default.pwd2 = Security.ComputeHash("customer-pass");
                try
                {
                    ClickAndAnswer("customerToolStripMenuItem", "customer-pass", false);
                    // The prompt of this item takes the new password.
                    ClickAndAnswer("changePasswordCustomerToolStripMenuItem", "new-customer", false);
                    // A customer is still not offered the normal password change.
                    Assert.False(Field<ToolStripMenuItem>("changePasswordNormalToolStripMenuItem").Enabled);
                    Assert.Equal(Security.ComputeHash("new-customer"), Settings.Default.pwd2);
                }
                finally
                {
                    Logout();
                }
            });
        }

        /// <summary>
        /// Logs out through the menu, closes the menu that OpenMenu left open, and clears every
        /// stored hash and the saved mode, so the next test starts logged out with no passwords.
        /// </summary>
        static void Logout()
        {
            OpenMenu();
            Field<ToolStripMenuItem>("logoutToolStripMenuItem").PerformClick();
            Field<ContextMenuStrip>("contextMenuStrip1").Close();
            Settings.Default.pwd1 = "";
            Settings.Default.pwd2 = "";
            Settings.Default.pwd3 = "";
            Settings.Default.LoginMode = "N";
        }

        [Fact]
        public void OfflineModeServesReadsFromTheOfflineStore()
        {
            TestApp.Start();
            TestApp.Device.Set(13, "zo", "", "0005");
            TestApp.Ui(() =>
            {
                ToolStripStatusLabel offline = Field<ToolStripStatusLabel>("toolStripStatusLabel_Offline");
                // OnDoubleClick is protected, so it is invoked by reflection to toggle offline
                // mode as a double-click on the label does.
                MethodInfo doubleClick = typeof(ToolStripItem).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance);
                Assert.Equal("5", TestApp.Common.ReadVariable("zo", "I", '\x0D'));
                doubleClick.Invoke(offline, new object[] { EventArgs.Empty });
                try
                {
                    Assert.Equal("Offline", offline.Text);
                    // The device value changes while offline, but the read still returns the
                    // stored 5.
                    TestApp.Device.Set(13, "zo", "", "0009");
                    Assert.Equal("5", TestApp.Common.ReadVariable("zo", "I", '\x0D'));
                }
                finally
                {
                    // Switching back to online in finally keeps later tests from reading from the
                    // offline store.
                    doubleClick.Invoke(offline, new object[] { EventArgs.Empty });
                }
                Assert.Equal("", offline.Text);
                // Online again, the read returns the device's new value.
                Assert.Equal("9", TestApp.Common.ReadVariable("zo", "I", '\x0D'));
            });
        }

        [Fact]
        public void ClosingTheWindowTellsItsListeners()
        {
            TestApp.Start();
            bool told = false;
            MainApp.ApplicationClosingHandler listener = () => told = true;
            // ApplicationClosing is static, so the listener is removed in finally to keep it from
            // firing in later tests.
            MainApp.ApplicationClosing += listener;
            try
            {
                // Calling OnFormClosing raises the closing event without closing the window that
                // the other tests share.
                TestApp.Ui(() => typeof(Form).GetMethod("OnFormClosing", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(TestApp.App, new object[] { new FormClosingEventArgs(CloseReason.UserClosing, false) }));
            }
            finally
            {
                MainApp.ApplicationClosing -= listener;
            }
            Assert.True(told);
        }

        [Fact]
        public void AboutBoxShowsTheDescriptionAndVersion()
        {
            TestApp.Start();
            TestApp.Ui(() =>
            {
                Field<ToolStripMenuItem>("aboutToolStripMenuItem").PerformClick();
                // The About box is shown without blocking, so it is already listed in OpenForms
                // when PerformClick returns.
                Form about = Application.OpenForms.OfType<AboutBox1>().Single();
                string[] texts = about.Controls.OfType<Label>().Select(l => l.Text).ToArray();
                // It is closed before the checks, so a failed check does not leave it open.
                about.Close();
                Assert.Contains("Solar Installation Utility", texts);
                Assert.Contains("Version 1.0.0.0", texts);
            });
        }
    }
}

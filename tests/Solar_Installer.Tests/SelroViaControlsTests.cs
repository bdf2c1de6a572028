using System;
using System.Linq;
using System.Windows.Forms;
using SelroVia;
using TortaRia;
using Xunit;

namespace Solar_Installer.Tests
{
    /// <summary>
    /// The SelroVia page controls, each built from its ControlList as MainApp.ShowPage does, on a
    /// panel of the shown main window, against the device stand-in (address 13).
    /// </summary>
    public class SelroViaControlsTests
    {
        /// <summary>
        /// Starts the app if needed. Then, on the UI thread, it adds a fresh panel to the main
        /// window, brings the panel to the front and lets the caller build the control on it.
        /// </summary>
        static T Build<T>(Func<Panel, T> build) where T : Control
        {
            TestApp.Start();
            return TestApp.Ui(() =>
            {
                Panel pnl = new Panel();
                TestApp.App.Controls.Add(pnl);
                pnl.BringToFront();
                return build(pnl);
            });
        }

        static ControlList Row(string type, string var, string varType, string data = "")
        {
            return new ControlList { Type = type, String1 = type, Var = var, VarType = varType, VarAddress = (char)13, Data = data };
        }

        static T Part<T>(Control c, string name) where T : Control
        {
            return (T)c.Controls[name];
        }

        static void Write(Control c)
        {
            Part<Button>(c, "button1").PerformClick();
        }

        [Fact]
        public void TextEditReadsWritesAndShowsDashesForAMissingVariable()
        {
            TestApp.Start();
            TestApp.Device.Set(13, "T1", "", "0064");
            RENVELINTextEdit te = Build(p => new RENVELINTextEdit(TestApp.Common, p, Row("RENVELINTextEdit", "T1", "I")));
            RENVELINTextEdit missing = Build(p => new RENVELINTextEdit(TestApp.Common, p, Row("RENVELINTextEdit", "T9", "I")));
            TestApp.Ui(() =>
            {
                te.RefreshControl("ignorecheckbox");
                // 0x0064 is 100.
                Assert.Equal("100", Part<TextBox>(te, "textBox1").Text);
                Part<TextBox>(te, "textBox1").Text = "250";
                Write(te);
                // Once the write succeeds, the test expects the write button to be hidden.
                Assert.False(Part<Button>(te, "button1").Visible);

                missing.RefreshControl("ignorecheckbox");
                Assert.Equal("----", Part<TextBox>(missing, "textBox1").Text);
            });
            // 250 is written as 0x00FA.
            Assert.Equal("00FA", TestApp.Device.Get(13, "T1"));
        }

        /// <summary>
        /// Custom DE goes through Common's energy total helpers (hundredths); a text that is not a
        /// number is left unsaved instead of throwing. CC and X1 read as their writers take them.
        /// </summary>
        [Fact]
        public void TextEditCustomRowsUseCommonHelpers()
        {
            TestApp.Start();
            TestApp.Device.Set(13, "DE", "", "000004D2");
            TestApp.Device.Set(13, "CC", "", "003D");
            TestApp.Device.Set(13, "X1", "", "4142");
            RENVELINTextEdit te = Build(p => new RENVELINTextEdit(TestApp.Common, p, Row("RENVELINTextEdit", "Custom", "DE")));
            RENVELINTextEdit cc = Build(p => new RENVELINTextEdit(TestApp.Common, p, Row("RENVELINTextEdit", "Custom", "CC")));
            RENVELINTextEdit x1 = Build(p => new RENVELINTextEdit(TestApp.Common, p, Row("RENVELINTextEdit", "Custom", "X1")));
            TestApp.Ui(() =>
            {
                cc.RefreshControl("ignorecheckbox");
                // 0x003D is 61.
                Assert.Equal("61", Part<TextBox>(cc, "textBox1").Text);
                x1.RefreshControl("ignorecheckbox");
                // X1 shows the raw hex and not characters.
                Assert.Equal("4142", Part<TextBox>(x1, "textBox1").Text);
                te.RefreshControl("ignorecheckbox");
                // 0x04D2 is 1234 hundredths, which shows as 12.34.
                Assert.Equal("12.34", Part<TextBox>(te, "textBox1").Text);
                Part<TextBox>(te, "textBox1").Text = "abc";
                Write(te);
                Assert.True(Part<Button>(te, "button1").Visible);
            });
            Assert.Equal("000004D2", TestApp.Device.Get(13, "DE"));
            TestApp.Ui(() =>
            {
                Part<TextBox>(te, "textBox1").Text = "20.5";
                Write(te);
            });
            // 20.5 is 2050 hundredths, which is 0x0802.
            Assert.Equal("00000802", TestApp.Device.Get(13, "DE"));
        }

        [Fact]
        public void CheckBoxTicksOnNonZeroWritesZeroAndIsIndeterminateOnFailure()
        {
            TestApp.Start();
            TestApp.Device.Set(13, "C1", "", "0005");
            RENVELINCheckBox cb = Build(p => new RENVELINCheckBox(TestApp.Common, p, Row("RENVELINCheckBox", "C1", "I")));
            RENVELINCheckBox missing = Build(p => new RENVELINCheckBox(TestApp.Common, p, Row("RENVELINCheckBox", "C9", "I")));
            TestApp.Ui(() =>
            {
                cb.RefreshControl("ignorecheckbox");
                // Any non-zero value ticks the box, and here it is 5.
                Assert.True(Part<CheckBox>(cb, "checkBox2").Checked);
                Part<CheckBox>(cb, "checkBox2").Checked = false;
                Write(cb);

                missing.RefreshControl("ignorecheckbox");
                // A failed read leaves the box neither ticked nor clear.
                Assert.Equal(CheckState.Indeterminate, Part<CheckBox>(missing, "checkBox2").CheckState);
            });
            Assert.Equal("0000", TestApp.Device.Get(13, "C1"));
        }

        [Fact]
        public void ComboBoxShowsAndWritesTheIndexAndSelectsNothingOnFailure()
        {
            TestApp.Start();
            TestApp.Device.Set(13, "M1", "", "0002");
            // Data lists the items in index order, so the stored 2 selects "Auto".
            RENVELINComboBox cb = Build(p => new RENVELINComboBox(TestApp.Common, p, Row("RENVELINComboBox", "M1", "I", "Off,On,Auto")));
            RENVELINComboBox missing = Build(p => new RENVELINComboBox(TestApp.Common, p, Row("RENVELINComboBox", "M9", "I", "Off,On,Auto")));
            TestApp.Ui(() =>
            {
                cb.RefreshControl("ignorecheckbox");
                Assert.Equal("Auto", Part<ComboBox>(cb, "comboBox1").Text);
                Part<ComboBox>(cb, "comboBox1").SelectedIndex = 1;
                Write(cb);

                missing.RefreshControl("ignorecheckbox");
                // A failed read leaves no item selected.
                Assert.Equal(-1, Part<ComboBox>(missing, "comboBox1").SelectedIndex);
            });
            Assert.Equal("0001", TestApp.Device.Get(13, "M1"));
        }

        [Fact]
        public void TimeControlReadsHoursMinutesWritesMinutesAndRejectsABadTime()
        {
            TestApp.Start();
            // 0x0087 is 135 minutes, which shows as 2:15.
            TestApp.Device.Set(13, "H1", "", "0087");
            RENVELINTimeControl tc = Build(p => new RENVELINTimeControl(TestApp.Common, p, Row("RENVELINTimeControl", "H1", "I")));
            TestApp.Ui(() =>
            {
                tc.RefreshControl("ignorecheckbox");
                Assert.Equal("2:15", Part<TextBox>(tc, "textBox1").Text);
                Part<TextBox>(tc, "textBox1").Text = "25:00";
                Write(tc);
                Assert.True(Part<Button>(tc, "button1").Visible);
            });
            Assert.Equal("0087", TestApp.Device.Get(13, "H1"));
            TestApp.Ui(() =>
            {
                Part<TextBox>(tc, "textBox1").Text = "3:30";
                Write(tc);
            });
            // 3:30 is 210 minutes, which is 0x00D2.
            Assert.Equal("00D2", TestApp.Device.Get(13, "H1"));
        }

        [Fact]
        public void ButtonWritesDataAndSendsNothingForDataOfTheWrongType()
        {
            TestApp.Start();
            TestApp.Device.Set(13, "B1", "", "0000");
            ControlList row = Row("RENVELINButton", "B1", "I", "7");
            RENVELINButton b = Build(p => new RENVELINButton(TestApp.Common, p, row));
            // The row is shared. The test expects b to keep writing 7 after the row's Data changes
            // to a value that is not a number.
            row.Data = "seven";
            RENVELINButton bad = Build(p => new RENVELINButton(TestApp.Common, p, row));
            TestApp.Ui(() => Write(b));
            Assert.Equal("0007", TestApp.Device.Get(13, "B1"));
            // Resets the value so that any write by bad would show up.
            TestApp.Device.Set(13, "B1", "", "0000");
            TestApp.Ui(() => Write(bad));
            Assert.Equal("0000", TestApp.Device.Get(13, "B1"));
        }

        [Fact]
        public void GroupBoxHoldsItsControlsAndPassesTheRefreshModeToThem()
        {
            RENVELINTextEdit te = null;
            RENVELINGroupBox group = Build(p =>
            {
                GroupBox gb;
                // The out parameter hands back the inner GroupBox, and the text edit is then
                // placed inside it.
                RENVELINGroupBox g = new RENVELINGroupBox(TestApp.Common, p, new ControlList { String1 = "Group", Width = 340, Height = 40 }, out gb);
                te = new RENVELINTextEdit(TestApp.Common, gb, Row("RENVELINTextEdit", "G1", "I"));
                return g;
            });
            // Seeded after building, so only a refresh that actually reads can show 42 (0x2A).
            TestApp.Device.Set(13, "G1", "", "002A");
            TestApp.Ui(() =>
            {
                Assert.True(group.Width >= te.Right);   // holds its row where the font scales it wider
                group.RefreshControl("");
                // With the mode "" the child does not show the value yet. After a "check" pass,
                // the same "" refresh does show it.
                Assert.NotEqual("42", Part<TextBox>(te, "textBox1").Text);
                group.RefreshControl("check");
                group.RefreshControl("");
                Assert.Equal("42", Part<TextBox>(te, "textBox1").Text);
            });
        }

        [Fact]
        public void PrevNextStepsTheTabControlWithinRangeAndSelectsPagesOnAPage()
        {
            TabPage first = null;
            Build(p =>
            {
                // Builds a tab control whose first page is returned through first. AddPage then
                // adds page "2" after it through tp.
                RENVELINTabControl t = new RENVELINTabControl(TestApp.Common, p, new ControlList { String1 = "1", Width = 340, Height = 100 }, out first);
                TabPage tp = first;
                RENVELINTabControl.AddPage(new ControlList { String1 = "2" }, ref tp);
                return t;
            });
            // Built on the tab page itself with an empty row, so its buttons step the tab control
            // that owns the page.
            RENVELINPrevNext onTab = TestApp.Ui(() => new RENVELINPrevNext(TestApp.Common, first, new ControlList()));
            // Built on a plain panel, with String1 "3" and String2 "5", so Next goes to page 5.
            RENVELINPrevNext onPage = Build(p => new RENVELINPrevNext(TestApp.Common, p, new ControlList { String1 = "3", String2 = "5" }));
            TestApp.Device.Set(13, "HS", "", "0087");
            TestApp.Ui(() =>
            {
                TabControl tc = (TabControl)first.Parent;
                Part<Button>(onTab, "buttonPrev").PerformClick();
                // Prev on the first tab stays at index 0.
                Assert.Equal(0, tc.SelectedIndex);
                Part<Button>(onTab, "buttonNext").PerformClick();
                Assert.Equal(1, tc.SelectedIndex);

                // The tree lives deeper in the window, so the search runs through all child
                // controls.
                TreeView tree = (TreeView)TestApp.App.Controls.Find("treeViewMain", true)[0];
                tree.SelectedNode = tree.Nodes[0];
                TestApp.Common._monitor.FrontPanelFound = true;
                Part<Button>(onPage, "buttonNext").PerformClick();
                // Next shows page 5's panel, selects its tree node and puts the page title into
                // the window caption.
                Assert.True(TestApp.App.myPanels[5].Visible);
                Assert.Equal("5", tree.SelectedNode.Tag);
                Assert.EndsWith(" - Time and Clock", TestApp.App.Text);
                RENVELINTimeControl hotWater = TestApp.App.myPanels[5].Controls.OfType<RENVELINTimeControl>().First();
                // A time control on page 5 reads HS, and 0x0087 shows as 2:15.
                Assert.Equal("2:15", Part<TextBox>(hotWater, "textBox1").Text);
            });
        }

        /// <summary>
        /// RefreshAllPages builds every page marked R (pages 0 to 2), reads their ticked rows again
        /// and shows the page shown before.
        /// </summary>
        [Fact]
        public void CustomButtonRunsTheMainAppActionNamedInVar()
        {
            // Var names the MainApp action that the button runs.
            RENVELINCustomButton b = Build(p => new RENVELINCustomButton(TestApp.Common, p, Row("RENVELINCustomButton", "RefreshAllPages", "")));
            TestApp.Ui(() =>
            {
                TestApp.Common._monitor.FrontPanelFound = true;
                TestApp.App.ShowPage(1);
                RENVELINTextEdit pv = TestApp.App.myPanels[1].Controls.OfType<RENVELINTextEdit>().Single(c => Part<Label>(c, "label1").Text == "PV Voltage");
                // Ticks the PV Voltage row so that the refresh reads it again.
                Part<CheckBox>(pv, "checkBox1").Checked = true;
                // The value is seeded at address 1, not 13. 0x0FA1 is 4001, which shows as 400.1.
                TestApp.Device.Set(1, "VP", "", "0FA1");
                TestApp.App.ShowPage(4);
                Write(b);
                // Unticked before the check, so only the refresh can have written the text.
                Part<CheckBox>(pv, "checkBox1").Checked = false;
                Assert.Equal("400.1", Part<TextBox>(pv, "textBox1").Text);
                Assert.NotNull(TestApp.App.myPanels[2]);
                // The page shown before the click, page 4, is shown again afterwards.
                Assert.True(TestApp.App.myPanels[4].Visible);
            });
        }
    }
}

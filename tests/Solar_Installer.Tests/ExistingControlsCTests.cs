/*
 * Drives the FlashReadWrite, SerialLogging, Bootloader, WiFiBootloader and RFTest controls on a
 * throwaway form and checks what they show and the files they write, then checks HexFile parsing
 * directly. Every control is built through Build, which keeps its form in page so that Dispose can
 * close it. UsePort saves the current TestApp.Common._monitor in monitor and installs a Tester3x
 * on another port, and Dispose puts the saved one back. All UI work goes through TestApp.Ui, and
 * any dialog a click opens is answered by a handler registered before the click.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using HexFileAccess;
using Norsarix.DeviceAccess;
using Solar_Installer.CustomControls;
using TortaRia;
using Xunit;

namespace Solar_Installer.Tests
{
    /// <summary>
    /// FlashReadWrite, SerialLogging, Bootloader, WiFiBootloader and RFTest against the device stand-in,
    /// then the HexFile rules Bootloader programs from.
    /// </summary>
    public class ExistingControlsCTests : IDisposable
    {
        /// <summary>
        /// Fixture files copied next to the test assembly, such as Bootloader/firmware.hex and the
        /// WiFiFirmware folder.
        /// </summary>
        static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own random folder,
        /// created in the constructor and deleted in Dispose.
        /// </summary>
        readonly string temp = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Form page;
        /// <summary>
        /// Stays null unless UsePort ran; otherwise it holds the monitor that was in use before the
        /// switch, so Dispose can restore it for later tests.
        /// </summary>
        Tester3x monitor;
        /// <summary>
        /// Only StartBootloaderDevice sets this, and Dispose stops it.
        /// </summary>
        InverterStandIn.Device bootloaderDevice;

        public ExistingControlsCTests()
        {
            TestApp.Start();
            Directory.CreateDirectory(temp);
        }

        public void Dispose()
        {
            // Controls are disposed on the UI thread that created them; the page goes first, then
            // the saved monitor is restored.
            TestApp.Ui(() =>
            {
                page?.Dispose();
                if (monitor != null)
                    TestApp.Common._monitor = monitor;
            });
            bootloaderDevice?.Stop();
            // Deletes recursively because tests leave saved files in the folder.
            Directory.Delete(temp, true);
        }

        /// <summary>Builds the control from its Admin_Config line (type, X 10, Y 10) on a page panel, as MainApp does.</summary>
        T Build<T>(string type, Func<Panel, ControlList, T> make) where T : Control
        {
            return TestApp.Ui(() =>
            {
                page = new Form();
                Panel panel = new Panel();
                page.Controls.Add(panel);
                // Button.PerformClick only clicks a button that can be selected, which needs a
                // visible form, so the page is shown before any Click.
                page.Show();
                // The ControlList carries the same fields as a config line, and make gets both the
                // panel and that line, as each control's constructor expects.
                return make(panel, new ControlList { Type = type, X = 10, Y = 10 });
            });
        }

        /// <summary>Talks to another device from here on, as choosing its port does.</summary>
        void UsePort(string portName)
        {
            // Keeps the monitor that was in use so Dispose can put it back after the test has
            // talked to another port.
            monitor = TestApp.Common._monitor;
            TestApp.Common._monitor = new Tester3x(new CommPort(portName, 19200, Parity.None, 8, StopBits.One), TestApp.App);
        }

        static void Click(Control control, string name, Action<Form> answer = null)
        {
            TestApp.Ui(() =>
            {
                // The click may open a modal dialog that blocks until it is answered, so the
                // answer has to be queued first; Find searches nested children, and [0] throws if
                // the name is missing, which fails the test.
                if (answer != null)
                    TestApp.AnswerNextDialog(answer);
                ((Button)control.Controls.Find(name, true)[0]).PerformClick();
            });
        }

        static string Shown(Control control, string name)
        {
            // Reads the text on the UI thread, which owns the control.
            return TestApp.Ui(() => control.Controls.Find(name, true)[0].Text);
        }

        /// <summary>Types the path into the file dialog's name box and accepts it.</summary>
        static Action<Form> FileName(string path)
        {
            return dialog =>
            {
                // Sets the dialog's second ComboBox, then presses its accept button as Enter
                // would.
                dialog.Controls.OfType<ComboBox>().ElementAt(1).Text = path;
                dialog.AcceptButton.PerformClick();
            };
        }

        [Fact]
        public void FlashReadWrite_WritesAnOpenedImageAndReadsItBackIntoASavedFile()
        {
            FlashReadWrite flash = Build("FlashReadWrite", (p, c) => new FlashReadWrite(TestApp.Common, p, c));
            // The image starts with a NUL, as the device's own flash may.
            string image = new string(Enumerable.Range(0, 541200).Select(i => (char)(i * 7 % 256)).ToArray());
            // The image has 541200 characters with values i * 7 % 256, so index 0 is 0 and index
            // 37 is 259 % 256 = 3.
            string opened = Path.Combine(temp, "opened.txt"), saved = Path.Combine(temp, "saved.txt");
            // Encoding.Unicode writes two bytes per character after a byte order mark, and the
            // byte comparison at the end requires the read-back and save to reproduce every one of
            // them.
            File.WriteAllText(opened, image, Encoding.Unicode);

            Click(flash, "buttonOpen", FileName(opened));
            Click(flash, "buttonWrite");
            Assert.EndsWith("Succesfully Finished", Shown(flash, "richTextBox1"));
            // Reads the device flash back into the control, which Save then writes out for the
            // comparison.
            Click(flash, "buttonRead");
            Click(flash, "buttonSave", FileName(saved));

            Assert.Equal(File.ReadAllBytes(opened), File.ReadAllBytes(saved));
        }

        [Fact]
        public void SerialLogging_Captures500SamplesAndSavesThem()
        {
            SerialLogging logging = Build("SerialLogging", (p, c) => new SerialLogging(TestApp.Common, p, c));
            string saved = Path.Combine(temp, "log.txt");

            // Primes TestApp.Device with the reply the control polls, so all 500 samples should
            // carry the same values.
            TestApp.Device.Set(13, "11", "", "01FF3700");
            Click(logging, "buttonStart");
            Click(logging, "buttonSave", FileName(saved));

            string[] lines = File.ReadAllLines(saved);
            // 501 lines are the header plus 500 samples.
            Assert.Equal(501, lines.Length);
            Assert.Equal("time\tx\ty\tz\tinterupt", lines[0]);
            // Skip(1) drops the time column, which varies from run to run.
            Assert.Equal(new[] { "18", "-18", "990", "0" }, lines[500].Split('\t').Skip(1));

            // A short reply ends the run and says so.
            TestApp.Device.Set(13, "11", "", "01");
            // The same control is run again with a reply that is too short, so the run stops at
            // its first sample.
            Click(logging, "buttonStart");
            Assert.EndsWith("no valid reply at sample 0", Shown(logging, "richTextBox1"));
        }

        [Fact]
        public void Bootloader_VerifiesTheHexFileReadsInfoAndProgramsADeviceInBootloaderMode()
        {
            // The port is switched before the control is built, so the Bootloader talks to the
            // device that is already in bootloader mode.
            StartBootloaderDevice();
            Bootloader bootloader = Build("Bootloader", (p, c) => new Bootloader(TestApp.Common, p, c));

            OpenHexFile(bootloader, Path.Combine(Data, "Bootloader", "firmware.hex"));
            // TrimEnd ignores the whitespace that ends the text box.
            Assert.Equal("Firmware File is valid and ready to program", Shown(bootloader, "richTextBox1").TrimEnd());
            Click(bootloader, "button_RefreshInfo");
            // Product 0xAD, signature 0x1E97, bootloader version 10, hash of a fully erased flash (0x40000 x 0xFF).
            Assert.Equal(new[] { "173", "7831", "10", "66846720" }, new[] { "label_Product", "label_SigID", "label_FirmwareVersion", "label_Hash" }.Select(l => Shown(bootloader, l)));

            Click(bootloader, "button_Program");
            Assert.EndsWith("SUCCESS", Shown(bootloader, "richTextBox1").TrimEnd());
            // After programming, the device has left bootloader mode, so the test sets it back
            // before it reads the info again.
            Assert.False(bootloaderDevice.BootloaderMode);

            // Back in bootloader mode, the hash is the byte sum of the 200 programmed bytes and the erased rest.
            bootloaderDevice.BootloaderMode = true;
            Click(bootloader, "button_RefreshInfo");
            // The erased rest is (0x40000 - 200) * 255 = 66795720, so the 200 programmed bytes sum
            // to 66821004 - 66795720 = 25284.
            Assert.Equal("66821004", Shown(bootloader, "label_Hash"));
        }

        [Fact]
        public void Bootloader_RefusesAHexFileChangedAfterItsChecksum()
        {
            // No bootloader device is started here, because the file is refused while it is being
            // opened.
            Bootloader bootloader = Build("Bootloader", (p, c) => new Bootloader(TestApp.Common, p, c));
            string changed = Path.Combine(temp, "changed.hex");
            // Changes one character of the text while keeping the stored checksum, so the two no
            // longer match.
            File.WriteAllText(changed, File.ReadAllText(Path.Combine(Data, "Bootloader", "firmware.hex")).Replace("MPV=3", "MPV=4"));

            OpenHexFile(bootloader, changed);

            Assert.Equal("Firmware File is invalid", Shown(bootloader, "richTextBox1").TrimEnd());
            // An invalid file leaves Program disabled.
            Assert.False(TestApp.Ui(() => bootloader.Controls.Find("button_Program", true)[0].Enabled));
        }

        /// <summary>A second device, already in bootloader mode, on a port of its own.</summary>
        void StartBootloaderDevice()
        {
            int port;
            // Binding to port 0 makes the OS pick a free loopback port; the probe is closed so the
            // device can bind that port.
            using (UdpClient probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                port = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            // The third argument starts the device in bootloader mode, and it loads its contents
            // from device.txt beside the test assembly.
            bootloaderDevice = new InverterStandIn.Device(port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "device.txt"), true);
            bootloaderDevice.Start();
            UsePort("udp:127.0.0.1:" + port);
        }

        /// <summary>The file name box opens the file dialog when clicked.</summary>
        static void OpenHexFile(Bootloader bootloader, string path)
        {
            TestApp.Ui(() =>
            {
                TestApp.AnswerNextDialog(FileName(path));
                Control box = bootloader.Controls.Find("textBox_FirmwareFilename", true)[0];
                // OnClick is protected, so it is called by reflection to raise the text box's
                // click, which opens the file dialog already answered above.
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
            });
        }

        [Fact]
        public void WiFiBootloader_SendsTheFirmwareOfTheChosenFolderOverKermit()
        {
            // The setting is cleared first, so the check after the folder choice proves the
            // dialog's path was stored.
            Properties.Settings.Default.WiFiFirmwareFolder = "";
            WiFiBootloader wifi = Build("WiFiBootloader", (p, c) => new WiFiBootloader(TestApp.Common, p, c));
            string folder = Path.Combine(Data, "WiFiFirmware");
            // The private dialog field is fetched so the answer below can set its SelectedPath
            // directly.
            FolderBrowserDialog browser = TestApp.Ui(() => (FolderBrowserDialog)typeof(WiFiBootloader).GetField("folderBrowserDialog1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wifi));

            // Picking a folder in the dialog's tree sets its SelectedPath.
            Click(wifi, "buttonOpenFolder", dialog => { browser.SelectedPath = folder; dialog.AcceptButton.PerformClick(); });
            Assert.Equal(folder, Properties.Settings.Default.WiFiFirmwareFolder);
            Click(wifi, "buttonGo");

            Assert.Equal("Success \r\n Firmware Version: 01.02.03", Shown(wifi, "labelStatusBox"));
            // Each of the four files in the folder must reach TestApp.Device byte for byte.
            foreach (string name in new[] { "taim1", "taim2", "tadm1", "tadm2" })
                Assert.Equal(File.ReadAllBytes(Path.Combine(folder, name)), TestApp.Device.ReceivedFiles[name]);
        }

        [Fact]
        public void WiFiBootloader_ReleasesTheFileWhenAReplyIsMalformed()
        {
            WiFiBootloader wifi = Build("WiFiBootloader", (p, c) => new WiFiBootloader(TestApp.Common, p, c));
            string file = Path.Combine(temp, "taim1");
            File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
            // Points the folder setting at temp, so sendFile finds taim1 there.
            Properties.Settings.Default.WiFiFirmwareFolder = temp;
            // A Kermit reply with nothing between its start and end marks.
            byte[] reply = (byte[])typeof(InverterStandIn.Device).GetMethod("Encode", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { 0x0C, 0x20, 0x01, "{W\x01\r" });
            // A bare UDP socket plays the device: it answers the first datagram it receives with
            // the prepared reply, and only that one, since BeginReceive is called once.
            using (UdpClient device = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                UsePort("udp:127.0.0.1:" + ((IPEndPoint)device.Client.LocalEndPoint).Port);
                // EndReceive fills from with the sender's endpoint, so the reply goes back to the
                // control's socket.
                device.BeginReceive(r => { IPEndPoint from = null; device.EndReceive(r, ref from); device.Send(reply, reply.Length, from); }, null);
                Assert.False(TestApp.Ui(() =>
                {
                    // Closes the dialog that sendFile opens after the bad reply, so the call can
                    // return.
                    TestApp.AnswerNextDialog(dialog => dialog.Close());
                    // sendFile is private and is invoked by reflection; it is expected to return
                    // false.
                    return (bool)typeof(WiFiBootloader).GetMethod("sendFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(wifi, new object[] { "taim1" });
                }));
            }

            // Nothing holds the file open any more.
            File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        }

        [Fact]
        public void RFTest_StartsAndStopsTheTest()
        {
            RFTest rf = Build("RFTest", (p, c) => new RFTest(TestApp.Common, p, c));

            Click(rf, "buttonGoStop");
            Assert.Equal(new[] { "Running...", "Stop" }, new[] { Shown(rf, "toolStripStatusLabel1"), Shown(rf, "buttonGoStop") });
            // A second click on the same button stops the test and restores the labels.
            Click(rf, "buttonGoStop");
            Assert.Equal(new[] { "Stopped", "Go" }, new[] { Shown(rf, "toolStripStatusLabel1"), Shown(rf, "buttonGoStop") });
        }

        [Fact]
        public void RFTest_ReportsNoResponseWhenNothingAnswers()
        {
            RFTest rf = Build("RFTest", (p, c) => new RFTest(TestApp.Common, p, c));
            // The socket is bound but never reads, so every request goes unanswered.
            using (UdpClient silent = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                UsePort("udp:127.0.0.1:" + ((IPEndPoint)silent.Client.LocalEndPoint).Port);
                Click(rf, "buttonGoStop");
            }

            // The status names the command that got no answer, and the button returns to Go.
            Assert.Equal(new[] { "No response to AT+RSI_BAND=0\r\n", "Go" }, new[] { Shown(rf, "toolStripStatusLabel1"), Shown(rf, "buttonGoStop") });
        }

        static HexFile Read(params string[] lines)
        {
            // GetTempFileName creates an empty file, which is overwritten and then deleted after
            // reading.
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, lines);
            HexFile hex = new HexFile();
            bool read = hex.ReadHexFile(path);
            File.Delete(path);
            // A failed read returns null, so tests can assert that a file was refused.
            return read ? hex : null;
        }

        [Fact]
        public void HexFile_PlacesDataRecordsByTheirBaseAddressAndStopsAtTheEndRecord()
        {
            // The segment base 0x0001 << 4 = 0x10 puts offset 1 at 0x11, and the linear base
            // 0x0001 << 16 = 0x10000 puts offset 2 at 0x10002.
            HexFile hex = Read(
                "[INFO]",
                ":0200100041426B",              // 0x0010
                ":020000020001FB",              // segment base 0x0010
                ":0100010043BB",                // 0x0011
                ":020000040001F9",              // linear base 0x10000
                ":0100020044B9",                // 0x10002
                ":0400000300000000F9",          // start segment address, skipped
                ":0400000500000000F7",          // start address, skipped
                ":00000001FF",
                ":0110000045AA");               // after the end record, ignored

            // The length is the highest written address plus one: 0x10002 + 1.
            Assert.Equal(0x10003, hex.Flash.Length);
            // 0x10 holds 0x41 'A', and 0x11 first gets 0x42 and is then overwritten with 0x43 'C'
            // by the segment-based record.
            Assert.Equal("AC", hex.Flash.ToString(0x10, 2));
            // 0x10000 and 0x10001 were never written and read as 0xFF, and 0x10002 holds 0x44 'D'.
            Assert.Equal("\u00FF\u00FFD", hex.Flash.ToString(0x10000, 3));
        }

        [Theory]
        [InlineData(":0200100041426C")]             // checksum one off
        [InlineData("")]                            // empty line
        public void HexFile_RefusesABadRecord(string line)
        {
            // Valid records surround the bad line, so any refusal comes from that line alone.
            Assert.Null(Read(":0100000041BE", line, ":00000001FF"));
        }
    }
}

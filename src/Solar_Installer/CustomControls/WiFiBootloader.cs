using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using Norsarix.DeviceAccess;
using Solar_Installer.Properties;

namespace Solar_Installer.CustomControls
{
    public partial class WiFiBootloader : UserControl
    {
        const uint RS_BOOTLOAD_STATE_NOT_CALLED = 0;	//No bootload in progress
        const uint RS_BOOTLOAD_STATE_CALLED = 1;		//{SB command received to enter bootload mode
        const uint RS_BOOTLOAD_STATE_SEND_TAIM1 = 2;		//To perform sel-check on Taim1 then request sender to send Taim1
        const uint RS_BOOTLOAD_STATE_SENDING_TAIM1 = 3;	//Sending Taim1 image
        const uint RS_BOOTLOAD_STATE_SEND_TAIM2 = 4;		//To perform sel-check on Taim2 then request sender to send Taim2
        const uint RS_BOOTLOAD_STATE_SENDING_TAIM2 = 5;	//Sending Taim2 image
        const uint RS_BOOTLOAD_STATE_SEND_TADM1 = 6;		//To perform sel-check on Tadm1 then request sender to send Tadm1
        const uint RS_BOOTLOAD_STATE_SENDING_TADM1 = 7;	//Sending Tadm1 image
        const uint RS_BOOTLOAD_STATE_SEND_TADM2 = 8;		//To perform sel-check on Tadm2 then request sender to send Tadm2
        const uint RS_BOOTLOAD_STATE_SENDING_TADM2 = 9;	//Sending Tadm2 image
        const uint RS_BOOTLOAD_STATE_WAIT_COMPLETE = 10;	//Waiting for sender to confirm OK
        const uint RS_BOOTLOAD_STATE_COMPLETE = 11;		//Send complete
        const uint TIME_OUT_SEC = 20;
        public WiFiBootloader()
        {
            InitializeComponent();
            
        }
        private Common _common;
        private TortaRia.ControlList _control;
        public WiFiBootloader(Common common, GroupBox gb, TortaRia.ControlList cont)
        {
            InitializeComponent();
            
            _common = common;
            _control = cont;
            Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            SetUp();

            gb.Controls.Add(this);
        }

        public WiFiBootloader(Common common, TabPage tp, TortaRia.ControlList cont)
        {
            InitializeComponent();
            
            _common = common;
            _control = cont;
            Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            SetUp();

            tp.Controls.Add(this);
        }

        public WiFiBootloader(Common com, Form frm, TortaRia.ControlList cont)
        {
            InitializeComponent();
            
            _common = com;
            _control = cont;
            Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            SetUp();
            
            frm.Controls.Add(this);
        }

        public WiFiBootloader(Common com, Panel pnl, TortaRia.ControlList cont)
        {
            InitializeComponent();
            
            _common = com;
            _control = cont;
            Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            SetUp();
           
            pnl.Controls.Add(this);

            // Only this overload translates the child controls.
            _common.TranslateComponents(Controls);
        }

        public static int VerticalOffset
        {
            get { return 200; }
        }
        public void SizeAndMove(SizeF ScaleFactor, Size ParentSize, int NextPosition)
        {
            // Below unit scale, only controls placed at X 340 or more are moved to the next slot
            // in column 0. Otherwise the configured position is used.
            if (ScaleFactor.Width < 1)
            {
                if (Location.X >= 340)
                {
                    Location = new Point(0, NextPosition);
                }
            }
            else
            {
                Location = new Point(_control.X, _control.Y);
            }
        }

        private void SetUp()
        {
            buttonGo.Enabled = false;
            if (checkFiles())
            {
                buttonGo.Enabled = true;
            }
        }

        private void buttonOpenFolder_Click(object sender, EventArgs e)
        {
            buttonGo.Enabled = false;
            // The choice is saved to settings right away, and the bound read-only textbox shows
            // it.
            folderBrowserDialog1.SelectedPath = Settings.Default.WiFiFirmwareFolder;
            DialogResult result = folderBrowserDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                Settings.Default.WiFiFirmwareFolder = folderBrowserDialog1.SelectedPath;
                Settings.Default.Save();
                textBoxFolder.Update();
                if (checkFiles())
                {
                    buttonGo.Enabled = true;
                }
                else
                {
                    labelStatusBox.Text = "Firmware files not found in folder";
                }
            }
        }

        private Boolean checkFiles()
        {
            try
            {
                // Any exception, such as a missing or empty folder path, is swallowed and treated
                // as files not found.
                String[] filePaths = Directory.GetFiles(Settings.Default.WiFiFirmwareFolder);
                Boolean Taim1Found = false, Taim2Found = false, Tadm1Found = false, Tadm2found = false;
                foreach (String file in filePaths)
                {
                    String fileName = Path.GetFileName(file);
                    // Names must match exactly and have no extension. All four must be present.
                    if (fileName == "taim1")
                    {
                        Taim1Found = true;
                    }
                    else if (fileName == "taim2")
                    {
                        Taim2Found = true;
                    }
                    else if (fileName == "tadm1")
                    {
                        Tadm1Found = true;
                    }
                    else if (fileName == "tadm2")
                    {
                        Tadm2found = true;
                    }
                }
                if (Taim1Found && Taim2Found && Tadm1Found && Tadm2found)
                {
                    return true;
                }
            }
            catch
            {
            }
            return false;

        }

        private void buttonGo_Click(object sender, EventArgs e)
        {
            buttonGo.Enabled = false;
            buttonOpenFolder.Enabled = false;
            progressBarWiFiBootload.Value = 0;
            progressBarWiFiBootload.ForeColor = Color.Green;
            labelStatusBox.Text = "In Progress...";
            String result = FirmwareUpgrade();
            labelStatusBox.Text = result;
            // Only a full run reaches 100, so any returned failure turns the bar red.
            if (progressBarWiFiBootload.Value != 100)
            {
                progressBarWiFiBootload.ForeColor = Color.Red;
            }
            buttonGo.Enabled = true;
            buttonOpenFolder.Enabled = true;
        }

        private String FirmwareUpgrade()
        {
            // This starts at an impossible state, so no reply in three tries fails the check
            // below.
            uint state = 0xffffffff;
            String val = "";
            Stopwatch timer = new Stopwatch();
            if (!checkFiles())
            {
                return "Firmware files not found in folder";
            }

            progressBarWiFiBootload.Value = 1;

            for (int i = 0; i < 3; i++)
            {
                // DoEvents keeps the form painting during this long synchronous run on the UI
                // thread. The buttons are disabled by the caller so it cannot be started again.
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
                // The byte after {W asks the device for a state step. The loop expects back the
                // matching SENDING_* state, or NOT_CALLED at the end.
                val = _common._monitor.ReadVariable_Raw("{W", ((char)0).ToString(), '\x0C');
                if (val != null && val.Length == 2)
                {
                    // The reply is a two-character big-endian state. Example: characters 0x00 and
                    // 0x03 give state 3, SENDING_TAIM1.
                    state = ((((uint)val[0]) << 8) + val[1]);
                    break;
                }

            }
            // A bootload may start only when the device reports that none is in progress.
            if (state != RS_BOOTLOAD_STATE_NOT_CALLED)
            {
                return "Failed to Initilise Bootload";
            }
            progressBarWiFiBootload.Value = 2;

            timer.Start();
            do
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
                val = _common._monitor.ReadVariable_Raw("{W", ((char)1).ToString(), '\x0C');
                if (val != null && val.Length == 2)
                {
                    state = ((((uint)val[0]) << 8) + val[1]);
                }
                // A reply that is missing or the wrong length leaves the earlier state, so polling
                // goes on until the timeout.
                if (state == RS_BOOTLOAD_STATE_SENDING_TAIM1)
                {
                    break;
                }
            } while (timer.Elapsed.Seconds <= TIME_OUT_SEC);
            timer.Stop();
            if (state != RS_BOOTLOAD_STATE_SENDING_TAIM1)
            {
                return "Failed to Initilise Bootload";
            }
            timer.Reset();

            progressBarWiFiBootload.Value = 5;
            if (!sendFile("taim1"))
            {
                return "Bootload Failed";
            }

            progressBarWiFiBootload.Value = 26;
            timer.Start();
            do
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
                val = _common._monitor.ReadVariable_Raw("{W", ((char)4).ToString(), '\x0C');
                if (val != null && val.Length == 2)
                {
                    state = ((((uint)val[0]) << 8) + val[1]);
                }
                if (state == RS_BOOTLOAD_STATE_SENDING_TAIM2)
                {
                    break;
                }
            } while (timer.Elapsed.Seconds <= TIME_OUT_SEC);
            timer.Stop();
            if (state != RS_BOOTLOAD_STATE_SENDING_TAIM2)
            {
                return "Bootload Failed";
            }
            timer.Reset();

            progressBarWiFiBootload.Value = 28;
            if (!sendFile("taim2"))
            {
                return "Bootload Failed";
            }

            progressBarWiFiBootload.Value = 49;
            timer.Start();
            do
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
                val = _common._monitor.ReadVariable_Raw("{W", ((char)6).ToString(), '\x0C');
                if (val != null && val.Length == 2)
                {
                    state = ((((uint)val[0]) << 8) + val[1]);
                }
                if (state == RS_BOOTLOAD_STATE_SENDING_TADM1)
                {
                    break;
                }
            } while (timer.Elapsed.Seconds <= TIME_OUT_SEC);
            timer.Stop();
            if (state != RS_BOOTLOAD_STATE_SENDING_TADM1)
            {
                return "Bootload Failed";
            }
            timer.Reset();

            progressBarWiFiBootload.Value = 51;
            if (!sendFile("tadm1"))
            {
                return "Bootload Failed";
            }

            progressBarWiFiBootload.Value = 72;
            timer.Start();
            do
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
                val = _common._monitor.ReadVariable_Raw("{W", ((char)8).ToString(), '\x0C');
                if (val != null && val.Length == 2)
                {
                    state = ((((uint)val[0]) << 8) + val[1]);
                }
                if (state == RS_BOOTLOAD_STATE_SENDING_TADM2)
                {
                    break;
                }
            } while (timer.Elapsed.Seconds <= TIME_OUT_SEC);
            timer.Stop();
            if (state != RS_BOOTLOAD_STATE_SENDING_TADM2)
            {
                return "Bootload Failed";
            }
            timer.Reset();

            progressBarWiFiBootload.Value = 74;
            if (!sendFile("tadm2"))
            {
                return "Bootload Failed";
            }
            
            progressBarWiFiBootload.Value = 95;
            timer.Start();
            // After the final request, the device returning to NOT_CALLED is taken as completion.
            do
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
                val = _common._monitor.ReadVariable_Raw("{W", ((char)10).ToString(), '\x0C');
                if (val != null && val.Length == 2)
                {
                    state = ((((uint)val[0]) << 8) + val[1]);
                }
                if (state == RS_BOOTLOAD_STATE_NOT_CALLED)
                {
                    break;
                }
            } while (timer.Elapsed.Seconds <= TIME_OUT_SEC);
            timer.Stop();
            if (state != RS_BOOTLOAD_STATE_NOT_CALLED)
            {
                return "Bootload Failed";
            }
            timer.Reset();

            progressBarWiFiBootload.Value = 97;
            timer.Start();
            do
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
                val = _common._monitor.ReadVariable_Raw("{W", ((char)0).ToString(), '\x0C');
                if (val != null && val.Length == 2)
                {
                    state = ((((uint)val[0]) << 8) + val[1]);
                }
                if (state == RS_BOOTLOAD_STATE_NOT_CALLED)
                {
                    break;
                }
            } while (timer.Elapsed.Seconds <= TIME_OUT_SEC);
            timer.Stop();
            if (state != RS_BOOTLOAD_STATE_NOT_CALLED)
            {
                return "Bootload Failed";
            }
            timer.Reset();

            progressBarWiFiBootload.Value = 98;
            // Pauses about one second while keeping the UI responsive before the firmware version
            // is read back.
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }
            for (int i = 0; i < 3; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
                val = _common.ReadVariable("NX", "RSFV", '\x0C', false);
                // "----" counts as no version, and three tries that all give it are reported as a
                // failure.
                if (val != null && val != "----")
                {
                    break;
                }
            }
            if (val != null && val != "----")
            {
                progressBarWiFiBootload.Value = 100;
                return "Success \r\n Firmware Version: " + val;
            }
            return "Bootload Failed";
        }

        private Boolean sendFile(String fileName)
        {
            String filePath = Path.Combine(Settings.Default.WiFiFirmwareFolder, fileName);
            int progressBarInitialPosition = progressBarWiFiBootload.Value;
            FileStream fileStreamIn = null;
            try
            {
                // The stream is closed on every early return, and in the catch when an exception
                // is thrown.
                fileStreamIn = new FileStream(filePath, FileMode.Open);
                BinaryReader binaryReader = new BinaryReader(fileStreamIn);
                string kermitDataStr = "";
                uint packetNumber = 0;
                if (!sendKermitInitPacket(ref packetNumber))
                {
                    fileStreamIn.Close();
                    return false;
                }
                if (!sendKermitHeaderPacket(fileName, ref packetNumber))
                {
                    fileStreamIn.Close();
                    return false;
                }
                while (binaryReader.BaseStream.Position < binaryReader.BaseStream.Length)
                {
                    uint b = binaryReader.ReadByte();
                    uint uc = (b & 0x7F);
                    // Control bytes, DEL and the '#' quote character are each sent as '#' plus a
                    // second character, checked on the low seven bits. The 8th bit stays on the
                    // byte itself because the init packet declares no 8-bit quoting ('N').
                    if ((uc < 0x20) || (uc == 0x7F) || (uc == '#'))
                    {
                        kermitDataStr += '#';
                        if (uc == '#')
                        {
                            kermitDataStr += (char)b;  // Kermit conversion
                        }
                        else
                        {
                            // Flipping bit 6 makes the control byte printable, for example 0x0D
                            // becomes 'M' and 0x8D becomes 0xCD.
                            kermitDataStr += kermitCtl(b);  // Kermit conversion
                        }
                    }
                    else
                    {
                        kermitDataStr += (char)b;
                    }

                    // Flush once the encoded text passes 86 characters. One more byte can add at
                    // most 2, so a packet carries at most 88 data characters plus 3, within the 94
                    // limit.
                    if ((kermitDataStr.Length > 86) || (binaryReader.BaseStream.Position == binaryReader.BaseStream.Length))
                    {
                        if (!sendKermitDataPacket(kermitDataStr, ref packetNumber))
                        {
                            fileStreamIn.Close();
                            return false;
                        }
                        // Each file fills 20 percent of the bar from its start value. Example:
                        // starting at 5, half of taim1 sent gives 5 + 10 = 15.
                        progressBarWiFiBootload.Value = (int)((binaryReader.BaseStream.Position * 20) / binaryReader.BaseStream.Length) + progressBarInitialPosition;
                        kermitDataStr = "";

                    }
                }
                fileStreamIn.Close();

                // EOF ('Z') must close this file before EOT ('B') ends the transfer. Both reuse
                // the same packet count.
                if (!sendKermitEOFPacket(ref packetNumber))
                {
                    return false;
                }
                if (!sendKermitEOTPacket(ref packetNumber))
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                if (fileStreamIn != null)
                    fileStreamIn.Close();
                MessageBox.Show(e.Message, "Error sending " + fileName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }


            return true;
        }

        /***************************************************************
        Encoding a numeric value as a single printable ASCII character

        There are certain situations within a protocol in which is would be 
        convenient to consider a numeric quantity as a single ASCII character.  
        For example, when encoding the number of data characters in a packet 
        into a single element of the packet structure, there are two reasons 
        why we may not wish to represent this number as a literal numeric 
        character (such as the ASCII character '4' for the number 4).  First, 
        we may be restricting ourselves to use only printable ASCII characters, 
        and the ASCII characters which correspond to small integers are 
        unprintable control characters.  Also, the packet structure may not 
        easily handle the appearance of a numeric digit character within a 
        packet header, since a numeric digit is the kind of character that 
        appears in the data.  A similar situation exists when encoding the 
        packet sequence number.

        As another example, suppose we have the ASCII character '4' (i.e., the 
        Uchar 0x34), and we wish to use this as a field in a packet header, 
        where control characters are not allowed.  We could send two bytes with 
        this field: first, the count of data bytes (the character in this case); 
        second, a printable character whose binary code, when considered as an 
        unsigned integer,and added to the unsigned binary code of the first 
        byte, would yield zero, modulo 64.  Thus,

        4	<===>	4<4>		(the first 4 is ASCII 52,
        the second is ASCII 100)

        This technique is called "prefixing", "tagging", or "encoding".  As 
        desired, the first byte is unprintable and the second is printable.  
        Encoding has the additional advantage that, unlike the original form, 
        it produces no ASCII blanks or linefeeds.

        This version is suitable for byte values in the range 0 to 95.

        Integer functions to convert to and from "encoded ASCII": used for 
        conversion of certain Kermit protocol fields.

        Encoding(i) = (i & 077) + ' ';

        change ascii control character to ctrl-char pair

        Ascii(i) = (i ^ 0x40);
        ***************************************************************/


        private char kermitToChar(uint i)
        {
            return (char)(i + 32);
        }

        private uint kermitUnChar(char c)
        {
            return (uint)(c - 32);
        }

        private char kermitCtl(uint i)
        {
            return (char)(i ^ 0x40);
        }


        private Boolean sendKermitPacket(Char type, string data, ref uint packetNumber)
        {
            // A whole packet is rebuilt and resent up to 3 times when the reply is missing,
            // malformed, fails its checksum or is not 'Y'. The sequence number advances only on a
            // valid 'Y'.
            for (int attempts = 0; attempts < 3; attempts++)
            {
                String packet = "";
                ReturnType ret = null;

                packet += (Char)0x01;
                // The length counts the sequence, type and check characters after the length field
                // itself, which is data plus 3. The printable encoding keeps this at most 94, so
                // data over 91 characters cannot be framed.
                packet += this.kermitToChar((uint)(data.Length + 3));
                // The sequence number wraps modulo 64 on the wire, while the caller's counter
                // keeps rising without bound.
                packet += this.kermitToChar(packetNumber % 64);
                packet += type;

                packet += data;

                char checkSum = (char)0;
                // The sum starts after the 0x01 mark and covers length, sequence, type and data.
                // Only the low eight bits count, because the check value below masks with 0xC0 and
                // 0x3F.
                for (int i = 1; i < packet.Length; i++)
                {
                    checkSum += packet[i];
                }

                uint check = checkSum;
                // Folds the top two bits of the 8-bit sum into the low six, then keeps six bits.
                // Example: sum 0x1C5 gives low byte 0xC5, plus 3 is 0xC8, masked to 0x08, sent as
                // '('.
                check = (check + ((check & 0xC0) >> 6)) & 0x3F;
                packet += this.kermitToChar(check);
                packet += (Char)0x0d;

                // Each attempt allows up to 4 frame exchanges. A null reply or null Data after the
                // fourth ends the whole send with false and skips the outer retries.
                for (int i = 0; i < 4; i++)
                {
                    ret = _common._monitor.SendReceiveFrame('\x0C', '\x00', BaseProtocol.data_type_read_var, "{W", packet);

                    if ((ret != null) && (ret.Data != null))
                    {
                        break;
                    }
                    else if (i >= 3)
                    {
                        return false;
                    }
                }

                int firstPos, lastPos;
                string receivedString = ret.Data;
                firstPos = receivedString.IndexOf('\x01');
                lastPos = receivedString.IndexOf('\x0d');
                // The reply must hold a 0x01 start before a 0x0D end. The check covers the text
                // between them apart from its last character, which is the check character.
                if ((firstPos >= 0) && (lastPos > firstPos))
                {
                    receivedString = receivedString.Substring(firstPos + 1, lastPos - (firstPos + 1));
                    char checkSumChar = receivedString[receivedString.Length - 1];
                    checkSum = (char)0;
                    for (int i = 0; i < (receivedString.Length - 1); i++)
                    {
                        checkSum += receivedString[i];
                    }

                    check = checkSum;
                    check = (check + ((check & 0xC0) >> 6)) & 0x3F;
                    // Index 2 is the type field, after length and sequence. A reply shorter than
                    // three characters inside the frame throws here, and the throw reaches the
                    // caller's catch.
                    if ((this.kermitToChar(check) == checkSumChar) && (receivedString[2] == 'Y'))
                    {
                        // The number is changed only on success, so a failed packet leaves the
                        // sequence as it was.
                        packetNumber++;
                        return true;
                    }
                }
            }
            return false;
        }

        private Boolean sendKermitInitPacket(ref uint packetNumber)
        {
            string kermitDataStr = "";

            // Every file restarts its sequence at 0 with its own send-init.
            packetNumber = 0;
            // The field order is fixed by the Kermit send-init layout: MAXL, TIME, NPAD, PADC,
            // EOL, QCTL, QBIN, CHKT, and then capabilities. '#' here must match the quote
            // character used when sending data.
            kermitDataStr += this.kermitToChar(94);	//	TEST: 94 / SMX max 94	2048	MAXL
            kermitDataStr += this.kermitToChar(5);	//	Timeout
            kermitDataStr += this.kermitToChar(0);	//	0 = Default padding
            kermitDataStr += this.kermitCtl(0);	//	0 = Default padding character = NUL (ctrl-@)
            kermitDataStr += this.kermitToChar(13);	//	13 = Default eol character expected for file	EOL
            kermitDataStr += '#';				//	'#' / '&'	=	Personally, I Prefer '#'	QCTL
            kermitDataStr += 'N';				//	'N' = No 8 bit data / '1' / '9'	QBIN
            kermitDataStr += '1';				//	'1' = 1 character checksum / '2' / '3'	CHKT
            kermitDataStr += this.kermitToChar(0);	//	0 = Space for future expansion / Control private protocols
            kermitDataStr += this.kermitToChar(0);	//	0 = Window Size.  This must be 0. <= SMX doesn't support Kermit sliding windows	Capabilities field

            return this.sendKermitPacket('S', kermitDataStr, ref packetNumber);
        }

        private Boolean sendKermitHeaderPacket(String fileName, ref uint packetNumber)
        {
            return this.sendKermitPacket('F', fileName, ref packetNumber);
        }

        private Boolean sendKermitDataPacket(string kermitData, ref uint packetNumber)
        {
            return this.sendKermitPacket('D', kermitData, ref packetNumber);
        }

        private Boolean sendKermitEOFPacket(ref uint packetNumber)
        {
            return this.sendKermitPacket('Z', "", ref packetNumber);
        }

        private Boolean sendKermitEOTPacket(ref uint packetNumber)
        {
            return this.sendKermitPacket('B', "", ref packetNumber);
        }

        private void progressBarWiFiBootload_Click(object sender, EventArgs e)
        {

        }

    }
}

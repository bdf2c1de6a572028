/*
 * Checks a firmware .hex file and then flashes it to a device through its bootloader, using the
 * _common._monitor link. Picking a file runs VerifyHexFile, which reads settings from the file's
 * [INFO] and [CHECKSUM] sections and compares an MD5 of the file with the stored one; only a match
 * enables the Program button. Program switches the device into bootloader mode when it does not
 * answer as a bootloader. ProgramFlash then reads the bootloader start info, checks the product
 * ID, erases all pages, writes the flash image page by page and leaves bootloader mode.
 * HexFileName, PID and comms_address are set during verification and read during programming,
 * while progress and errors go to the rich text box through the status helpers.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Norsarix.DeviceAccess;

namespace Solar_Installer.CustomControls
{
    public partial class Bootloader : UserControl
    {
        /// <summary>
        /// Supplies the device link (_monitor) and the factory unlock used by every device call; it
        /// is null when the control is built by the parameterless constructor.
        /// </summary>
        private Common _common;
        /// <summary>
        /// Holds the control's home position, which SizeAndMove restores when the scale factor is
        /// at least 1.
        /// </summary>
        private TortaRia.ControlList _control;

        #region ".. Nested Classes .."

        public class Information
        {
            public int product_id;
            public int serial_number;
            public int software_version;
        }
        #endregion

        #region "****************************** Win32 API Wrapper Functions/Structures ******************************"

        [System.Runtime.InteropServices.DllImport("kernel32", SetLastError = true,
        CharSet = System.Runtime.InteropServices.CharSet.Unicode,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        static extern long WritePrivateProfileStringW(
        [System.Runtime.InteropServices.In,
        System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]
        string section,
        [System.Runtime.InteropServices.In,
        System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]
        string key,
        [System.Runtime.InteropServices.In,
        System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]
        string val,
        [System.Runtime.InteropServices.In,
        System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]
        string filePath);

        /// <summary>
        /// Reads one key from a section of an INI-style text file into retVal, at most size
        /// characters, falling back to def when the key is missing; VerifyHexFile uses it on the
        /// firmware file itself.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("KERNEL32.DLL", SetLastError = true,
        CharSet = System.Runtime.InteropServices.CharSet.Unicode,
        CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        static extern int GetPrivateProfileStringW(
        [System.Runtime.InteropServices.In,
        System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]
        string section,
        [System.Runtime.InteropServices.In,
        System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]
        string key,
        [System.Runtime.InteropServices.In,
        System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]
        string def,
        string retVal,
        int size,
        [System.Runtime.InteropServices.In,
        System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)]
        string filePath);
        #endregion

        /// <summary>
        /// Accumulated permanent status text; temporary messages are shown after it but never
        /// stored in it.
        /// </summary>
        private string status_text;
        /// <summary>
        /// Path of the last file chosen in the dialog; the Program button that leads to
        /// ProgramFlash is only enabled once this file has passed VerifyHexFile.
        /// </summary>
        private string HexFileName;
        private int MPV;
        /// <summary>
        /// Product ID, read as hex from the file's [INFO] PID key; ProgramFlash refuses to write if
        /// the device reports a different one.
        /// </summary>
        private int PID;
        private bool saveAlarmStrings;
        private bool saveRelayStrings;
        /// <summary>
        /// Device address for all bootloader frames; it starts at this value and is replaced by the
        /// file's ADDRESS key when a file is verified.
        /// </summary>
        private char comms_address = (char)0x0C;

        /// <summary>
        /// Leaves _common and _control null, so reading, programming and the restore branch of
        /// SizeAndMove need one of the other constructors.
        /// </summary>
        public Bootloader()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The four overloads differ only in the parent they add this control to; each anchors the
        /// control on all four sides so it stretches with that parent.
        /// </summary>
        public Bootloader(Common common, GroupBox gb, TortaRia.ControlList cont)
        {
            InitializeComponent();
            _common = common;
            _control = cont;
            this.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right));
            gb.Controls.Add(this);

        }

        public Bootloader(Common common, TabPage tp, TortaRia.ControlList cont)
        {
            InitializeComponent();
            _common = common;
            _control = cont;
            this.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right));
            tp.Controls.Add(this);
        }

        public Bootloader(Common com, Form frm, TortaRia.ControlList cont)
        {
            InitializeComponent();
            _common = com;
            _control = cont;
            this.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right));
            frm.Controls.Add(this);
        }

        public Bootloader(Common com, Panel pnl, TortaRia.ControlList cont)
        {
            InitializeComponent();
            _common = com;
            _control = cont;
            this.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right));
            pnl.Controls.Add(this);
        }

        #region "****************************** Properties ******************************"

        /// <summary>
        /// Return the + point where this control should get placed
        /// </summary>
        public static int VerticalOffset
        {
            // Matches the 355-pixel height set in InitializeComponent, so a caller can place the
            // next control directly below this one.
            get
            {
                return 355;
            }
        }
        #endregion

        #region "****************************** Methods ******************************"

        /// <summary>
        /// Size and move the control based on ScaleFactor
        /// </summary>
        public void SizeAndMove(SizeF ScaleFactor, Size ParentSize, int NextPosition)
        {
            // Only change the position if Width  is less than 1
            if (ScaleFactor.Width < 1)
            {
                // if we are on the right hand side move it to the left
                if (this.Location.X >= 340)
                {
                    // When scaled below 1, a control in the right-hand column moves to the left
                    // edge at the caller's vertical position; a control already left of x 340
                    // stays where it is.
                    this.Location = new Point(0, NextPosition);
                }
            }
            else
            {
                // Return to the original location
                this.Location = new Point(_control.X, _control.Y);
            }
        }

        #region ".. Events .."

        // EVENT: Program button
        private void button_Program_Click(object sender, System.EventArgs e)
        {
            // The button stays disabled for the whole run so that a second click cannot start
            // another session while DoEvents pumps messages; every return path enables it again.
            ClearStatusMessages();
            button_Program.Enabled = false;
            // A null reply means the device did not answer the bootloader start request, so it is
            // unlocked and switched into bootloader mode first.
            if (ReadBootloaderStartInfo(comms_address) == null)
            {
                // It's not in bootloader mode, so unlock factory and enter bootloader mode
                if (!_common.UnlockFactoryAccess(comms_address))
                {
                    AppendPermanentStatusMessage("Error: Failed to unlock factory password\r");
                    button_Program.Enabled = true;
                    return;
                }
                EnterBootloaderMode(comms_address);

            }

            // ProgramFlash sends the start-info request again, so its product check and page size
            // come from the bootloader even when the device was only just switched.
            if (!ProgramFlash(HexFileName, comms_address))
            {
                AppendPermanentStatusMessage("Error: Failed to update flash\r");
                button_Program.Enabled = true;
                return;
            }
            // Need to wait a while because of the write flash restarting the process
            for (int j = 30; j > 0; j--)
            {
                // Thirty one-second steps with DoEvents keep the window repainting and the
                // countdown visible while the UI thread is otherwise blocked.
                AppendTemporaryStatusMessage("Waiting for microcontroller: " + j + " seconds");
                Thread.Sleep(1000);
                Application.DoEvents();
            }

            button_Program.Enabled = true;
            AppendPermanentStatusMessage("\rSUCCESS\r");
        }

        /// <summary>
        /// Calculate the MD5 checksum of the target file from the start
        /// and up to the "CHECKSUM" section heading
        /// </summary>
        private string CalculateFileMD5(string filename)
        {
            // Position of the byte where the current scan began; when "[CHECKSUM]" matches from
            // there, it equals the number of bytes before the header.
            long len;
            byte[] checkbytes = null;
            System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);

            //Find CHECKSUM section
            while (fs.Position < fs.Length)
            {
                len = fs.Position;
                // Each ReadByte advances the stream, so a failed match resumes after the last byte
                // compared; at end of file ReadByte yields -1 and the test fails.
                if ((fs.ReadByte() == '[') &&
                   (fs.ReadByte() == 'C') &&
                   (fs.ReadByte() == 'H') &&
                   (fs.ReadByte() == 'E') &&
                   (fs.ReadByte() == 'C') &&
                   (fs.ReadByte() == 'K') &&
                   (fs.ReadByte() == 'S') &&
                   (fs.ReadByte() == 'U') &&
                   (fs.ReadByte() == 'M') &&
                   (fs.ReadByte() == ']'))
                {
                    // Hashes bytes 0 to len-1, so the header and the MD5 stored below it are
                    // excluded. For example, a header starting at offset 5000 means exactly 5000
                    // bytes are hashed.
                    checkbytes = new byte[len];
                    fs.Position = 0;
                    fs.Read(checkbytes, 0, (int)len);
                    break;
                }
            }
            fs.Close();

            // With no header there is nothing to hash; VerifyHexFile then gets a null that never
            // equals the stored string, so it rejects the file.
            if (checkbytes == null)
                return null;

            System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] digest = md5.ComputeHash(checkbytes);

            string Hash = "";

            for (int i = 0; i < digest.Length; i++)
            {
                // Two uppercase hex digits per byte, so a byte 0x0A becomes "0A" and the 16-byte
                // digest becomes a 32-character string, compared case-sensitively with the file's
                // MD5 value.
                Hash = Hash + digest[i].ToString("X2");
            }
            return Hash;
        }

        /// <summary>
        /// Read the programmed information from the monitor
        /// </summary>
        private void ReadInformation(char address)
        {
            string response = this.ReadBootloaderStartInfo(address);
            if (response == null)
            {
                AppendPermanentStatusMessage("Error: Failed to read bootloader information\r");
                return;
            }

            // ReadBootloaderStartInfo has already dropped the first two characters of the reply.
            // Here index 0 is the product, 1 and 2 the signature, 4 the version, and 6 to 9 an
            // optional hash.
            uint product_id = response[0];
            label_Product.Text = product_id.ToString();

            // Big-endian pair: characters 0x12 and 0x34 give 0x1234, shown as 4660.
            uint sig_id = ((uint)response[1] << 8) + response[2];
            label_SigID.Text = sig_id.ToString();

            uint bootloader_version = response[4];
            label_FirmwareVersion.Text = bootloader_version.ToString();

            // A shorter reply leaves label_Hash showing whatever it held before. For example,
            // bytes 00 01 02 03 at positions 6 to 9 give 66051.
            if (response.Length >= 10) // Does it return a Hash included too?
            {
                uint hash_value = ((uint)response[6] << 24) + ((uint)response[7] << 16) + ((uint)response[8] << 8) + response[9];
                label_Hash.Text = hash_value.ToString();
            }
        }

        /// <summary>
        /// Verify the .hex file before downloading to the target
        /// </summary>
        /// <param name="hexFileName">Path and filename of the .hex file</param>
        private bool VerifyHexFile(string hexFileName)
        {
            string CalcMD5;
            string HexMD5;


            // One 256-character buffer is reused for every key, and each value is read from it as
            // the text before its first NUL.
            string buffer = new string('\0', 256);

            try
            {
                // The hash is computed first; a null result (no [CHECKSUM] header) does not stop
                // parsing here but fails the comparison further down.
                CalcMD5 = CalculateFileMD5(hexFileName);
                GetPrivateProfileStringW("INFO", "MPV", "0", buffer, 256, hexFileName);
                MPV = Int32.Parse(buffer.Substring(0, buffer.IndexOf('\0')));

                GetPrivateProfileStringW("INFO", "PID", "0", buffer, 256, hexFileName);
                // PID and ADDRESS are parsed as hex and MPV as decimal; for example, ADDRESS=1A
                // sets comms_address to 0x1A. A value that does not parse throws and lands in the
                // catch.
                PID = Int32.Parse(buffer.Substring(0, buffer.IndexOf('\0')), System.Globalization.NumberStyles.HexNumber);

                GetPrivateProfileStringW("INFO", "ALARM_STRINGS", "false", buffer, 256, hexFileName);
                // bool.Parse accepts only true or false, ignoring case, so any other text also
                // ends in the catch.
                saveAlarmStrings = bool.Parse(buffer.Substring(0, buffer.IndexOf('\0')));


                GetPrivateProfileStringW("INFO", "RELAY_STRINGS", "false", buffer, 256, hexFileName);
                saveRelayStrings = bool.Parse(buffer.Substring(0, buffer.IndexOf('\0')));


                GetPrivateProfileStringW("INFO", "ADDRESS", "0", buffer, 256, hexFileName);
                comms_address = (char)Int32.Parse(buffer.Substring(0, buffer.IndexOf('\0')), System.Globalization.NumberStyles.HexNumber);

                GetPrivateProfileStringW("CHECKSUM", "MD5", "", buffer, 256, hexFileName);
                // A NUL at index 0 means the key came back empty, which is also the default given,
                // so a file without an MD5 key is rejected.
                if (buffer.IndexOf('\0') == 0)
                {
                    AppendPermanentStatusMessage("Error in " + hexFileName + "\r");
                    return false;
                }
            }
            catch (Exception)
            {
                AppendPermanentStatusMessage("Error in " + hexFileName + "\r");
                return false;
            }
            // buffer still holds the MD5 value because it was the last key read.
            HexMD5 = buffer.Substring(0, buffer.IndexOf('\0'));

            // The fields parsed above keep their values even when the file is rejected here, so
            // comms_address may already hold the new file's address.
            if (HexMD5 != CalcMD5)
            {
                AppendPermanentStatusMessage("Firmware File is invalid\r");
                return false;
            }
            AppendPermanentStatusMessage("Firmware File is valid and ready to program\r");
            return true;
        }

        /// <summary>
        /// Retrieve the information from the monitor
        /// </summary>
        private void button_RefreshInfo_Click(object sender, EventArgs e)
        {
            ClearStatusMessages();
            // Uses comms_address, which keeps its starting value until a firmware file has been
            // verified.
            ReadInformation(comms_address);
        }

        /// <summary>
        /// Open the firmware file and verify it
        /// </summary>
        private void button_OpenFirmwareFile_Click(object sender, EventArgs e)
        {
            ClearStatusMessages();
            if (openFileDialog_HexFile.ShowDialog() == DialogResult.OK)
            {
                HexFileName = openFileDialog_HexFile.FileName;
                // The path is shown in the text box only for a valid file; a rejected file still
                // leaves HexFileName set but keeps Program disabled.
                if (VerifyHexFile(HexFileName))
                {
                    button_Program.Enabled = true;
                    textBox_FirmwareFilename.Text = HexFileName;
                }
                else
                {
                    button_Program.Enabled = false;
                }
            }
        }
        #endregion

        #region ".. Private/Helper Methods .."

        /// <summary>
        /// 
        /// Programs the target's flash from a .hex file that was specified
        /// 
        /// </summary>
        /// <param name="FileName">Path and name of the .hex file to use</param>
        private bool ProgramFlash(string FileName, char address)
        {
            try
            {
            int page_size;

             string flash;
             string data;
             Norsarix.DeviceAccess.ReturnType dev_ret;
            uint pid, sig_id;
            uint current_software_version;

            int page_addr, page;
 
                // hexfile loads FileName, and its Flash contents, turned into a string, are sliced
                // into pages below by character index.
                HexFileAccess.HexFile hexfile = new HexFileAccess.HexFile();

                // Open the Hex File
                if (false == hexfile.ReadHexFile(FileName))
                {
                    AppendPermanentStatusMessage("Error: Error opening hex file\r");
                    return false;
                }

                // Get the flash buffer
                flash = hexfile.Flash.ToString();

                // Read the bootloader start information
                data = ReadBootloaderStartInfo(address);


                if (data == null)
                {
                    AppendPermanentStatusMessage("Error: Failed to read bootloader information\r");
                    return false;
                }


                // Uses the same layout as ReadInformation, plus character 3, the page size used to
                // cut the image; the labels are refreshed so the user sees the target before
                // anything is erased.
                pid = data[0];
                sig_id = ((uint)data[1] << 8 | data[2]);
                page_size = data[3];
                current_software_version = data[4];
                if (data.Length >= 10) // Does it return a Hash included too?
                {
                    uint hash_value = ((uint)data[6] << 24) + ((uint)data[7] << 16) + ((uint)data[8] << 8) + data[9];
                    label_Hash.Text = hash_value.ToString();
                }

                label_Product.Text = pid.ToString();
                label_SigID.Text = sig_id.ToString();
                label_FirmwareVersion.Text = current_software_version.ToString();


                // Check Product ID
                if (pid != PID)
                {
                    AppendPermanentStatusMessage("Error: Product ID does not match\r");
                    return false;
                }


                // Only bootloader version 10 is handled; any other value stops before anything is
                // erased.
                if (current_software_version == 10)
                {
                    int retry_count;
                    bool erase_all;

                    retry_count = 3;
                    erase_all = true;
                    page = 0;


                    // retry_count is spent only by failed erase attempts: three null replies end
                    // the loop with retry_count at 0, which leads to the failure message below.
                    while (retry_count != 0)
                    {
                        Application.DoEvents();

                        if (erase_all == true)
                        {
                            //
                            // Write the erase all command
                            //
                            AppendTemporaryStatusMessage("Erase all pages \r");
                            // BootloaderEraseAll waits five seconds after a reply before it
                            // returns.
                            data = this.BootloaderEraseAll(address);
                            if (data == null)
                            {
                                retry_count--;
                                continue; // try again
                            }
                            else
                            {
                                erase_all = false;  // all pages erased
                            }

                            //
                            // Start at the first page
                            //
                            page = 0;

                        }

                        //
                        // Check if we up to the end of the file
                        //
                        page_addr = page * page_size;

                        // Example: with page_size 128 and a 450-character image, pages 0 to 2
                        // start at 0, 128 and 256 and send full pages, page 3 starts at 384 and
                        // sends the last 66 characters, and page 4 starts at 512 and ends the
                        // loop.
                        if (page_addr >= flash.Length)
                            break;

                        if (page_addr + page_size > flash.Length)
                            // just get the remaining bytes
                            data = flash.Substring(page_addr);
                        else
                            // Get one page of data
                            data = flash.Substring(page_addr, page_size);


                        if (data == null)
                            break;


                        //
                        // Write that page to flash
                        //

                        int j = 3;
                        // Each page gets up to three attempts; a null reply or a write-failed
                        // return code counts as a failure, and any other return code is accepted.
                        while (j != 0)
                        {
                            dev_ret = WriteFlash_2(page_addr, data, address);
                            if (dev_ret == null)
                                j--;
                            else if (dev_ret.ReturnCode == BaseProtocol.error_variable_write_failed)
                                j--;
                            else
                                break;
                        }

                        // After a successful erase, erase_all is false, so a page that used up all
                        // three attempts aborts the whole upgrade without leaving bootloader mode.
                        if (!erase_all)
                        {
                            if (j == 0)
                            {
                                AppendPermanentStatusMessage("Page " + page.ToString() + " - Failed\r");
                                return false;
                            }
                            else
                            {
                                AppendTemporaryStatusMessage("Page " + page.ToString() + " - Success\r");
                                page++;
                            }
                        }

                    }

                    if (retry_count == 0)
                    {
                        AppendPermanentStatusMessage("Upgrade procedure failed. Please try again");
                        return false;
                    }
                }
                else
                {
                    AppendPermanentStatusMessage("Unknown Bootloader Firmware Version");
                    return false;
                }

                AppendPermanentStatusMessage("Success: Firmware Updated\r");

                // Sent only after every page has been written; the failure paths return earlier
                // and leave the device in bootloader mode.
                ExitBootloaderMode(address);
                //
                // OK
                //
                return true;
            }
            catch (Exception ex)
            {
                // Exceptions from the file read, the device calls or the slicing all end here as a
                // false result.
                AppendPermanentStatusMessage("Upgrade procedure failed. Please try again " + ex.Message + " \r");
                return false;
            }
        }

        /// <summary>
        /// 
        /// Force the target into bootloader mode
        /// 
        /// </summary>
        /// <param name="address">Device address</param>
        public void EnterBootloaderMode(char address)
        {
            // Writes the fixed "DEAD" value through WriteVariable; button_Program_Click sends it
            // only after UnlockFactoryAccess succeeds.
            _common._monitor.WriteVariable("{}", null, "DEAD", address);
        }

        public void ExitBootloaderMode(char address)
        {
            // The reply is not checked, so ProgramFlash reports success whatever the outcome of
            // this frame.
            _common._monitor.SendReceiveFrame(address, (char)0, BaseProtocol.data_type_bootloader_end, "{X", null);
        }


        /// <summary>
        /// Read the bootloader information from the monitor
        /// </summary>
        /// <returns>The entire data string</returns>
        public string ReadBootloaderStartInfo(char address)
        {
            try
            {
                // The first two characters of the reply data are dropped, so callers index the
                // payload from 0. Any exception, including a missing reply, becomes null, which
                // callers treat as no bootloader answer.
                string data = _common._monitor.SendReceiveFrame(address, (char)0, BaseProtocol.data_type_bootloader_start, "{I", null).Data;
                return data.Substring(2);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Erase all pages of the target's flash
        /// </summary>
        /// <returns>Null - error, NonNull - device data</returns>
        public string BootloaderEraseAll(char address)
        {
            try
            {
                // Only NullReferenceException is caught here, so other exceptions from the link
                // reach the catch in ProgramFlash.
                Norsarix.DeviceAccess.ReturnType dev_ret = _common._monitor.SendReceiveFrame(address, (char)0, BaseProtocol.data_type_bootloader_erase, "{E", null);

                if (dev_ret != null)
                {
                    // Give the target time to finish erasing
                    Thread.Sleep(5000);    // pause for next erase
                    return dev_ret.Data;
                }

                return null;
            }
            catch (NullReferenceException)
            {
                return null;
            }
        }

        /// <summary>
        /// 
        /// Program one page of flash
        /// 
        /// </summary>
        /// <param name="page_addr">Start address of the page</param>
        /// <param name="page_data">Page contents</param>
        /// <param name="address">Device address</param>
        /// <returns>Device response, null if none was received</returns>
        public Norsarix.DeviceAccess.ReturnType WriteFlash_2(int page_addr, string page_data, char address)
        {
            string data = "";
            // Prefixes a 4-byte big-endian page address; page_addr 384 (0x180) gives the
            // characters 0x00, 0x00, 0x01, 0x80 before the page data.
            data += (char)((page_addr >> 24) & 0xff);
            data += (char)((page_addr >> 16) & 0xff);
            data += (char)((page_addr >> 8) & 0xff);
            data += (char)((page_addr >> 0) & 0xff);
            data += page_data;
            return _common._monitor.SendReceiveFrame(address, (char)0, BaseProtocol.data_type_bootloader_data, "{W", data);
        }

        // Clear the status messages on the panel
        private void ClearStatusMessages()
        {
            status_text = "";
            richTextBox1.Clear();
            // Update repaints at once, because the handlers run long on the UI thread and the box
            // may not otherwise redraw until they finish.
            richTextBox1.Update();
        }


        // Append messages that remain on the panel
        private void AppendPermanentStatusMessage(string msg)
        {
            status_text += msg;
            richTextBox1.Focus();
            // Rebuilds the box from the whole accumulated text, which also wipes any temporary
            // message shown after it.
            richTextBox1.Text = status_text;
            richTextBox1.Update();

        }

        // Append messages that are only temporary - be replaced once a new permanent message is added
        private void AppendTemporaryStatusMessage(string msg)
        {
            richTextBox1.Focus();
            // Shows msg after the permanent text without storing it, so the next temporary or
            // permanent message replaces it; the countdown relies on this to overwrite itself.
            richTextBox1.Text = status_text + msg;
            richTextBox1.Update();

        }
        #endregion

        #endregion
    }
}

/*
 * Copies the device's whole flash to a file and back, one 88-character frame at a time, over the
 * monitor connection held by _common. Read fills ReadData, which Save writes to a UTF-16 file.
 * Open loads such a file into WriteData, which the SET button sends back frame by frame. Buttons
 * are enabled so that Save only becomes available after a full read and SET only after a file
 * loads. Transfers run synchronously inside the click handlers, so progress is shown by forcing
 * the status box to repaint between frames.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using TortaRia;

#endregion

namespace Solar_Installer.CustomControls
{
    public class FlashReadWrite : UserControl
    {
        /// <summary>
        /// The two layouts give the same total: 2050 pages × 264 bytes = 541200, and 6150 frames ×
        /// 88 = 541200, so three frames fill one page.
        /// </summary>
        private const int PAGES_IN_FLASH = 2050;
        private const int BYTES_PER_FLASH_PAGE = 264;
        private const int FLASH_FRAME_SIZE = 88;
        private const int FRAMES_IN_FLASH = 6150;
        private const int FRAME_OFFSET = 0;
        private readonly ControlList _control;
        private readonly Common _common;
        /// <summary>
        /// Concatenated frames from the last fully successful read; it is replaced only when every
        /// frame was read.
        /// </summary>
        private string ReadData;
        /// <summary>
        /// Text loaded by ReadFlashFile; a write needs at least 6150 × 88 = 541200 characters of
        /// it, and anything beyond that is ignored.
        /// </summary>
        private string WriteData;
        /// <summary>
        /// Sum of the character codes of ReadData, recomputed after each successful read.
        /// </summary>
        private int ReadChecksum;
        private string FlashFileName;
        private IContainer components;

        private Button buttonRead;
        private Button buttonWrite;
        private RichTextBox richTextBox1;
        private Button buttonOpen;
        private Button buttonSave;
        private SaveFileDialog saveFileDialog1;
        private OpenFileDialog openFileDialog1;
        private RichTextBox richTextBox2;

        /// <summary>
        /// Permanent status text; temporary messages are shown after it but never stored in it.
        /// </summary>
        private string flash_text = "";

        #region Constructors

        public FlashReadWrite()
        {
            InitializeComponent();
        }


        /// <summary>
        /// InitializeComponent must run before SetUp, because SetUp touches the buttons it creates.
        /// The other placement constructors follow the same order and differ only in the parent the
        /// control is added to.
        /// </summary>
        public FlashReadWrite(Common common, GroupBox gb, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            gb.Controls.Add(this);
            _control.X = Left;
            _control.Y = Top;
        }

        public FlashReadWrite(Common common, TabPage tp, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            tp.Controls.Add(this);
            _control.X = Left;
            _control.Y = Top;
        }

        public FlashReadWrite(Common common, Form frm, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            frm.Controls.Add(this);
            _control.X = Left;
            _control.Y = Top;
        }

        public FlashReadWrite(Common common, Panel pnl, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            pnl.Controls.Add(this);
            _control.X = Left;
            _control.Y = Top;
        }

        /// <summary>
        /// The parameterless constructor leaves _common and _control null, so SetUp, SizeAndMove
        /// and the transfers depend on one of these constructors.
        /// </summary>
        public FlashReadWrite(Common common, ControlList cont)
        {
            _common = common;
            _control = cont;
            InitializeComponent();
            SetUp();
            _control.X = Left;
            _control.Y = Top;
        }

        #endregion

        /// <summary>
        /// With a width scale below 1, a control sitting at x ≥ 340 drops to the left edge at
        /// NextPosition, and one further left stays put. At a scale of 1 or more it returns to the
        /// position stored in _control.
        /// </summary>
        public void SizeAndMove(SizeF ScaleFactor, Size ParentSize, int NextPosition)
        {
            if (ScaleFactor.Width < 1.0)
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

        public void RefreshControl(string mode)
        {
        }

        /// <summary>
        /// Open and Read are available from the start, while Save and SET wait until there is data
        /// to save or write.
        /// </summary>
        public void SetUp()
        {
            Left = _control.X;
            Top = _control.Y;

            buttonOpen.Enabled = true;
            buttonRead.Enabled = true;
            buttonSave.Enabled = false;
            buttonWrite.Enabled = false;
        }

        //Properties 	

        public static int VerticalOffset => 268;

        #region Events

        private void buttonRead_Click(object sender, EventArgs e)
        {
            // Write is left untouched here, so a loaded file stays writable after a read, whether
            // or not the read succeeds.
            buttonOpen.Enabled = false;
            buttonRead.Enabled = false;
            buttonSave.Enabled = false;

            if (ReadFlashAll())
            {
                // Progress stops at 99% because the last frame, 6149, gives 6149 × 100 / 6150 =
                // 99, so completion is reported here.
                AppendPermanentFlashMessage("100% \nSuccesfully Finished");
                buttonSave.Enabled = true;
            }
            else
            {
                AppendPermanentFlashMessage("\n Failed to read");
            }

            buttonOpen.Enabled = true;
            buttonRead.Enabled = true;
        }

        /// <summary>
        /// Each frame gets up to three attempts. The first frame that fails all three ends the read
        /// and returns false, leaving ReadData and ReadChecksum as they were.
        /// </summary>
        private bool ReadFlashAll()
        {
            bool ret = false;
            int n = 0, l = 0;
            int lastPercentage = -1;
            // The initial capacity of 1048576 characters is larger than the 541200 a full read
            // produces.
            StringBuilder sb = new StringBuilder("", 2048 * 512);

            ClearFlashMessages();
            AppendPermanentFlashMessage("Reading flash: ");

            for (n = 0; n < FRAMES_IN_FLASH; n++)
            {
                string readFrameBuffer = "";
                ret = false;
                for (l = 0; l < 3; l++)
                {
                    if (ReadFlashFrame(ref readFrameBuffer, n))
                    {
                        ret = true;
                        break;
                    }
                }

                if (!ret)
                {
                    break;
                }

                sb.Append(readFrameBuffer);
                // Integer division makes the figure change only about once every 61 or 62 frames,
                // so the box is redrawn about 100 times rather than 6150.
                int percentage = (n * 100) / FRAMES_IN_FLASH;
                if (percentage != lastPercentage)
                {
                    AppendTemporaryFlashMessage(percentage + "%");
                    lastPercentage = percentage;
                }
            }

            if (ret)
            {
                ReadData = sb.ToString();

                ReadChecksum = 0;
                for (n = 0; n < ReadData.Length; n++)
                {
                    ReadChecksum += ReadData[n];
                }
            }

            return ret;
        }

        /// <summary>
        /// The frame index is sent as two characters, high byte first. For example, frame 300
        /// becomes (char)1 and (char)44, and the highest frame, 6149, becomes (char)24 and (char)5.
        /// </summary>
        private bool ReadFlashFrame(ref string frameData, int frameAddress)
        {
            string ReadFlashCommand = "";

            ReadFlashCommand += (char) ((frameAddress >> 8) & 0xFF);
            ReadFlashCommand += (char) ((frameAddress) & 0xFF);
            frameData = _common._monitor.ReadVariable_Raw("FR", ReadFlashCommand, '\x0c');

            // A reply of any length other than 88 counts as a failed attempt, and the caller
            // retries it.
            if (frameData == null || frameData.Length != FLASH_FRAME_SIZE)
            {
                return false;
            }

            return true;
        }


        private void buttonWrite_Click(object sender, EventArgs e)
        {
            buttonOpen.Enabled = false;
            buttonRead.Enabled = false;

            if (WriteFlashAll())
            {
                AppendPermanentFlashMessage("100% \nSuccesfully Finished");
            }
            else
            {
                AppendPermanentFlashMessage("\n Failed to write");
            }

            buttonOpen.Enabled = true;
            buttonRead.Enabled = true;
        }

        /// <summary>
        /// Frame n is taken from WriteData at offset n × 88 and retried up to three times. A failed
        /// frame, or data too short for the next frame, stops the loop with false, while frames
        /// already sent stay written.
        /// </summary>
        private bool WriteFlashAll()
        {
            bool ret = false;
            int frameNumber, writeCounter;
            int percentage = 0;
            int lastPercentage = -1;

            ClearFlashMessages();
            AppendPermanentFlashMessage("Writing to flash: ");
            for (frameNumber = 0; frameNumber < FRAMES_IN_FLASH; frameNumber++)
            {
                if (WriteData == null || (frameNumber + 1) * FLASH_FRAME_SIZE > WriteData.Length)
                {
                    ret = false;
                    break;
                }

                string singleFrameWrite = WriteData.Substring(frameNumber * FLASH_FRAME_SIZE, FLASH_FRAME_SIZE);
                ret = false;
                for (writeCounter = 0; writeCounter < 3; writeCounter++)
                {
                    if (WriteFlashFrame(singleFrameWrite, frameNumber))
                    {
                        ret = true;
                        break;
                    }
                }

                if (!ret)
                {
                    break;
                }

                percentage = (frameNumber * 100) / FRAMES_IN_FLASH;
                if (percentage != lastPercentage)
                {
                    AppendTemporaryFlashMessage(percentage + "%");
                    lastPercentage = percentage;
                }
            }

            return ret;
        }

        /// <summary>
        /// Uses the same two-character address as the read, followed by the 88 data characters.
        /// Success only means that a reply with data came back; the reply's contents are not
        /// compared.
        /// </summary>
        private bool WriteFlashFrame(string frameData, int frameAddress)
        {
            string WriteFlashCommand = "";

            WriteFlashCommand += (char) ((frameAddress >> 8) & 0xFF);
            WriteFlashCommand += (char) ((frameAddress) & 0xFF);
            WriteFlashCommand += frameData;

            Norsarix.DeviceAccess.ReturnType ret = _common._monitor.SendReceiveFrame('\x0c', '\x00', Norsarix.DeviceAccess.BaseProtocol.data_type_write_var,
                "FW", WriteFlashCommand);

            if (ret == null || ret.Data == null)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Any exception while opening or reading the file, or a file shorter than 100 characters,
        /// returns false without touching WriteData.
        /// </summary>
        private bool ReadFlashFile()
        {
            StreamReader sr;
            string flashText;

            try
            {
                using (sr = new StreamReader(FlashFileName, Encoding.Unicode, false))
                {
                    flashText = sr.ReadToEnd();
                }
            }
            catch
            {
                return false;
            }


            if (flashText.Length < 100)
            {
                return false;
            }

            WriteData = flashText;

            return true;
        }


        private void buttonOpen_Click(object sender, EventArgs e)
        {
            // SET is disabled before the dialog and re-enabled only when the chosen file loads, so
            // a cancel or a rejected file leaves it off.
            buttonWrite.Enabled = false;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                Application.DoEvents();
                FlashFileName = openFileDialog1.FileName;
                AppendPermanentFlashMessage(FlashFileName + " opened\n");
                if (ReadFlashFile())
                {
                    buttonWrite.Enabled = true;
                }
                else
                {
                    AppendPermanentFlashMessage("Failed to proccess " + FlashFileName + "\n");
                }
            }
            else
            {
                // Being temporary, this text disappears at the next message.
                AppendTemporaryFlashMessage("File can not be opened\n");
            }
        }


        private void buttonSave_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                Application.DoEvents();
                // This local shadows the field, so saving does not change which file Open last
                // loaded.
                string FlashFileName = saveFileDialog1.FileName;
                // Saving uses UTF-16 so that every character code in the frame data is written
                // out. ReadFlashFile reads it back as UTF-16 rather than guessing from the byte-order
                // mark, which data starting with a NUL would make look like UTF-32.
                File.WriteAllText(FlashFileName, ReadData, Encoding.Unicode);
                AppendPermanentFlashMessage(FlashFileName + " saved\r");
            }
            else
            {
                AppendTemporaryFlashMessage("File can not be saved\r");
            }
        }

        #endregion

        private void ClearFlashMessages()
        {
            flash_text = "";
            richTextBox1.Clear();
            richTextBox1.Update();
        }

        /// <summary>
        /// Update forces a repaint right away, because the transfer loops do not return to the
        /// message loop until they finish.
        /// </summary>
        private void AppendPermanentFlashMessage(string msg)
        {
            flash_text += msg;
            richTextBox1.Focus();
            richTextBox1.Text = flash_text;
            richTextBox1.Update();
        }

        private void AppendTemporaryFlashMessage(string msg)
        {
            richTextBox1.Focus();
            // Shows msg after the permanent text without keeping it, so each progress figure
            // replaces the previous one.
            richTextBox1.Text = flash_text + msg;
            richTextBox1.Update();
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }


        /// <summary>
        /// Builds the buttons, the read-only progress box (richTextBox1) and the fixed description
        /// box (richTextBox2), and wires each button's Click event to its handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonRead = new System.Windows.Forms.Button();
            this.buttonWrite = new System.Windows.Forms.Button();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.buttonOpen = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.richTextBox2 = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // buttonRead
            // 
            this.buttonRead.BackColor = System.Drawing.SystemColors.Control;
            this.buttonRead.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonRead.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonRead.ForeColor = System.Drawing.SystemColors.WindowText;
            this.buttonRead.Location = new System.Drawing.Point(12, 85);
            this.buttonRead.Name = "buttonRead";
            this.buttonRead.Size = new System.Drawing.Size(75, 23);
            this.buttonRead.TabIndex = 0;
            this.buttonRead.Text = "Read";
            this.buttonRead.UseVisualStyleBackColor = false;
            this.buttonRead.Click += new System.EventHandler(this.buttonRead_Click);
            // 
            // buttonWrite
            // 
            this.buttonWrite.BackColor = System.Drawing.SystemColors.Control;
            this.buttonWrite.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonWrite.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonWrite.ForeColor = System.Drawing.SystemColors.WindowText;
            this.buttonWrite.Location = new System.Drawing.Point(136, 114);
            this.buttonWrite.Name = "buttonWrite";
            this.buttonWrite.Size = new System.Drawing.Size(75, 23);
            this.buttonWrite.TabIndex = 1;
            this.buttonWrite.Text = "SET";
            this.buttonWrite.UseVisualStyleBackColor = false;
            this.buttonWrite.Click += new System.EventHandler(this.buttonWrite_Click);
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new System.Drawing.Point(27, 153);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(184, 96);
            this.richTextBox1.TabIndex = 2;
            this.richTextBox1.Text = "";
            // 
            // buttonOpen
            // 
            this.buttonOpen.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOpen.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOpen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOpen.ForeColor = System.Drawing.SystemColors.WindowText;
            this.buttonOpen.Location = new System.Drawing.Point(136, 85);
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Size = new System.Drawing.Size(75, 23);
            this.buttonOpen.TabIndex = 3;
            this.buttonOpen.Text = "Open";
            this.buttonOpen.UseVisualStyleBackColor = false;
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.BackColor = System.Drawing.SystemColors.Control;
            this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSave.ForeColor = System.Drawing.SystemColors.WindowText;
            this.buttonSave.Location = new System.Drawing.Point(12, 114);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.TabIndex = 4;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = false;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // richTextBox2
            // 
            this.richTextBox2.BackColor = System.Drawing.SystemColors.Control;
            this.richTextBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox2.Location = new System.Drawing.Point(27, 3);
            this.richTextBox2.Name = "richTextBox2";
            this.richTextBox2.ReadOnly = true;
            this.richTextBox2.Size = new System.Drawing.Size(184, 66);
            this.richTextBox2.TabIndex = 5;
            this.richTextBox2.Text = "This control reads and writes the daily log to and from flash.\nNOTE: This can tak" +
    "e 15 minutes to do one read or write.";
            // 
            // FlashReadWrite
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.richTextBox2);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonOpen);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.buttonWrite);
            this.Controls.Add(this.buttonRead);
            this.Name = "FlashReadWrite";
            this.Size = new System.Drawing.Size(236, 268);
            this.ResumeLayout(false);

        }
    }
}

/*
 * Exchanges request and reply frames with devices over a serial port and turns their hex-text
 * payloads into numbers and back. A request is built by EncodeMessage, which uses AppendToFrame
 * and OnesComplementAdd, and is written by SendFrame. The reply is read by ReceiveFrame and
 * checked by DecodeMessage. SendReceiveFrame runs this whole exchange while holding a lock on the
 * port, and the Read/Write methods layer hex-string conversion over it. Results are also left in
 * the public fields lastRead, LastErrorCode and FrontPanelFound. The static helpers convert
 * between device hex strings and signed, unsigned, scaled, float and BCD values.
 */
using System;
using System.IO.Ports;
using System.Globalization;
using System.Threading;

namespace Norsarix.DeviceAccess
{
    public class BaseProtocol
    {
        #region constants

        #region frame delimeters
        /// <summary>
        /// Marks the start of a frame; ReceiveFrame restarts its buffer whenever this char arrives,
        /// even mid-frame.
        /// </summary>
        public const char _frameStartChar = (char)127;	//Mode 5 [0111 111]
        /// <summary>
        /// Marks the end of a frame; ReceiveFrame returns as soon as it reads this char unescaped.
        /// </summary>
        public const char _frameEndChar = '~';			//Mode 6, Char 30 [111 1110]
        /// <summary>
        /// Any start, end or escape char inside a frame is sent as this char followed by the
        /// original char plus _frameEscapeCharOffset.
        /// </summary>
        public const char _frameEscapeChar = '}';		//Mode 5, Char 29
        /// <summary>
        /// Added on send and subtracted on receive, so an escaped '~' travels as '}' followed by
        /// '~' + 0x20.
        /// </summary>
        public const char _frameEscapeCharOffset = ' ';
        #endregion

        #region frame control settings
        /// <summary>
        /// Flag bit set in a reply whose data continues in a second frame; SendReceiveFrame then
        /// reads and appends that frame.
        /// </summary>
        private const char frame_flags_incomplete_pkt = '@';
        private const char frame_flags_response = ' ';
        /// <summary>
        /// Flag bit set in a reply that reports a device error; the first data char then holds the
        /// error code.
        /// </summary>
        private const char frame_flags_error = (char)0x10;
        private const char frame_flags = (char)0x0;
        #endregion

        #region addresses recognised
        /// <summary>
        /// Addresses are packed as dest in the high nibble and source in the low nibble of one
        /// char, so each must fit in 4 bits (0 to 0x0F).
        /// </summary>
        public const char addr_broadcast = (char)0;
        public const char addr_main_micro = (char)0x0d;
        public const char addr_inverter_micro = (char)0x01;
        public const char addr_usb_micro = (char)13;
        public const char addr_network_micro = (char)12;
        public const char addr_su = (char)0x0F;
        #endregion

        #region factory password
        public const string factoryPasswordParameter = "PF";
        public const string factory_password1 = "XXXX";
        public const string factory_password2 = "YYYY";
        public const string factory_password = "XXXXYYYY";
        #endregion

        #region possible data frame commands
        //Read Variable from FP Micro
        public const char data_type_read_var = (char)0x01;
        //Write Variable to FP Micro
        public const char data_type_write_var = (char)0x03;
        //Bootloader data
        public const char data_type_bootloader_data = (char)0xE0;
        //Bootloader frame(Write Start Address)
        public const char data_type_bootloader_start = (char)0xE1;
        //Bootloader frame(Write End)
        public const char data_type_bootloader_end = (char)0xE2;
        //Bootloader frame(Erase targetted sectors)
        public const char data_type_bootloader_erase = (char)0xE3;
        #endregion

        #region possible error codes (returned by device)
        /// <summary>
        /// Error codes arrive as the first data char of a reply that has the error flag set, and
        /// end up in ReturnType.ReturnCode.
        /// </summary>
        public const char error_variable_not_present = (char)0x00;
        public const char error_variable_not_enabled = (char)0x01;
        public const char error_operation_not_supported = (char)0x02;
        public const char error_variable_read_failed = (char)0x03;
        public const char error_variable_write_failed = (char)0x04;
        public const char error_variable_access_denied = (char)0x05;
        public const char error_variable_end_of_log = (char)0x07;
        public const char error_variable_su_access_denied = (char)0x08;
        #endregion

        //last Data is returned with these 
        public const char data_type_write_failed = (char)0x4;
        public const char data_type_read_failed = (char)0x03;
        #endregion

        CommPort _port;
        Solar_Installer.MainApp _mainapp;

        /// <summary>
        /// Setting null is ignored, so the current port stays in use.
        /// </summary>
        public CommPort port
        {
            get { return _port; }
            set { if (value != null) { _port = value; } }
        }       

        public bool FrontPanelFound = false;
        /// <summary>
        /// Counts 10 ms polls in ReceiveFrame, so 200 waits about 2 seconds for the port's
        /// data-received flag before reading starts.
        /// </summary>
        public int SerialReadTimeOut = 200;
        public int LASTREADSUCCESS = 1;
        public int LASTREADFAIL = 0;
        public int LASTREADNEW = 255;
        /// <summary>
        /// Starts as LASTREADNEW; SendReceiveFrame sets it to LASTREADFAIL before each exchange and
        /// to LASTREADSUCCESS only after a decoded reply with neither the error nor the
        /// incomplete-packet failure path taken.
        /// </summary>
        public int lastRead = 255;
        /// <summary>
        /// Holds the ReturnCode of the last ReadVariable reply: 255 on success, otherwise the
        /// device error code.
        /// </summary>
        public int LastErrorCode = 0;

        public BaseProtocol(CommPort port, Solar_Installer.MainApp Parent)
        {
            _port = port;
            _mainapp = Parent;
            // This 100 ms read timeout ends ReceiveFrame with null if a byte does not arrive in
            // time, including partway through a frame.
            _port.ReadTimeout = 100;
            _port.WriteTimeout = 200;
            _port.ReadBufferSize = 64;
            _port.WriteBufferSize = 64;
            _port.BaudRate = 153600;
            _port.Handshake = System.IO.Ports.Handshake.None;
            _port.Parity = System.IO.Ports.Parity.None;
        }

        //Brakes the logical link into frame of max 8 bytes and sends to serial port
        private void SendFrame(string frame)
        {
            byte[] send_buf = new byte[8];

            // Clears the data-received flag before writing, so ReceiveFrame waits for data that
            // arrives after this request rather than reacting to an earlier flag.
            _port.boolSerialDataReceived = false;

            try
            {
                while (frame.Length > 0)
                {
                    int bufIndex;
                    // Writes at most 8 bytes at a time; a 19-char frame goes out as 8, 8 and then
                    // 3 bytes.
                    if (frame.Length > 8)
                    {
                        bufIndex = 8;
                    }
                    else
                    {
                        bufIndex = frame.Length;
                    }
                    for (int ctr = 0; ctr < bufIndex; ctr++)
                    {
                        // The byte cast keeps only the low 8 bits of each char, which is why frame
                        // chars are kept within 0 to 255.
                        send_buf[ctr] = (byte)frame[ctr];
                    }
                    _port.Write(send_buf, 0, bufIndex);

                    frame = frame.Substring(bufIndex);
                }
            }
            catch (TimeoutException)
            {
                // On a write timeout the port is closed and the rest of the frame is dropped
                // without an exception; the caller finds out when no valid reply is read.
                _port.Close();
            }
        }

        private string ReceiveFrame()
        {
            int MAXFRAMELENGTH = 256;
            char[] frame = new char[MAXFRAMELENGTH];

            char c;

            int state = 0;
            int bufIndex = 0;
            int i;
            // Polls until the data-received flag turns true or the count runs out, pumping window
            // messages so the UI stays responsive while waiting.
            for (i = SerialReadTimeOut; i != 0; i--)
            {
                System.Windows.Forms.Application.DoEvents();
                if (_port.boolSerialDataReceived == true)
                    break;
                Thread.Sleep(10);
            }

            try
            {
                while (true)
                {
                    unchecked
                    {
                        c = (char)_port.ReadByte();
                    }

                    System.Windows.Forms.Application.DoEvents();

                    // A start char always resets the state machine, so a partial frame followed by
                    // a new start char is discarded.
                    if (c == _frameStartChar)
                    {
                        state = 0;
                        bufIndex = 0;
                    }

                    // State 0 stores the start char, state 1 copies plain chars, and state 2
                    // un-escapes the char after an escape char. An escaped end char is therefore
                    // stored as data and does not end the frame.
                    switch (state)
                    {
                        case 0:
                            // Frame start
                            frame[bufIndex++] = _frameStartChar;
                            state = 1;
                            break;
                        case 1:
                            if (c == _frameEscapeChar)
                            {
                                state = 2;
                            }
                            else
                            {
                                // Normal character
                                frame[bufIndex++] = c;
                                if (c == _frameEndChar)
                                {
                                    // The returned string is the whole 256-char buffer with zero
                                    // chars after the end char; DecodeMessage reads by position
                                    // and ignores them.
                                    return (new string(frame));
                                }
                            }
                            break;
                        case 2:
                            // Escape
                            unchecked
                            {
                                frame[bufIndex++] = (char)(c - _frameEscapeCharOffset);
                            }
                            state = 1;
                            break;
                    }
                }
            }
            catch (TimeoutException)
            {
                // A read timeout before an end char yields null, which DecodeMessage rejects.
                return null;
            }
        }

        //Encodes communications message in the required format.
        private string EncodeMessage(char dest_addr,
                                        char source_addr,
                                        char frame_flags,
                                        char data_type,
                                        string parameterName,
                                        string parameterValue)
        {
            #region  local variables

            int checksum;
            char addr;
            char length;
            string data;
            // Create a string for the message, and initialise it with the start char.

            string message = new string(_frameStartChar, 1);

            #endregion		
 
            // ADDRESS FIELD calculation
            addr = (char)((dest_addr << 4) | source_addr);
            message           = AppendToFrame(message, addr);
            // The checksum covers the unescaped values of address, flags, length, type and data;
            // escaping only changes how they travel.
            checksum          = OnesComplementAdd(0, addr);

            // FRAME FLAGS FIELD calculation
            message        = AppendToFrame(message, frame_flags);
            checksum       = OnesComplementAdd(checksum, frame_flags);

            // DATA FIELD
            data      = parameterName;
            data      += parameterValue;
  
            // LENGTH FIELD calculation
            length   = (char)data.Length;
            if (data.Length > 255)
                return null;

            message        = AppendToFrame(message, length);
            checksum       = OnesComplementAdd(checksum, length);

            // DATA TYPE calculation
            message       = AppendToFrame(message, data_type);
            checksum      = OnesComplementAdd(checksum, data_type);

            //DATA calculation
            for (int i = 0; i<length; i++)
            {
                message    = AppendToFrame(message, data[i]);
                checksum   = OnesComplementAdd(checksum, data[i]);
            }

            // CHECKSUM field, one's complement
            checksum  = ~checksum & 0xFF;
            message   = AppendToFrame(message, (char)checksum);

            message        = message + _frameEndChar;

            return message;			
		}
		
        #region message decoder procedure
        //decodes message received from device.
        private bool DecodeMessage(string frame,
                            ref char dest_addr,
                            ref char source_addr,
                            ref char frame_flags,
                            ref char data_type,
                            ref string data)
        {

            try
            {
                if (frame == null) return false;
                if (frame[0] != _frameStartChar) return false;
                // Rebuilds the sender's checksum from the same fields in the same order, so for a
                // valid frame the complemented result equals the checksum char.
                int checksum = (OnesComplementAdd(0, frame[1]));
                dest_addr = (char)(frame[1] >> 4);
                source_addr = (char)((frame[1]) & 0x0F);
                checksum = (OnesComplementAdd(checksum, frame[2]));
                frame_flags = frame[2];
                checksum = (OnesComplementAdd(checksum, frame[3]));
                checksum = (OnesComplementAdd(checksum, frame[4]));
                data_type = frame[4];
                data = "";
                int i;
                // Frame positions are fixed after un-escaping: 1 address, 2 flags, 3 length, 4
                // type, then length data chars, then the checksum at 5+length and the end char at
                // 6+length.
                for (i = 0; i < frame[3] ; i++)
                {
                    checksum = (OnesComplementAdd(checksum, frame[i + 5]));
                    data = data + frame[i + 5];
                }
                checksum = ~checksum & 0xFF;
                // A frame with a bad checksum or a missing end char is reported as false, and the
                // caller treats it as no reply.
                if (checksum != frame[i + 5]) return false;
                if (frame[i + 6] != _frameEndChar) return false;

                return true;
            }
            catch (ArgumentOutOfRangeException)
            {
                return false;
            }
        }
        #endregion

        //Adds escape character on-fly
        private string AppendToFrame(string frame,
                                        char appendThisChar)
        {
            // Check for special characters
            if ((appendThisChar == _frameStartChar) ||
                (appendThisChar == _frameEscapeChar) ||
                (appendThisChar == _frameEndChar))
            {
                frame += _frameEscapeChar;
                appendThisChar += _frameEscapeCharOffset;
                frame += appendThisChar;
            }
            else
            {
                // Not a special character - append normally.
                frame += appendThisChar;
            }
            return frame;
        }

        private static int OnesComplementAdd(int checksum, char c)
        {
            // Adds the low byte of c with an end-around carry: 250 plus 10 gives 260, which is 256
            // or more, so 260 - 255 = 5 is returned. The result stays below 256.
            if ((checksum += (byte)c) < 256)
                return checksum;
            else
                return checksum -= 0xFF;
        }

        /// <summary>
        /// Returns null when no valid reply arrives or an exception occurs. On a device error it
        /// returns null Data with the error byte as ReturnCode, and on success the reply data with
        /// ReturnCode 255. The outgoing source address is always addr_main_micro.
        /// </summary>
        public ReturnType SendReceiveFrame(
            char dest_addr,
            char frame_flags,
            char data_type,
            string parameterName,
            string parameterValue)
        {
            #region local variables

            string msg = EncodeMessage(dest_addr, addr_main_micro, frame_flags, data_type, parameterName, parameterValue);

            string recv_data = "";
            string data = "";
            string dataSeg = "";
            char recv_dest_addr = (char)0x00;
            char recv_source_addr = (char)0x00;
            char recv_frame_flags = (char)0x00;
            char recv_data_type = (char)0x00;
            char recv_dataSeg_dest = (char)0x00;
            char recv_dataSeg_source = (char)0x00;
            char recv_dataSeg_frame_flags = (char)0x00;
            char recv_dataSeg_data_type = (char)0x00;

            #endregion

            lastRead = LASTREADFAIL;

            // Locks on the port object so that only one request and its reply use the port at a
            // time; the finally block releases the lock on every return path.
            Monitor.Enter(_port);
            try
            {
                if (_port.IsOpen == false)
                    _port.Open();
                // Drops stale input so that ReceiveFrame starts with this request's reply.
                _port.DiscardInBuffer();
                SendFrame(msg);
                System.Windows.Forms.Application.DoEvents();
                recv_data = ReceiveFrame();
                System.Windows.Forms.Application.DoEvents();                    
                if (!DecodeMessage(recv_data, ref recv_dest_addr, ref recv_source_addr,
                                    ref recv_frame_flags, ref recv_data_type, ref data))
                {
                    return null;
                }
                if ((recv_frame_flags & frame_flags_error) != 0)
                {
                    return new ReturnType(null, data[0]);
                }
                // The continuation frame must come from the addressed device. Its first two data
                // chars are dropped before its data is appended to the first frame's data.
                if ((recv_frame_flags & frame_flags_incomplete_pkt) != 0)
                {
                    recv_data = ReceiveFrame();
                    if(!DecodeMessage(recv_data, ref recv_dataSeg_dest, ref recv_dataSeg_source,
                                    ref recv_dataSeg_frame_flags, ref recv_dataSeg_data_type, ref dataSeg))
                    {
                        return null;
                    }
                    if (recv_dataSeg_source != dest_addr)
                        return null;
                    if ((recv_dataSeg_frame_flags & frame_flags_error) != 0)
                    {
                        return new ReturnType(null, dataSeg[0]);
                    }
                    data += dataSeg.Substring(2);
                }
            }
            catch (Exception)
            {
                // Any failure closes the port, so the next call reopens it before sending.
                try { _port.Close(); }
                catch (System.IO.IOException) { }
                return null;
            }
            finally
            {
                Monitor.Exit(_port);
            }
            // Only reached when the reply decoded and no error was flagged.
            FrontPanelFound = true;       //this chip appears to be present
            lastRead = LASTREADSUCCESS;
            return new ReturnType(data,255);        //all seems O.K. so return the data in string format
        }

        //sends raw data length can be greater than 9 bytes. Also escape characters included in the data are also handled.
        public virtual string ReadVariable_Raw(string parameterName, string parameterNameExtension, char dest_addr)
        {
            ReturnType retValue = SendReceiveFrame(dest_addr, '\0', data_type_read_var, parameterName, parameterNameExtension);
            if (retValue == null || retValue.Data == null || retValue.Data.Length < 2)
                return null;
            // Removes the first two chars of the reply data; returns null if the reply is missing,
            // is an error, or has fewer than two chars.
            return retValue.Data.Substring(2);
        }

        //sends raw data length can be greater than 9 bytes. Also escape characters included in the data are also handled.
        public virtual bool WriteVariable_Raw(string parameterName, string parameterNameExtension, string parameterValue, char dest_addr)
        {
            // The extension and value are sent as they are, with no hex conversion; the write
            // counts as done when any non-error reply decodes.
            ReturnType retValue = SendReceiveFrame(dest_addr, '\0', data_type_write_var, parameterName, parameterNameExtension + parameterValue);
            if (retValue == null || retValue.Data == null)
                return false;
            return true;
        }

        //same as read variable in case of fiji.
        public virtual string ReadVariable(string parameterName, string parameterNameExtension, char dest_addr)
        {
            string localdata;
            string data = "";
            localdata = "";
            int _x;
            if (parameterNameExtension != null)
            {
                // Expects an even count of hex digits, and each pair becomes one char: "0A1F" is
                // sent as chars 0x0A and 0x1F.
                for (int i = 0; i < parameterNameExtension.Length; i += 2)
                {
                    localdata = localdata + (char)(int.Parse(parameterNameExtension.Substring(i, 2), NumberStyles.HexNumber));
                }
            }

            ReturnType retValue = SendReceiveFrame(dest_addr, '\0', data_type_read_var, parameterName, localdata);

            if (retValue == null)
            {
                return null;
            }

            LastErrorCode = retValue.ReturnCode;

            if (retValue.Data == null)
            {
                return null;
            }


            // The reply must start with the requested parameter name, which is then stripped
            // before the rest is formatted.
            if (retValue.Data.Length < 2 || parameterName != retValue.Data.Substring(0, 2))
            {
                return null;
            }

            retValue.Data = retValue.Data.Substring(2);
            // Each reply char becomes two hex digits, so chars 0x01 and 0x3C give "013C".
            for (int i = 0; i < retValue.Data.Length; i++)
            {
                _x = retValue.Data[i];
                data += string.Format("{0:X2}", (short)_x);
            }

            return data;
        }

        //same as write variable in case of fiji.
        public virtual bool WriteVariable(string parameterName, string parameterNameExtension, string parameterValue, char dest_addr)
        {
            // Succeeds only when a reply with data came back, so device errors and timeouts both
            // give false.
            ReturnType ret = WriteVariableSpecial(parameterName, parameterNameExtension, parameterValue, dest_addr);
            
            if (ret == null || ret.Data == null)
                return false;
            return true;
        }

        /// <summary>
        /// The extension and the value are each converted from hex pairs and sent together after
        /// the parameter name. A null value returns null without sending anything, and the
        /// ReturnType lets the caller see the device error code.
        /// </summary>
        public virtual ReturnType WriteVariableSpecial(string parameterName, string parameterNameExtension, string parameterValue, char dest_addr)
        {
            string localdata = "";
            if (parameterNameExtension != null)
            {
                for (int i = 0; i < parameterNameExtension.Length; i += 2)
                {
                    localdata = localdata + (char)(int.Parse(parameterNameExtension.Substring(i, 2), NumberStyles.HexNumber));
                }
            }
            if (parameterValue == null) return null;
            for (int i = 0; i < parameterValue.Length; i += 2)
            {
                localdata = localdata + (char)(int.Parse(parameterValue.Substring(i, 2), NumberStyles.HexNumber));
            }
            return SendReceiveFrame(dest_addr, '\0', data_type_write_var, parameterName, localdata);
        }

        /// <summary>
        /// Reads hex as a 16-bit signed value: "FFFE" is 65534, which is at least 0x8000, so it
        /// returns -2. Null or "----" gives -1, and text that is not hex gives 0.
        /// </summary>
        public static int ToInteger(string value)
        {
            if (value == null || value == "----")
            {
                return -1;
            }
            try
            {
                int ivalue = Int32.Parse(value, NumberStyles.HexNumber);

                if (ivalue >= 0x8000)
                {
                    ivalue -= 0x10000;
                }

                return (ivalue);
            }
            catch (FormatException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Reads hex as unsigned with no sign adjustment; null, "----" or any parse failure gives
        /// 0.
        /// </summary>
        public static uint ToUint(string value)
        {
            
            if (value == null || value == "----")
            {
                return 0;
            }
            
            try
            {
                return uint.Parse(value, NumberStyles.HexNumber);
            }
            catch (Exception)
            {
                return (0);
            }
        }

        /// <summary>
        /// Reinterprets the hex bits as an IEEE single, so "3F800000" gives 1.0. This is the
        /// reverse of ft8h, since both use the same byte order.
        /// </summary>
        public static float ToFloat(string value)
        {
            if (value == null || value == "----")
            {
                return 0;
            }
            try
            {
                uint value1 = uint.Parse(value, NumberStyles.HexNumber);
                byte[] bytes = BitConverter.GetBytes(value1);
                return BitConverter.ToSingle(bytes, 0);
            }
            catch (Exception)
            {
                return (0);
            }
        }

        /// <summary>
        /// Formats in engineering style with the exponent a multiple of 3: 12345 first gives
        /// exponent 4, and 4 % 3 = 1 selects two integer digits, giving "12.35E+3". For 0.05 the
        /// exponent is -2, which gives "50.00E-3".
        /// </summary>
        public static string ToFloat(float f)
        {
            string value;          
            value = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.000E+0}", f);
            int val = int.Parse(value.Split('E')[1]);
            int r = val % 3;

            string frmt="";
            switch(r)
            {
                case 1:
                    frmt = "{0:00.00E+0}";
                    break;
                case 2:
                    frmt = "{0:000.0E+0}";
                    break;
                case -1:
                    frmt = "{0:000.0E+0}";
                    break;
                case -2:
                    frmt = "{0:00.00E+0}";
                    break;
                default :
                    frmt="{0:0.000E+0}";
                    break;
            }

            return (string.Format(System.Globalization.CultureInfo.InvariantCulture,frmt, f));
        }

        /// <summary>
        /// Parses hex with no sign adjustment and lets parse errors propagate, unlike ToInteger.
        /// </summary>
        public static int ToIntegerU(string value)
        {
            if (value == null )
            {
                return -1;
            }
            return Int32.Parse(value, NumberStyles.HexNumber);
        }

        public static double Divide1(string value)
        {
            if (value == null )
            {
                return -1;
            }
            return (ToInteger(value));
        }

        /// <summary>
        /// Scales the signed value from ToInteger: "0064" is 100, giving 10.0. Because null returns
        /// -1, it cannot be told apart from a real -1.
        /// </summary>
        public static double Divide10(string value)
        {
            if (value == null )
            {
                return -1;
            }
            return (ToInteger(value) / 10.0);
        }

        public static double Divide100(string value)
        {
            if (value == null )
            {
                return -1;
            }
            return ((ToInteger(value) / 100.0));
        }

        public static string Divide1_s(string value)
        {
            if (value == null)
                return null;
            // Applies the 16-bit sign adjustment to what ToInteger returns and formats with the
            // current culture: "FF9C" gives -100, so Divide100_s returns "-1.00".
            int x = ToInteger(value);
            if (x >= 32768)
                x -= 65536;
            return (string.Format("{0:F0}", x));
        }
        public static string Divide10_s(string value)
        {
            if (value == null)
                return null;
            int x = ToInteger(value);
            if (x >= 32768)
                x -= 65536;
            return (string.Format("{0:F1}", x / 10.0));
        }
        public static string Divide100_s(string value)
        {
            if (value == null)
                return null;
            int x = ToInteger(value);
            if (x >= 32768)
                x -= 65536;
            return (string.Format("{0:F2}", x / 100.0));
        }
        public static string Divide1000_s(string value)
        {
            if (value == null)
                return null;
            int x = ToInteger(value);
            if (x >= 32768)
                x -= 65536;
            return (string.Format("{0:F3}", x / 1000.0));
        }

        /// <summary>
        /// Scales by 100, truncates toward zero to a 16-bit value and prints four hex digits: 12.34
        /// gives "04D2", and -1.5 gives -150, printed as "FF6A".
        /// </summary>
        public static string dtfp100(double d)
        {
            d *= 100.0;
            return (string.Format("{0:X4}", (short)d));
        }

        /// <summary>
        /// Packs one char, or two chars as high and low byte, into an int: "AB" gives 0x4142. Any
        /// other length gives 0.
        /// </summary>
        public static int stoi(string s)
        {
            if (s.Length == 1)
            {
                return (char.Parse(s));
            }
            else if (s.Length == 2)
            {
                return ((char.Parse(s.Substring(0, 1)) << 8) | char.Parse(s.Substring(1, 1)));
            }
            return (0);
        }

        public static string ulit2h(byte i)
        {
            return (string.Format("{0:X2}", i));
        }

        /// <summary>
        /// Truncates to 16 bits before formatting, so -1 gives "FFFF".
        /// </summary>
        public static string it4h(int i)
        {
            return (string.Format("{0:X4}", (short)i));
        }

        public static string ulit8h(uint i)
        {
            return (string.Format("{0:X8}", i));
        }

        /// <summary>
        /// Writes the float's IEEE bit pattern as eight hex digits, so 1.0f gives "3F800000".
        /// </summary>
        public static string ft8h(float f)
        {
            byte[] bytes = BitConverter.GetBytes(f);
            uint i = BitConverter.ToUInt32(bytes, 0);
            return (string.Format("{0:X8}", i));
        }

        /// <summary>
        /// Writes the four lowest decimal digits as hex digits for BCD: 1234 gives "1234", 42 gives
        /// "0042" and 12345 gives "2345".
        /// </summary>
        public static string it4hBCD(int value)
        {
            string retValue = string.Empty;
            for (int i = 0; i < 4; i++)
            {
                retValue = string.Format("{0:X}", (value % 10)) + retValue;
                value = value / 10;
            }
            return retValue;
        }
    }
}

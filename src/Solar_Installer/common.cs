/*
 * Connects the installer's forms to an inverter over a serial link, and holds the shared state
 * they use: the Tester3x link, the ConfigReader with translations, status texts and grid limits,
 * and the parent MainApp. Device values are named by two-character variable codes and sent to a
 * one-character device address. ReadVariable and WriteVariable convert between the device's hex
 * text and display strings, using a type code such as "div10", "IP" or "S". Serial numbers,
 * installer IDs and the country code are written only between UnlockFactoryAccessRect and
 * LockFactoryAccess. Each operation reports progress by looking up a status key in the config and
 * passing the text to MainApp.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using Norsarix.DeviceAccess;
using TortaRia;
using Solar_Installer.Properties;

namespace Solar_Installer
{
    public class Common
    {
        /// <summary>
        /// Product ID values compared against by has2MPP; ReadProductID returns values of the same
        /// kind.
        /// </summary>
        public const int INVERTER_2KW = 1;
        public const int INVERTER_1K5W = 2;
        public const int INVERTER_3KW = 3;
        public const int INVERTER_4KW = 4;
        public const int INVERTER_5KW = 5;
        public const int INVERTER_3K8W = 6;

        /// <summary>
        /// Serial protocol link created in the constructor; every device read and write in this
        /// class goes through it.
        /// </summary>
        public Tester3x _monitor;
        /// <summary>
        /// Holds the loaded translation table, status message texts and grid min/max limits;
        /// TranslateComponents, the status methods and WriteGridSettings all read from it.
        /// </summary>
        public ConfigReader _config;
        public MainApp _mainapp;

        public string MonitorType = "Installer";
        public string MonitorDescription = "Solar Installer";
        public string CurrentLanguage = "EN";

        /// <summary>
        /// Defaults to 0x01, the same address that the serial, country code and installer ID
        /// methods pass as a literal.
        /// </summary>
        public int RectifierAddress = 0x01;

        public bool RefreshPagesOnChange = true;
        public string LoginMode = "N";

        public bool mAutoScan;

        /// <summary>
        /// The serial link is built at 19200 baud, no parity, 8 data bits and one stop bit, on the
        /// port named in Settings. If either config file fails to load, the constructor does not
        /// throw; it sets the parent form's DialogResult to Cancel, and the caller must check that.
        /// </summary>
        public Common(MainApp Parent, bool MD5Check)
        {
            _mainapp = Parent;
            _config = new ConfigReader(MD5Check);

            MonitorType = Settings.Default.MonitorType;
            MonitorDescription = Settings.Default.MonitorDescription;
            CurrentLanguage = Settings.Default.CurrentLanguage;

            _monitor = new Tester3x(new CommPort(Settings.Default.MonitorPort, Baud.B19200, System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One), _mainapp);

            // The config path joins language and monitor type, e.g. language "EN" and type
            // "Installer" give "EN\Installer_Config".
            if (!_config.Load(CurrentLanguage + "\\" + MonitorType + "_Config"))
            {
                _mainapp.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }

            if (!_config.LoadGridDefaults(Application.StartupPath + "\\grid_settings.txt"))
            {
                _mainapp.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Closes the serial port and then raises the static USBDeviceChangeEvent, if anything has
        /// subscribed. Any exception from closing or from a handler is swallowed, so callers get no
        /// signal of failure.
        /// </summary>
        public void ClosePort()
        {
            try
            {
                _monitor.port.Close();
                if (USBDeviceChangeEvent!= null)
                {
                    USBDeviceChangeEvent();
                }
            }
            catch (Exception)
            {
                
            }
        }

        public void RefreshTree()
        {
            _mainapp.BuildTreeList();
        }

        public void ReadDisplayParams()
        {
        }

        /// <summary>
        /// The language choice is saved to the user settings first, so a restart keeps it. The
        /// config is then reloaded for the new language, and the tree is rebuilt so pages pick up
        /// the new strings.
        /// </summary>
        public void SetLanguage(string language)
        {
            CurrentLanguage = language;
            Settings.Default.CurrentLanguage = language;
            Settings.Default.Save();
            _config.Load(CurrentLanguage + "\\" + MonitorType + "_Config");
            _mainapp.BuildTreeList();
        }

        /// <summary>
        /// Walks the control tree recursively, setting the Text of each control whose Name matches
        /// a translation ControlID. The walk stops when Depth reaches 4, so with a start of 0 the
        /// given collection and three nested levels are translated. If several entries share a
        /// ControlID, each match overwrites the last, so the final one wins.
        /// </summary>
        public void TranslateComponents(Control.ControlCollection main,int Depth)
        {
            if (Depth == 4) return;
            for (int component = 0; component < main.Count; component++)
            {
                for (int translation = 0; translation <= _config.NumTranslations; translation++)
                {
                    if (main[component].Name == _config.Translations[translation].ControlID)
                    {
                        main[component].Text = _config.Translations[translation].StringValue;
                    }
                }
                TranslateComponents(main[component].Controls,Depth + 1);
            }
        }

        /// <summary>
        /// Returns true only for the 4 kW and 5 kW product IDs; every other value, including 0 from
        /// a failed ReadProductID, gives false.
        /// </summary>
        public bool has2MPP(int pid)
        {
            if((pid==INVERTER_4KW) || (pid==INVERTER_5KW))
            {
                return true;
            }
            return false;
        }

        public void TranslateComponents(Control.ControlCollection main)
        {
            TranslateComponents(main, 0);
        }

        /// <summary>
        /// Returns the first matching translation and stops; an unknown controlID gives an empty
        /// string rather than null.
        /// </summary>
        public string getTranslation(string controlID)
        {
            for (int translation = 0; translation <= _config.NumTranslations; translation++)
            {
                if(_config.Translations[translation].ControlID == controlID)
                {
                    return _config.Translations[translation].StringValue;
                }  
            }
            return "";
        }

        /// <summary>
        /// Turns the edited control's text red and makes the paired button visible, to mark a value
        /// that differs from the device.
        /// </summary>
        public void SimpleTextChanged(TextBox tb, Button b)
        {
            tb.ForeColor = System.Drawing.Color.Red;
            b.Visible = true;
        }

        public void SimpleTextChanged(ComboBox cb, Button b)
        {
            cb.ForeColor = System.Drawing.Color.Red;
            b.Visible = true;
        }

        public void SimpleTextChanged(CheckBox cb, Button b)
        {
            cb.ForeColor = System.Drawing.Color.Red;
            b.Visible = true;
        }

        /// <summary>
        /// Shortcut that passes no extra data and shows status messages.
        /// </summary>
        public string ReadVariable(string Var, string VarType, char VarAddr)
        {
            return ReadVariable(Var, null, VarType, VarAddr, true);
        }

        public string ReadVariable(string Var, string VarType, char VarAddr, bool ShowStatus)
        {
            return ReadVariable(Var, null, VarType, VarAddr, ShowStatus);
        }
        
        public string ReadVariable(string Var, string VarData, string VarType, char VarAddr)
        {
            return ReadVariable(Var,null, VarType, VarAddr, true);
        }

        /// <summary>
        /// Reads one variable and formats it by VarType. The value comes back as hex text, or null
        /// on failure. Failures of any kind, including a parse error or an unknown type code, give
        /// "----". When ShowStatus is false, no progress or result messages are shown. This lets
        /// pages poll quietly.
        /// </summary>
        public string ReadVariable(string Var, string VarData, string VarType, char VarAddr, bool ShowStatus)
        {
            // Uses the ShowStatusMessage overload that has no try/catch, and it runs before the
            // try block, so a failed message lookup here propagates to the caller.
            ShowStatusMessage("Reading", 00, ShowStatus);

            string t;
            int Value;
            double Dvalue = 0;
            float fValue;

            try
            {
                t = _monitor.ReadVariable(Var,VarData, VarAddr);
                if (t == null)
                {
                    ShowStatusMessage("ReadFail", 00, ShowStatus);
                    return "----";
                }

                // String variables are handled before the empty check, so an empty reply for type
                // "S" gives an empty string instead of "----".
                if (VarType == "S")
                {
                    ShowStatusMessage("ReadSuccess", 100, ShowStatus);
                    return Unicode16StringToString(t);
                }

                if (t == "")
                {
                    ShowStatusMessage("ReadFail", 00, ShowStatus);
                    return "----";
                }

                switch (VarType)
                {
                    // Treats the 16-bit value as two ASCII characters, high byte first: 0x4142
                    // gives "AB".
                    case "A":
                        Value = BaseProtocol.ToInteger(t);
                        ShowStatusMessage("ReadSuccess", 100, ShowStatus);
                        {
                            char cTemp;
                            cTemp = ((char)(Value >> 8));
                            return cTemp.ToString() + ((char)(Value & 0xff)).ToString();
                        }
                    // Shows the value as a 16-digit binary string: 5 gives "0000000000000101".
                    case "B":
                        ShowStatusMessage("ReadSuccess", 100, ShowStatus);
                        return Convert.ToString((long)BaseProtocol.ToUint(t), 2).PadLeft(16,'0');

                    case "I":
                        Dvalue = BaseProtocol.ToInteger(t);
                        ShowStatusMessage("ReadSuccess", 100, ShowStatus);
                        return string.Format("{0:F0}", Dvalue);

                    // Scaled integer: a raw value of 123 shows as "12.3". Similarly div100 turns
                    // 1234 into "12.34".
                    case "div10":
                        Dvalue = BaseProtocol.ToInteger(t) / 10.0;
                        ShowStatusMessage("ReadSuccess", 100, ShowStatus);
                        return string.Format("{0:F1}", Dvalue);

                    case "div100":
                        Dvalue = BaseProtocol.ToInteger(t) / 100.0;
                        ShowStatusMessage("ReadSuccess", 100, ShowStatus);
                        return string.Format("{0:F2}", Dvalue);

                    case "F":
                        fValue = BaseProtocol.ToFloat(t);
                        ShowStatusMessage("ReadSuccess", 100, ShowStatus);
                        return BaseProtocol.ToFloat(fValue);
                
                    case "UI8":
                        Dvalue = BaseProtocol.ToUint(t);
                        ShowStatusMessage("ReadSuccess", 100, ShowStatus);
                        return string.Format("{0:F0}", Dvalue);

                    case "ULI":
                        Dvalue = BaseProtocol.ToUint(t);
                        ShowStatusMessage("ReadSuccess", 100, ShowStatus);
                        return string.Format("{0:F0}", Dvalue);

                    case "ULIdiv10":
                        Dvalue = BaseProtocol.ToUint(t) / 10.0;
                        ShowStatusMessage("ReadSuccess", 100, ShowStatus);
                        return string.Format("{0:F1}", Dvalue);

                    case "ULIdiv100":
                        Dvalue = BaseProtocol.ToUint(t) / 100.0;
                        ShowStatusMessage("ReadSuccess", 100, ShowStatus);
                        return string.Format("{0:F2}", Dvalue);
               
                    case "UTF8":
                        ShowStatusMessage("ReadSuccess", 100, ShowStatus);
                        return UTF8ToString(t);

                    // Shows minutes as hours and minutes via mtomh: 125 gives "2:05".
                    case "H:M":
                        Value = BaseProtocol.ToInteger(t);
                        ShowStatusMessage("ReadSuccess", 100, ShowStatus);
                        return mtomh(Value);

                    // Raw hex is returned unchanged.
                    case "H":
                        ShowStatusMessage("ReadSuccess", 100, ShowStatus);
                        return t;
                
                    case "IP":
                        ShowStatusMessage("ReadSuccess", 100, ShowStatus);
                        return IPAddressToString(t);

                    case "RSFV":
                        ShowStatusMessage("ReadSuccess", 100, ShowStatus);
                        return RSFirmwareToString(t);
                }
                // Reached only when VarType matches no case above.
                ShowStatusMessage("ReadFail", 100, ShowStatus);
            }
            catch 
            {
                ShowStatusMessage("ReadFail", 100, ShowStatus);
            }

            return "----";
        }

        public bool WriteVariable(string Var, string VarType, string Text, char VarAddr)
        {
            return WriteVariable(Var, VarType, Text, VarAddr, true);
        }

        /// <summary>
        /// Converts the display text to the device's hex form by VarType and sends it. A Var
        /// shorter than two characters is refused before anything is sent. Parse and overflow
        /// errors are caught and return false after a 500 ms pause. Integer, scaled and float
        /// values are encoded with the BaseProtocol helpers.
        /// </summary>
        public bool WriteVariable(string Var, string VarType, string Text, char VarAddr, bool ShowStatus)
        {
            try
            {
                if (Var.Length < 2)
                {
                    ShowStatusMessage("WriteFail", 00, ShowStatus);
                    return false;
                }

                ShowStatusMessage("Writing", 00, ShowStatus);
                
                switch (VarType)
                {
                    case "A":
                        // The text goes through BaseProtocol.stoi before hex encoding, so this is
                        // the write side of the two-character "A" read.
                        if (!_monitor.WriteVariable(Var, null, BaseProtocol.it4h(BaseProtocol.stoi(Text)), VarAddr))
                        {
                            ShowStatusMessage("WriteFail", 00, ShowStatus);
                            return false;
                        }
                        break;
            
                    case "H":
                        if (!_monitor.WriteVariable(Var, null, Text, VarAddr))
                        {
                            ShowStatusMessage("WriteFail", 00, ShowStatus);
                            return false;
                        }
                        break;
                
                    case "I":
                        if (!_monitor.WriteVariable(Var, null, BaseProtocol.it4h(int.Parse(Text)), VarAddr))
                        {
                            ShowStatusMessage("WriteFail", 00, ShowStatus);
                            return false;
                        }
                        break;

                    // Scaling by 10 truncates toward zero: "12.5" gives 125. The div100 case
                    // instead rounds half away from zero, so "0.125" becomes 12.5 and is sent as
                    // 13.
                    case "div10":
                        if (!_monitor.WriteVariable(Var, null, BaseProtocol.it4h((int)(double.Parse(Text) * 10)), VarAddr))
                        {
                            ShowStatusMessage("WriteFail", 00, ShowStatus);
                            return false;
                        }
                        break;

                    case "div100":
                        if (!_monitor.WriteVariable(Var, null, BaseProtocol.it4h((int)Math.Round(double.Parse(Text) * 100, MidpointRounding.AwayFromZero)), VarAddr))
                        {
                            ShowStatusMessage("WriteFail", 00, ShowStatus);
                            return false;
                        }
                        break;
                
                    // byte.Parse limits this type to 0..255; anything else throws and is reported
                    // as a write failure.
                    case "UI8":
                        if (!_monitor.WriteVariable(Var, null, BaseProtocol.ulit2h(byte.Parse(Text)), VarAddr))
                        {
                            ShowStatusMessage("WriteFail", 00, ShowStatus);
                            return false;
                        }
                        break;
                
                    case "ULI":
                        if (!_monitor.WriteVariable(Var, null, BaseProtocol.ulit8h(uint.Parse(Text)), VarAddr))
                        {
                            ShowStatusMessage("WriteFail", 00, ShowStatus);
                            return false;
                        }
                        break;

                    // The checked cast throws OverflowException when the truncated result falls
                    // outside uint. The catch below turns that into a failed write.
                    case "ULIdiv10":
                        if (!_monitor.WriteVariable(Var, null, BaseProtocol.ulit8h(checked((uint)(double.Parse(Text) * 10))), VarAddr))
                        {
                            ShowStatusMessage("WriteFail", 00, ShowStatus);
                            return false;
                        }
                        break;

                    case "ULIdiv100":
                        if (!_monitor.WriteVariable(Var, null, BaseProtocol.ulit8h(checked((uint)Math.Round(double.Parse(Text) * 100, MidpointRounding.AwayFromZero))), VarAddr))
                        {
                            ShowStatusMessage("WriteFail", 00, ShowStatus);
                            return false;
                        }
                        break;
                    
                    case "F":
                        if (!_monitor.WriteVariable(Var, null, BaseProtocol.ft8h(float.Parse(Text)), VarAddr))
                        {
                            ShowStatusMessage("WriteFail", 00, ShowStatus);
                            return false;
                        }
                        break;
                
                    case "UTF8":
                        Text = StringToUTF8(Text);
                        if (!_monitor.WriteVariable(Var, null, Text, VarAddr))
                        {
                            ShowStatusMessage("WriteFail", 00, ShowStatus);
                            return false;
                        }
                        break;

                    // StringToIPAddress returns "" for text it can't parse; that case is refused
                    // here without contacting the device.
                    case "IP":
                        Text = StringToIPAddress(Text);
                        if (Text == "")
                        {
                            ShowStatusMessage("WriteFail", 00, ShowStatus);
                            Thread.Sleep(500);
                            return false;
                        }
                        if (!_monitor.WriteVariable(Var, null, Text, VarAddr))
                        {
                            ShowStatusMessage("WriteFail", 00, ShowStatus);
                            return false;
                        }
                        break;
                     
                    // Sent as 4-hex-digit UTF-16 code units with a trailing terminator, the
                    // inverse of the "S" read.
                    case "S":
                        Text = StringToUnicode16String(Text);
                        if (!_monitor.WriteVariable(Var, null, Text, VarAddr))
                        {
                            ShowStatusMessage("WriteFail", 00, ShowStatus);
                            return false;
                        }
                        break;
                }
                ShowStatusMessage("WriteSuccess", 100, ShowStatus);
            }

            catch
            {
                ShowStatusMessage("WriteFail", 00, ShowStatus);
                Thread.Sleep(500);
                return false;
            }
            return true;
        }

        public string ReadSerialNumber()
        {
            return ReadSerialNumber('\x01');
        }

        /// <summary>
        /// The serial number is held as two 16-bit words: SM is the high word and SN the low word.
        /// They are joined and printed as ten decimal digits. Example: SM "0001" and SN "E240" give
        /// 0x0001E240 = 123456, shown as "0000123456". A missing word or non-hex reply gives
        /// "----".
        /// </summary>
        public string ReadSerialNumber(char Address)
        {
            String SerialNumber = _monitor.ReadVariable("SN",null, Address);
            if ((SerialNumber == null) || (SerialNumber == ""))
            {
                ShowStatusMessage("ReadFail", 00);
                return "----";
            }
            String SerialMSB = _monitor.ReadVariable("SM",null, Address);
            if ((SerialMSB == null) || (SerialMSB == ""))
            {
                ShowStatusMessage("ReadFail", 00);
                return "----";
            }
            try
            {
                ushort SN = UInt16.Parse(SerialNumber, System.Globalization.NumberStyles.HexNumber);
                ushort MSB = UInt16.Parse(SerialMSB, System.Globalization.NumberStyles.HexNumber);
                uint SerialValue = MSB;
                SerialValue <<= 16;
                SerialValue += SN;
                ShowStatusMessage("ReadSuccess", 00);
                return string.Format("{0:D10}",SerialValue); ;
            }
            catch (FormatException)
            {
               return "----";
            }
        }

        /// <summary>
        /// Same word layout as the serial number, with S0 high and S1 low, always at address 0x01.
        /// Each word is read a second time if the first attempt returns null or empty.
        /// </summary>
        public string ReadInstallerID()
        {
            String SerialNumber = _monitor.ReadVariable("S1",null, '\x01');
            if ((SerialNumber == null) || (SerialNumber == ""))
            {
                SerialNumber = _monitor.ReadVariable("S1",null, '\x01');
                if ((SerialNumber == null) || (SerialNumber == ""))
                {
                    ShowStatusMessage("ReadFail", 00);
                    return "----";
                }
            }
            String SerialMSB = _monitor.ReadVariable("S0",null, '\x01');
            if ((SerialMSB == null) || (SerialMSB == ""))
            {
                SerialMSB = _monitor.ReadVariable("S0",null, '\x01');
                if ((SerialMSB == null) || (SerialMSB == ""))
                {
                    ShowStatusMessage("ReadFail", 00);
                    return "----";
                }
            }
            try
            {
                ushort SN = UInt16.Parse(SerialNumber, System.Globalization.NumberStyles.HexNumber);
                ushort MSB = UInt16.Parse(SerialMSB, System.Globalization.NumberStyles.HexNumber);
                uint SerialValue = MSB;
                SerialValue <<= 16;
                SerialValue += SN;
                ShowStatusMessage("IDReadSuccess", 00);
                return string.Format("{0:D10}",SerialValue); ;
            }
            catch (FormatException)
            {
               return "----";
            }
        }

        /// <summary>
        /// Writes VC at address 0x0D first and waits 500 ms before reading it back as a div100
        /// value. If that write fails, no read is made and "----" is returned.
        /// </summary>
        public string ReadRTCBatteryVolatge()
        {
            if (!_monitor.WriteVariable("VC", null, "0000", '\x0D'))
            {
                return "----";
            }
            Thread.Sleep(500);
            return ReadVariable("VC", "div100", '\x0D');
        }

        /// <summary>
        /// The 32-bit hex total is read in hundredths: "000004D2" is 1234, shown as "12.34".
        /// </summary>
        public string ReadEnergyTotal()
        {
            String Response = _monitor.ReadVariable("DE", null, '\x0D');
            uint wV = 0;
            double Energy = 0;
            if ((Response == null) || (Response == ""))
            {
                ShowStatusMessage("ReadFail", 00);
                return "----";
            }
            try
            {
                wV = UInt32.Parse(Response, System.Globalization.NumberStyles.HexNumber);
                Energy = (Convert.ToDouble(wV))/100;
            }
            catch (Exception)
            {
            }

            return Energy.ToString("#########0.00");
        }

        /// <summary>
        /// The counter is in minutes and shown in hours: "0000005A" is 90 minutes, shown as "1.50".
        /// </summary>
        public string ReadHoursTotal()
        {
            String Response = _monitor.ReadVariable("DH", null, '\x0D');
            uint w = 0;
            double Hrs = 0;
            if ((Response == null) || (Response == ""))
            {
                ShowStatusMessage("ReadFail", 00);
                return "----";
            }
            try
            {
                w = UInt32.Parse(Response, System.Globalization.NumberStyles.HexNumber);
                Hrs = (Convert.ToDouble(w)) / 60;
            }
            catch (Exception)
            {
            }
            return Hrs.ToString("#########0.00");
        }

        /// <summary>
        /// Converts hours back to the minute counter, truncating: "1.5" gives 90. An
        /// OverflowException from the checked cast returns false without contacting the device.
        /// </summary>
        public bool WriteHoursTotal(string text)
        {
            uint wVal = 0;
            try
            {
                wVal = checked((uint)(double.Parse(text) * 60));
            }
            catch (OverflowException)
            {
                return false;
            }

            bool Success = true;

            if (!_monitor.WriteVariable("DH", null, BaseProtocol.ulit8h(wVal), '\x0D'))
            {
                Success = false;
            }
            return Success;
        }

        public bool WriteEnergyTotal(string text)
        {
            uint wVal = 0;
            double hundredths = 0;
            try
            {
                // The energy total is held in hundredths and rounded half-up before truncation.
                // Example: "12.345" gives 1234.5, which rounds to 1235. A NaN or negative text
                // overflows the checked cast and is refused.
                hundredths = double.Parse(text)*100;
                if ((hundredths % 1) >= 0.5)
                {
                    hundredths += 1;
                }
                wVal = checked((uint)hundredths);

            }
            catch (OverflowException)
            {
                return false;
            }

            bool Success = true;

            // Written as an 8-digit hex unsigned value to address 0x0D, the same variable
            // ReadEnergyTotal reads.
            if (!_monitor.WriteVariable("DE", null, BaseProtocol.ulit8h(wVal), '\x0D'))
            {
                Success = false;
            }
            return Success;
        }

        /// <summary>
        /// Needs exactly ten characters, matching the zero-padded form ReadSerialNumber produces.
        /// The value is split into high and low 16-bit words, the reverse of ReadSerialNumber.
        /// Example: "0000123456" sends 0x0001 to SM and 0xE240 to SN.
        /// </summary>
        public bool WriteSerialNumber(string Text)
        {
            if (Text.Length != 10)
            {
                return false;
            }

            uint SerialNum;
            try
            {
                SerialNum = UInt32.Parse(Text);
            }
            catch (OverflowException)
            {
                return false;
            }

            bool Success = true;
            // Both words are written even if the first fails. The lock is then sent whatever the
            // results were; the overall result is false if either write or the unlock failed.
            if (UnlockFactoryAccessRect('\x01'))
            {
                if (!_monitor.WriteVariable("SM", null, BaseProtocol.it4h((int)(SerialNum >> 16)), '\x01'))
                {
                    Success = false;
                }
                if (!_monitor.WriteVariable("SN", null, BaseProtocol.it4h((int)(SerialNum & 0xFFFF)), '\x01'))
                {
                    Success = false;
                }
                LockFactoryAccess('\x01');
            }
            else
            {
                Success = false;
            }
            return Success;
        }

        /// <summary>
        /// UInt16.Parse limits the code to 0..65535. The write is bracketed by the same unlock/lock
        /// pair as the serial number.
        /// </summary>
        public bool WriteCountryCode(string Text)
        {
            ushort CC;
            try
            {
                CC = UInt16.Parse(Text);
            }
            catch (OverflowException)
            {
                return false;
            }

            bool Success = true;
            if (UnlockFactoryAccessRect('\x01'))
            {
                if (!_monitor.WriteVariable("CC", null, BaseProtocol.it4h(CC), '\x01'))
                {
                    Success = false;
                }
                LockFactoryAccess('\x01');
            }
            else
            {
                Success = false;
            }
            return Success;
        }

        /// <summary>
        /// Installer ID write: the high word goes to S0 and the low word to S1, the layout
        /// ReadInstallerID joins back together. Unlike WriteSerialNumber, the text length isn't
        /// checked.
        /// </summary>
        public bool WriteInstallerID(string Text)
        {
            uint SerialNum;
            try
            {
                SerialNum = UInt32.Parse(Text);
            }
            catch (OverflowException)
            {
                return false;
            }

            bool Success = true;

            if (UnlockFactoryAccessRect('\x01'))
            {
                if (!_monitor.WriteVariable("S0", null, BaseProtocol.it4h((int)(SerialNum >> 16)), '\x01'))
                {
                    Success = false;
                }
                if (!_monitor.WriteVariable("S1", null, BaseProtocol.it4h((int)(SerialNum & 0xFFFF)), '\x01'))
                {
                    Success = false;
                }
                LockFactoryAccess('\x01');
            }
            else
            {
                Success = false;
            }
            return Success;
        }

        /// <summary>
        /// The reply is parsed as hex and printed as at least four decimal digits: "04D2" is 1234
        /// and shows as "1234".
        /// </summary>
        public string ReadSoftwareVersion(char address)
        {
            String SoftVer = _monitor.ReadVariable("SV",null, address);
            if ((SoftVer == null) || (SoftVer == ""))
            {
                ShowStatusMessage("ReadFail", 00);
                return ("----");
            }

            int intver =  int.Parse(SoftVer, System.Globalization.NumberStyles.HexNumber);
            SoftVer = string.Format("{0:D4}", intver);
            ShowStatusMessage("ReadSuccess", 00);

            return SoftVer;
        }

        /// <summary>
        /// Returns 0 when there is no reply or the reply is not hex, so callers can't tell a
        /// failure from product ID 0.
        /// </summary>
        public int ReadProductID()
        {
            String sPid;
            sPid = _monitor.ReadVariable("??", null, '\x0D');
            int ProductID;
            if (sPid != null)
            {
                try
                {
                    ProductID = int.Parse(sPid, System.Globalization.NumberStyles.HexNumber);
                }
                catch (FormatException)
                {
                    ProductID = 0;
                }
            }
            else
            {
                return 0;
            }
            return ProductID;
        }

        public bool UnlockFactoryAccess()
        {
            return _monitor.WriteVariable("PF",null, "<FACTORY_CODE>", '\x0D');
        }

        public bool UnlockFactoryAccess(char address)
        {
            return _monitor.WriteVariable("PF",null, "<FACTORY_CODE>", address);
        }

        /// <summary>
        /// Sends the two halves of the factory code in order, high then low. The second is sent
        /// only if the first succeeded, and true requires both.
        /// </summary>
        public bool UnlockFactoryAccessRect(char address)
        {
            if (_monitor.WriteVariable("PF",null, "<FACTORY_CODE_HIGH>", address))
            {
                if (_monitor.WriteVariable("PF", null, "<FACTORY_CODE_LOW>", address))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes the lock value to PF at address 0x0D; the overload below sends the same value to
        /// a chosen address.
        /// </summary>
        public bool LockFactoryAccess()
        {
            return _monitor.WriteVariable("PF",null, "00000000", '\x0D');
        }

        public bool LockFactoryAccess(char address)
        {
            return _monitor.WriteVariable("PF",null, "00000000", address);
        }

        /// <summary>
        /// Packs the first two characters of a variable name into a 16-bit value: "V1" is 0x56 *
        /// 256 + 0x31 = 0x5631. The text must have at least two characters.
        /// </summary>
        public string ParamNametoHexString(string In)
        {
            int iValue = (In[0] * 256) + In[1];
            return BaseProtocol.it4h(iValue);
        }

        /// <summary>
        /// Inverse of ParamNametoHexString: "5631" gives "V1". Needs at least four hex characters.
        /// </summary>
        public string HexStringtoParamName(string In)
        {
            int iMSB = int.Parse(In.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
            int iLSB = int.Parse(In.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
            return (Char.ToString((char)iMSB) + Char.ToString((char)iLSB));
        }

        /// <summary>
        /// The MAC address is converted to a 12-digit hex string; any other text is refused
        /// before anything is sent. The write is wrapped in
        /// unlock/lock on address 0x0C, and the lock is sent even when the write fails. Its result
        /// is not checked.
        /// </summary>
        public bool WriteMACAddress(string Text)
        {
            bool Success = true;
            try
            {
                ShowStatusMessage("Writing",00);
                // Dotted four-part text converts to only 8 hex digits, so the length check below
                // rejects IP-style input.
                Text = StringToIPAddress(Text);
                if (Text.Length != 12)
                {
                    ShowStatusMessage("WriteFail", 100);
                    return false;
                }
                if(!_monitor.WriteVariable("PF", null, "<FACTORY_CODE>", '\x0C'))
                {
                    return false;
                }
                if (!_monitor.WriteVariable("NM", "", Text, '\x0C')) 
                {
                    Success = false;
                }
                // Runs after both a successful and a failed NM write, so the device does not stay
                // unlocked.
                _monitor.WriteVariable("PF", null, "00000000", '\x0C');
                if (Success)
                {
                    ShowStatusMessage("WriteSuccess", 100);
                }
                else
                {
                    ShowStatusMessage("WriteFail", 100);
                }
                return Success;
            }

            catch
            {
                ShowStatusMessage("WriteFail", 100);
                return false;
            }
        }

        /// <summary>
        /// Sends Text unchanged as variable X1 to address 0x0C with no unlock step, and reports the
        /// result through the status bar.
        /// </summary>
        public bool WriteDebugString(string Text)
        {
            bool Success = true;
            try
            {
                ShowStatusMessage("Writing", 00);
                if (!_monitor.WriteVariable("X1", "", Text, '\x0C'))
                {
                    Success = false;
                }
                if (Success)
                {
                    ShowStatusMessage("WriteSuccess", 100);
                }
                else
                {
                    ShowStatusMessage("WriteFail", 100);
                }
                return Success;
            }

            catch
            {
                ShowStatusMessage("WriteFail", 100);
                return false;
            }
        }

        /// <summary>
        /// Variables starting with "T" are read as plain integers; every other grid variable is
        /// read as a div10 value.
        /// </summary>
        public string ReadGridSettings(string Var, char VarAddress)
        {
            string Type = "div10";
            if (Var.StartsWith("T")) Type = "I";
            return ReadVariable(Var, Type, VarAddress);
        }

        /// <summary>
        /// Validates one grid setting against the limits for the current country code and inverter
        /// model, then writes it. Each variable name maps to a parameter index 0..12 into the grid
        /// limit table. Voltage and frequency entries are scaled by 10 and truncated; time entries
        /// keep their integer value. Unknown names are refused.
        /// </summary>
        public bool WriteGridSettings(string Var, string Text, char VarAddress)
        {
            bool Success = true;

            int intval,chkval,intmin,intmax,num_parameter;
            bool is_time=false;                         
            try
            {
                ShowStatusMessage("Writing",00);

                switch (Var)
                {
                    case "V1":
                        intval = (int)(double.Parse(Text) * 10);
                        num_parameter = 0;
                        break;

                    case "T1":
                        is_time = true;
                        intval = (int)(double.Parse(Text));
                        num_parameter = 1;
                        break;

                    case "V2":
                        intval = (int)(double.Parse(Text) * 10);
                        num_parameter = 2;
                        break;

                    case "T2":
                        is_time = true;
                        intval = (int)(double.Parse(Text));
                        num_parameter = 3;
                        break;

                    case "V3":
                        intval = (int)(double.Parse(Text) * 10);
                        num_parameter = 4;
                        break;

                    case "T3":
                        is_time = true;
                        intval = (int)(double.Parse(Text));
                        num_parameter = 5;
                        break;

                    case "V4":
                        intval = (int)(double.Parse(Text) * 10);
                        num_parameter = 6;
                        break;

                    case "T4":
                        is_time = true;
                        intval = (int)(double.Parse(Text));
                        num_parameter = 7;
                        break;

                    case "F1":
                        intval = (int)(double.Parse(Text) * 10);
                        num_parameter = 8;
                        break;

                    case "T5":
                        is_time = true;
                        intval = (int)(double.Parse(Text));
                        num_parameter = 9;
                        break;

                    case "F2":
                        intval = (int)(double.Parse(Text) * 10);
                        num_parameter = 10;
                        break;

                    case "T6":
                        is_time = true;
                        intval = (int)(double.Parse(Text));
                        num_parameter = 11;
                        break;

                    case "TG":
                        is_time = true;
                        intval = (int)(double.Parse(Text));
                        num_parameter = 12;
                        break;
                    default:
                        ShowStatusMessage("WriteFail", 100);
                        return false;

                }
                // chkval is a copy used only for the range test; intval is what gets sent,
                // unchanged by the time scaling below.
                chkval = intval;

                // Make sure parameter is in range

                intmin = _config.getGridMinValue(_mainapp.country_code, _mainapp.inv_model, num_parameter);
                intmax = _config.getGridMaxValue(_mainapp.country_code, _mainapp.inv_model, num_parameter);

                // For time entries, the limits and the value are put on one scale: negative
                // numbers are negated and non-negative numbers are multiplied by 1000. Example:
                // min -500 and max 5 become 500 and 5000. Text "2" then checks as 2000 and passes,
                // while "-800" checks as 800 and also passes.
                if(is_time)
                {
                    if (intmin < 0)
                    {
                        intmin = -intmin;
                    }
                    else
                    {
                        intmin = intmin*1000;
                    }
                   
                    if (intmax < 0)
                    {
                        intmax = -intmax;
                    }
                    else
                    {
                        intmax = intmax*1000;
                    }

                    if (chkval < 0)
                    {
                        chkval = -chkval;
                    }
                    else
                    {
                        chkval = chkval * 1000;
                    }
                   
                }

                // Bounds are inclusive. For voltage entries, "253.5" checks as 2535 directly
                // against the config limits.
                if ((chkval < intmin) || (chkval > intmax))
                {
                    ShowStatusMessage("WriteFail", 100);
                    return false;
                }

                if (!_monitor.WriteVariable(Var, null, BaseProtocol.it4h(intval), VarAddress))
                {
                    Success = false;
                }

                if (Success)
                {
                    ShowStatusMessage("WriteSuccess", 100);
                }
                else
                {
                    ShowStatusMessage("WriteFail", 100);
                }
                return Success;
            }

            catch
            {
                ShowStatusMessage("WriteFail", 100);
                return false;
            }
        }

        // *** Status Messages ***
        public void ShowMessage(string Message)
        {
            try
            {
                _mainapp.ShowMessage(_config.getStatusMessage(Message));
            }
            catch
            {
            }
        }

        public void ShowMessage(string Message, int Percentage)
        {
            try
            {
                _mainapp.ShowMessage(_config.getStatusMessage(Message), Percentage);
            }
            catch
            {
            }
        }

        public void ShowStatusMessage(string Message)
        {
            try
            {
                _mainapp.ShowMessage(_config.getStatusMessage(Message));
            }
            catch
            {
            }
        }

        /// <summary>
        /// The only status overload without a try/catch; ReadVariable and WriteVariable use it so
        /// that ShowStatus can turn off their messages.
        /// </summary>
        public void ShowStatusMessage(string Message, int Percentage, bool Show)
        {
            if (Show)
            {
                _mainapp.ShowMessage(_config.getStatusMessage(Message), Percentage);
            }
        }

        public void ShowStatusMessage(string Message, int Percentage)
        {
            try
            {
                _mainapp.ShowMessage(_config.getStatusMessage(Message), Percentage);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Appends Xtra after a space, e.g. a key's text followed by a value or device name.
        /// </summary>
        public void ShowStatusMessage(string Message, string Xtra, int Percentage)
        {
            try
            {
                _mainapp.ShowMessage(_config.getStatusMessage(Message) + " " + Xtra, Percentage);
            }
            catch
            {
            }
        }

        // *** Conversion Functions ***
        public string UTF8ToString(string hex_utf8)
        {
            if ((hex_utf8.Length % 2) != 0)
            {
                return "";
            }

            byte[] hex = new byte[(hex_utf8.Length / 2)];

            int length = hex.Length;

            for (int index = 0; index < hex.Length; index++)
            {
                hex[index] = byte.Parse(hex_utf8.Substring(index * 2, 2), System.Globalization.NumberStyles.HexNumber);
                if (hex[index] == 0)
                {
                    length = index;
                    break;
                }
            }
            System.Text.Decoder utf8Decode = System.Text.Encoding.UTF8.GetDecoder();
            int charCount = utf8Decode.GetCharCount(hex, 0, length);
            char[] decoded_char = new char[charCount];
            utf8Decode.GetChars(hex, 0, length, decoded_char, 0);
            return new String(decoded_char);
        }

        /// <summary>
        /// Inverse of UTF8ToString: each UTF-8 byte becomes two uppercase hex digits, then "00" is
        /// appended as a terminator. Example: "Hi" gives "486900".
        /// </summary>
        public string StringToUTF8(string string_utf8)
        {
            System.Text.Encoder enc = System.Text.Encoding.UTF8.GetEncoder();

            char[] unicode = string_utf8.ToCharArray();

            int length = enc.GetByteCount(unicode, 0, unicode.Length, true);
            byte[] utf8 = new byte[length];

            enc.GetBytes(unicode, 0, unicode.Length, utf8, 0, true);

            string buf = "";

            foreach (byte a in utf8)
            {
                buf += String.Format("{0:X2}", a);
            }
            buf += "00";

            return buf;

        }

        public string IPAddressToString(string ip_addr)
        {
            int[] ip;
            if(ip_addr.Length == 8)
            {
                ip = new int[4];
                ip[0] = int.Parse(ip_addr.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
                ip[1] = int.Parse(ip_addr.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
                ip[2] = int.Parse(ip_addr.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
                ip[3] = int.Parse(ip_addr.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
                return String.Format("{0}.{1}.{2}.{3}", ip[0], ip[1], ip[2], ip[3]);
            }

            if (ip_addr.Length == 12)
            {
                ip = new int[6];
                ip[0] = int.Parse(ip_addr.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
                ip[1] = int.Parse(ip_addr.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
                ip[2] = int.Parse(ip_addr.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
                ip[3] = int.Parse(ip_addr.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
                ip[4] = int.Parse(ip_addr.Substring(8, 2), System.Globalization.NumberStyles.HexNumber);
                ip[5] = int.Parse(ip_addr.Substring(10, 2), System.Globalization.NumberStyles.HexNumber);
                return String.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}", ip[0], ip[1], ip[2], ip[3], ip[4], ip[5]);
            }

            return ""; 
        }

        /// <summary>
        /// Splits hex digit pairs with dots: "010203" gives "01.02.03", four or five characters
        /// give two groups, and shorter input gives "".
        /// </summary>
        public string RSFirmwareToString(string fv)
        {
            string s = "";
            if (fv.Length >= 4)
            {
                s = fv.Substring(0, 2) + '.' + fv.Substring(2, 2);
            }

            if (fv.Length >= 6)
            {
                s = s + '.' + fv.Substring(4, 2);
            }
            return s;

        }

        public string StringToIPAddress(string str)
        {
            string ResultStr = "";
            char sep;
            if (str.Contains("."))
            {
                sep = '.';
            }
            else
            {
                if (str.Contains(":"))
                {
                    sep = ':';
                }
                else
                {
                    if(str.Length == 12)
                    {
                        try
                        {
                            UInt64.Parse(str,System.Globalization.NumberStyles.HexNumber);
                        }
                        catch
                        {
                            return "";
                        }
                        return str;
                    }
                    return "";
                }
            }

            try
            {
                string[] parts = str.Split(sep);
                if (parts.Length == 4)
                {
                    for (int i = 0; i < parts.Length; i++)
                    {
                        if (parts[i].Length > 3)
                        {
                            return "";
                        }
                        int ip_addr = byte.Parse(parts[i]);
                        ResultStr += String.Format("{0:X2}", ip_addr);

                    }
                    return ResultStr;
                }

                if (parts.Length == 6)
                {
                    for (int i = 0; i < parts.Length; i++)
                    {
                        // Each MAC part must be exactly two hex digits.
                        if (parts[i].Length != 2)
                        {
                            return "";
                        }
                        // The parse result is discarded; the call only rejects non-hex pairs,
                        // through the catch below.
                        int.Parse(parts[i], System.Globalization.NumberStyles.AllowHexSpecifier);
                        ResultStr += parts[i];

                    }
                    return ResultStr;
                }
            }

            catch
            {
                return "";
            }

            return "";
        }

        /// <summary>
        /// Reads four hex digits per character: "00480069" gives "Hi". One to three trailing digits
        /// are left over and ignored.
        /// </summary>
        public string Unicode16StringToString(string unistr)
        {
            string str = "";
            while (unistr.Length >= 4)
            {
            
                int iValue = int.Parse(unistr.Substring(0, 4), System.Globalization.NumberStyles.HexNumber);
                unistr = unistr.Substring(4);
                str = str + ((char)(iValue));
            }
            return str;
        }

        /// <summary>
        /// Every character, including the appended terminator, becomes four uppercase hex digits:
        /// "Hi" gives "004800690000".
        /// </summary>
        public string StringToUnicode16String(string str)
        {
            string result="";

            str = str + '\0';                // Add terminator

            for(int i=0;i<str.Length;i++)
            {
                result = result + String.Format("{0:X4}", (Int16)str[i]);
            } 
            return result;
        }

        /// <summary>
        /// Formats minutes as hours and two-digit minutes: 125 gives "2:05", and -125 gives "-2:05"
        /// because the minute part uses its absolute value.
        /// </summary>
        public string mtomh(int mins)
        {
            string returned;
            string minutes;
            int i = mins / 60;
            returned = i.ToString();
            returned = String.Concat(returned, ":");
            minutes = Math.Abs(mins % 60).ToString();
            if (minutes.Length < 2) minutes = String.Concat("0", minutes);
            returned = String.Concat(returned, minutes);
            return returned;
        }

        public delegate void USBDeviceChangeHandler();

        /// <summary>
        /// Static, so one subscription list is shared by every Common instance; ClosePort raises it
        /// after closing the port.
        /// </summary>
        public static event USBDeviceChangeHandler USBDeviceChangeEvent;

    }
}

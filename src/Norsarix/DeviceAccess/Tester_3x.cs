/*
 * Wraps a device protocol so that variable reads and writes are served either by the live
 * connection through BaseProtocol or by an in-memory XML document, depending on the public offline
 * flag. While online, each successful device read or write is copied into the XML store, so the
 * store builds up a snapshot of the values seen. While offline, the same calls are answered from
 * that snapshot alone. offline_xml_access keys each value by an element name built from the
 * parameter name, its extension and the destination address, and the snapshot can be saved to or
 * loaded from a file between sessions.
 */
using System;
using System.Globalization;
using System.IO.Ports;
using Solar_Installer;

namespace Norsarix.DeviceAccess
{
    public class Tester3x : BaseProtocol
    {
        /// <summary>
        /// Checked on each read and write call, so changing it takes effect on the next call;
        /// nothing is synchronised at the switch, and the store keeps whatever was mirrored before.
        /// </summary>
        public bool offline = false;
        public offline_xml_access _offline_monitor;

        public Tester3x(CommPort port, Solar_Installer.MainApp Parent) : base(port, Parent)
        {
            // The store starts as an empty SM3x_Settings document and is filled only by mirrored
            // online calls or by LoadXMLFile.
            _offline_monitor = new offline_xml_access(Parent);
        }

        public void LoadXMLFile(string filename)
        {
            // Parsing into a temporary document first means that a missing or malformed file
            // throws before the current store is replaced, so the store stays intact.
            System.Xml.XmlDocument temp = new System.Xml.XmlDocument();
            temp.Load(filename);
            _offline_monitor.Data = temp;
        }

        public void SaveXMLFile(string filename)
        {
            _offline_monitor.Data.Save(filename);
        }

        #region read

        public override string ReadVariable_Raw(string parameterName, string parameterNameExtension, char dest_addr)
        {
            if (offline == true)
            {
                return _offline_monitor.ReadVariable_Raw(parameterName, parameterNameExtension, dest_addr);
            }
            else
            {
                string retval = base.ReadVariable_Raw(parameterName, parameterNameExtension, dest_addr);

                // A null result means the device read failed, so nothing is mirrored and any older
                // stored value stays. The raw writer is used so the value lands under the key and
                // encoding that the raw reader expects.
                if (retval != null)
                {
                    _offline_monitor.WriteVariable_Raw(parameterName, parameterNameExtension, retval, dest_addr);
                }

                return retval;
            }
        }

        public override string ReadVariable(string parameterName, string parameterNameExtension, char dest_addr)
        {
            if (offline == true)
            {
                return _offline_monitor.ReadVariable(parameterName, parameterNameExtension, dest_addr);
            }
            else
            {
                string retval = base.ReadVariable(parameterName, parameterNameExtension, dest_addr);

                if (retval != null)
                {
                    _offline_monitor.WriteVariable(parameterName, parameterNameExtension, retval, dest_addr);
                }

                return retval;
            }
        }

        #endregion read

        #region write

        public override bool WriteVariable_Raw(string parameterName, string parameterNameExtension, string parameterValue, char dest_addr)
        {
            if (offline == false)
            {
                bool rval = base.WriteVariable_Raw(parameterName, parameterNameExtension, parameterValue, dest_addr);

                // Only a write the device accepted is mirrored, so while online the store does not
                // take a rejected value.
                if (rval == true)
                {
                    _offline_monitor.WriteVariable_Raw(parameterName, parameterNameExtension, parameterValue, dest_addr);
                }

                return rval;
            }
            else
            {
                // Offline, the write goes to the store alone, and its success is the only result
                // reported.
                return _offline_monitor.WriteVariable_Raw(parameterName, parameterNameExtension, parameterValue, dest_addr);
            }
        }

        public override bool WriteVariable(string parameterName, string parameterNameExtension, string parameterValue, char dest_addr)
        {
            if (offline == false)
            {
                bool rval = base.WriteVariable(parameterName, parameterNameExtension, parameterValue, dest_addr);

                if (rval == true)
                {
                    _offline_monitor.WriteVariable(parameterName, parameterNameExtension, parameterValue, dest_addr);
                }

                return rval;
            }
            else
            {
                return _offline_monitor.WriteVariable(parameterName, parameterNameExtension, parameterValue, dest_addr);
            }
        }

        public override ReturnType WriteVariableSpecial(string parameterName, string parameterNameExtension, string parameterValue, char dest_addr)
        {
            if (offline == false)
            {
                ReturnType rval = base.WriteVariableSpecial(parameterName, parameterNameExtension, parameterValue, dest_addr);

                // Online success is signalled by a non-null Data. The value is mirrored with the
                // plain writer, not the raw one.
                if ((rval != null) && (rval.Data != null))
                {
                    _offline_monitor.WriteVariable(parameterName, parameterNameExtension, parameterValue, dest_addr);
                }

                return rval;
            }
            else
            {
                // Follows the online convention of empty-string Data for success and null Data for
                // failure, so callers can test Data the same way in both modes.
                if (_offline_monitor.WriteVariable(parameterName, parameterNameExtension, parameterValue, dest_addr) == true)
                {
                    return new ReturnType("", 0);
                }
                else
                {
                    return new ReturnType(null, 0);
                }
            }
        }

        #endregion write
    }

    /// <summary>
    /// Plain holder of three public integer fields, with no behaviour.
    /// </summary>
    public class Information
    {
        public int product_id;
        public int serial_number;
        public int software_version;

        public Information()
        {
        }
    }

    public class offline_xml_access
    {
        private Solar_Installer.MainApp _mainapp;
        private System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();

        public offline_xml_access(Solar_Installer.MainApp Parent)
        {
            xmlDoc.LoadXml("<SM3x_Settings></SM3x_Settings>");
            _mainapp = Parent;
        }

        /// <summary>
        /// Setting Data swaps the whole store. Lookups go through whatever root the new document
        /// has, so a loaded file need not use the SM3x_Settings root name.
        /// </summary>
        public System.Xml.XmlDocument Data
        {
            get { return xmlDoc; }
            set { xmlDoc = value; }
        }

        public virtual string ReadVariable_Raw(string parameterName, string parameterNameExtension, char dest_addr)
        {
            string xpath;
            string varval;

            try
            {
                // The key is "Var", then the two-digit hex codes of the first two name characters,
                // then the encoded extension, then the code of dest_addr. For name "AB" and
                // address '1' that gives Var414231. A name shorter than two characters throws, and
                // the catch turns that into null.
                xpath = "Var" + ((int)parameterName[0]).ToString("X2") + ((int)parameterName[1]).ToString("X2");

                if ((parameterNameExtension != null) && (parameterNameExtension != ""))
                {
                    for (int i = 0; i < parameterNameExtension.Length; i++)
                    {
                        // The raw encoding hexes each extension character and then hexes the ASCII
                        // codes of those two digits again. For example, 'x' is 0x78, which gives
                        // "78" and then "3738". This must match WriteVariable_Raw exactly, or
                        // stored values are not found.
                        varval = ((int)parameterNameExtension[i]).ToString("X2");
                        xpath += ((int)varval[0]).ToString("X2");

                        xpath += ((int)varval[1]).ToString("X2");
                    }
                }

                xpath += ((int)dest_addr).ToString("X2");

                // Only the first matching element is used.
                System.Xml.XmlNodeList elemList = xmlDoc.DocumentElement.SelectNodes("descendant::" + xpath);
                foreach (System.Xml.XmlNode temp in elemList)
                {
                    varval = "";
                    // The stored text is read as pairs of hex digits, and each pair becomes one
                    // character, so "4869" reads as "Hi". Malformed or odd-length text throws and
                    // becomes null.
                    for (int i = 0; i < temp.InnerText.Length; i += 2)
                    {
                        varval += (Char)int.Parse(temp.InnerText.Substring(i, 2), NumberStyles.HexNumber);
                    }

                    return varval;
                }

                return null;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public virtual string ReadVariable(string parameterName, string parameterNameExtension, char dest_addr)
        {
            string xpath;

            try
            {
                xpath = "Var" + ((int)parameterName[0]).ToString("X2") + ((int)parameterName[1]).ToString("X2");

                if ((parameterNameExtension != null) && (parameterNameExtension != ""))
                {
                    for (int i = 0; i < parameterNameExtension.Length; i++)
                    {
                        // The plain variant hexes each extension character only once, so extension
                        // "x" adds 78 rather than 3738. Plain and raw entries with a non-empty
                        // extension therefore sit under different keys, while with an empty
                        // extension both variants build the same key.
                        xpath += ((int)parameterNameExtension[i]).ToString("X2");
                    }
                }

                xpath += ((int)dest_addr).ToString("X2");
                System.Xml.XmlNodeList elemList = xmlDoc.DocumentElement.SelectNodes("descendant::" + xpath);
                foreach (System.Xml.XmlNode temp in elemList)
                {
                    // Returns the text exactly as WriteVariable stored it.
                    return temp.InnerText;
                }

                return null;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public virtual bool WriteVariable_Raw(string parameterName, string parameterNameExtension, string parameterValue, char dest_addr)
        {
            string xpath;
            string datastr;

            try
            {
                xpath = "Var";
                datastr = "";

                xpath += ((int)parameterName[0]).ToString("X2");

                xpath += ((int)parameterName[1]).ToString("X2");

                if ((parameterNameExtension != null) && (parameterNameExtension != ""))
                {
                    for (int i = 0; i < parameterNameExtension.Length; i++)
                    {
                        // Uses the same doubled extension encoding as ReadVariable_Raw. datastr
                        // serves as scratch here and is reset before the value is encoded.
                        datastr = ((int)parameterNameExtension[i]).ToString("X2");
                        xpath += ((int)datastr[0]).ToString("X2");

                        xpath += ((int)datastr[1]).ToString("X2");
                    }
                }

                xpath += ((int)dest_addr).ToString("X2");

                datastr = "";
                // Each value character becomes hex digits. X2 is only a minimum width, so the
                // reader's two-digit pairing relies on every code being at most 0xFF.
                for (int i = 0; i < parameterValue.Length; i++)
                {
                    datastr += ((int)parameterValue[i]).ToString("X2");
                }

                System.Xml.XmlElement node = xmlDoc.CreateElement(xpath);

                node.InnerText = datastr;

                if (xmlDoc.DocumentElement != null)
                {
                    // An existing entry with the same key is replaced, so each key holds one
                    // value. ReplaceChild on the root expects the match to be a direct child,
                    // which appended entries are.
                    System.Xml.XmlNodeList elemList = xmlDoc.DocumentElement.SelectNodes("descendant::" + xpath);
                    foreach (System.Xml.XmlNode temp in elemList)
                    {
                        xmlDoc.DocumentElement.ReplaceChild(node, temp);
                        return true;
                    }
                }

                // When there is no match, the new entry is added at the end of the root.
                xmlDoc.DocumentElement.AppendChild(node);
            }
            catch (System.Exception)
            {
                // Any failure, such as a short parameterName or a null value, returns false and
                // adds nothing.
                return false;
            }

            return true;
        }

        public virtual bool WriteVariable(string parameterName, string parameterNameExtension, string parameterValue, char dest_addr)
        {
            string xpath;

            try
            {
                xpath = "Var";

                xpath += ((int)parameterName[0]).ToString("X2");

                xpath += ((int)parameterName[1]).ToString("X2");

                if ((parameterNameExtension != null) && (parameterNameExtension != ""))
                {
                    for (int i = 0; i < parameterNameExtension.Length; i++)
                    {
                        xpath += ((int)parameterNameExtension[i]).ToString("X2");
                    }
                }

                xpath += ((int)dest_addr).ToString("X2");


                System.Xml.XmlElement node = xmlDoc.CreateElement(xpath);

                // The value is stored as plain text, and the XML writer escapes markup characters
                // itself.
                node.InnerText = parameterValue;

                if (xmlDoc.DocumentElement != null)
                {
                    System.Xml.XmlNodeList elemList = xmlDoc.DocumentElement.SelectNodes("descendant::" + xpath);
                    foreach (System.Xml.XmlNode temp in elemList)
                    {
                        xmlDoc.DocumentElement.ReplaceChild(node, temp);
                        return true;
                    }
                }

                xmlDoc.DocumentElement.AppendChild(node);
            }
            catch (System.Exception)
            {
                return false;
            }

            return true;
        }
    }
}

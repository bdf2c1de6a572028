/*
 * Loads a tab-separated screen-layout configuration file and a comma-separated grid-defaults file,
 * checks each one against a checksum line inside it, and answers lookups over the parsed data.
 * Load first resets all parse state and verifies the file. It then passes each line to CheckLine
 * with the current section number, switching sections on header lines such as [Pages] or [Page N]
 * only after that line is handled. For page contents, CheckLine works out each control's X and Y
 * from running layout fields shared across calls, so lines must be fed in file order.
 * LoadGridDefaults fills GridDefaultList, which the grid getters search by country code and
 * inverter model.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Management;
using Norsarix.DeviceAccess;
using System.Security.Cryptography;
using SelroVia;

namespace TortaRia
{    
    public class ConfigReader
    {
        public int NumRelayLabels = 0;
        /// <summary>
        /// Fixed capacity of 32 grid controls; a 33rd [GridSettings] line throws inside CheckLine,
        /// and Load turns that into its error message.
        /// </summary>
        public GridSettingsEntry[] GridControlList = new GridSettingsEntry[32];
        public int NumGridControls = 0;
        /// <summary>
        /// One entry per line of the [Pages] section, in file order; NumPages is both the count and
        /// the next free slot, and 256 is the hard limit.
        /// </summary>
        public PageList[] PageList = new PageList[256];
        public int NumPages = 0;
        /// <summary>
        /// Indexed by the number in a [Page N] header, not by arrival order, so N must be 0 to 255;
        /// each such header gives that slot a fresh 256-slot Controls array.
        /// </summary>
        public PageEntry[] PageEntry = new PageEntry[256];
        public int PageEntryNum = 0;
        /// <summary>
        /// Count of controls on the page currently being read; each [Page N] header resets it to 0.
        /// </summary>
        public int NumControls = 0;
        /// <summary>
        /// Filled by the "Trans" rows found inside page sections, up to 256 of them.
        /// </summary>
        public Translation[] Translations = new Translation[256];
        public int NumTranslations = 0;
        /// <summary>
        /// StatusMessages and DisplayText hold ID-to-text pairs that getStatusMessage and
        /// getDisplayText search linearly.
        /// </summary>
        public List<Translation> StatusMessages = new List<Translation>();
        public List<Translation> DisplayText = new List<Translation>();
        /// <summary>
        /// Neither Load nor LoadGridDefaults clears this list, so each LoadGridDefaults call
        /// appends to whatever rows are already there.
        /// </summary>
        public List<GridDefaults> GridDefaultList = new List<GridDefaults>();
        public List<FrontPanelSettingsEntry> FrontPanelSettingsList = new List<FrontPanelSettingsEntry>();
        /// <summary>
        /// When false, VerifyFile accepts every file without reading its checksum.
        /// </summary>
        private bool MD5Check = true;
        #region PageStuff
        /// <summary>
        /// Default vertical step in pixels for any control type that getSpacer does not list; Load
        /// also uses it as the starting lastSpacer.
        /// </summary>
        private int TextSpacer = 22;
        /// <summary>
        /// Width given to every group box and tab control; the second layout column that [SPLIT]
        /// opens starts at 347, just past it.
        /// </summary>
        public const int GroupBoxWidth = 340;
        private int TabPageWidth = GroupBoxWidth;
        /// <summary>
        /// lastX and lastY hold the position of the most recently placed control, in the
        /// coordinates of whichever group box or tab page is open.
        /// </summary>
        private int lastX = 0;
        private int lastY = 0;
        private int GroupBoxX = 0;
        private int GroupBoxY = 0;
        /// <summary>
        /// GroupBoxStartID and TabPageStartID remember the control index of the opening line, so
        /// the matching end line can write the container's height back into it.
        /// </summary>
        private int GroupBoxStartID = 0;
        private int TabPageX;
        private int TabPageY;
        private int TabPageStartID;
        /// <summary>
        /// Tallest page seen so far in the current tab control; [SPLIT] also stores the height of
        /// the first column here.
        /// </summary>
        private int TabPageMaxHeight;
        private bool TabIsWizard = false;
        /// <summary>
        /// Height of the previous control; when the next line's Y column is blank, this is added to
        /// lastY to place it.
        /// </summary>
        private int lastSpacer = 0;
        /// <summary>
        /// inGB and inTP say whether a group box or tab control is open; GroupBoxX is added to a
        /// control's X only when both are false.
        /// </summary>
        private bool inGB = false;
        private bool inTP = false;
        #endregion
        /// <summary>
        /// The flag applies to every later VerifyFile call made by Load and LoadGridDefaults.
        /// </summary>
        public ConfigReader(bool _MD5Check)
        {
            MD5Check = _MD5Check;
        }
        #region Grid Defaults
        /// <summary>
        /// Reads comma-separated rows until a line starting with [CHECKSUM] or the end of the file.
        /// Field 0 is not read. Field 1 is the country code, field 2 a colon-separated list of
        /// inverter models, field 3 the individual-password flag, and the rest are 19
        /// min/default/max triples. Returns false with a message if the checksum fails or any field
        /// is missing or cannot be parsed; rows added before the failure stay in the list.
        /// </summary>
        public bool LoadGridDefaults(string fullfile)
        {
            // Verification comes first, so nothing is parsed from a file whose checksum does not
            // match.
            if (!VerifyFile(fullfile))
            {
                MessageBox.Show("Invalid Grid Settings File");
                return false;
            }
            try
            {
                // The reader is disposed when the loop ends, whether by end of stream, the
                // checksum break, or an exception.
                using (StreamReader sr = new StreamReader(fullfile))
                while (!sr.EndOfStream)
                {
                    string line = sr.ReadLine();
                    if (line.StartsWith("[CHECKSUM]"))
                        break;

                    // Fields are not trimmed. Convert.ToInt16 tolerates surrounding spaces, but an
                    // empty field or a value outside the Int16 range throws and ends the load.
                    string[] words = line.Split(new char[] { ',' });
                    GridDefaults GridDefault = new GridDefaults();

                    GridDefault.CountryCode = Convert.ToInt16(words[1]);

                    // For example, "3:7" gives models {3, 7}; a 0 in the list acts as a wildcard
                    // in the lookup methods below.
                    string[] invmodel = words[2].Split(new char[] { ':' });
                    GridDefault.InvModel = new int[invmodel.Length];

                    for (int x = 0; x < invmodel.Length; x++)
                    {
                        GridDefault.InvModel[x] = int.Parse(invmodel[x]);
                    }

                    GridDefault.IndividualPassword = Convert.ToInt16(words[3]);

                    GridDefault.MinValue = new int[19];
                    GridDefault.Values = new int[19];
                    GridDefault.MaxValue = new int[19];
                    // Triple i sits at fields 4+3i, 5+3i and 6+3i. For i = 18 these are 58, 59 and
                    // 60, so every row needs at least 61 fields or an IndexOutOfRangeException
                    // ends the load.
                    for (int i = 0; i < GridDefault.Values.Length; i++)
                    {
                        GridDefault.MinValue[i] = (Convert.ToInt16(words[(i * 3) + 4]));
                        GridDefault.Values[i] = (Convert.ToInt16(words[(i * 3) + 5]));
                        GridDefault.MaxValue[i] = (Convert.ToInt16(words[(i * 3) + 6]));
                    }

                    // A row is added only after all of its fields have parsed, so a failing row
                    // leaves no partial entry.
                    GridDefaultList.Add(GridDefault);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to Read the Grid Settings File");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns the text of the first entry whose ID matches exactly (case-sensitive), or the ID
        /// itself when none does, so a missing string shows its key instead of failing.
        /// </summary>
        public string getStatusMessage(string ID)
        {
            for (int i = 0; i < StatusMessages.Count; i++)
            {
                if ((ID) == (StatusMessages[i].ControlID))
                {
                    return StatusMessages[i].StringValue;
                }
            }
            return ID;
        }
        /// <summary>
        /// Same lookup as getStatusMessage, over the [Display Text] entries.
        /// </summary>
        public string getDisplayText(string ID)
        {
            for (int i = 0; i < DisplayText.Count; i++)
            {
                if ((ID) == (DisplayText[i].ControlID))
                {
                    return DisplayText[i].StringValue;
                }
            }
            return ID;
        }
        /// <summary>
        /// Search through the Grid Defaults list and return the min of the given index
        /// </summary>
        /// <param name="CountryCode"></param>
        /// <param name="InvModel"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public int getGridMinValue(int CountryCode, int InvModel, int index)
        {
            // First match wins: rows are tried in file order, and within a row a listed 0 matches
            // any model, so a wildcard row placed before a specific row hides it. Returns 0 when
            // no row matches; an index of 19 or more throws, since each array holds 19 values.
            for (int i = 0; i < GridDefaultList.Count; i++)
            {
                if (CountryCode == GridDefaultList[i].CountryCode)
                {
                    foreach (int model in GridDefaultList[i].InvModel)
                    {
                        if (model == InvModel || model == 0)
                        {
                            return GridDefaultList[i].MinValue[index];
                        }
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Search through the Grid Defaults list and return the default of the given index
        /// </summary>
        /// <param name="CountryCode"></param>
        /// <param name="InvModel"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public int getGridDefaultValue(int CountryCode, int InvModel, int index)
        {
            // Same search as getGridMinValue, reading the default column; returns 0 when nothing
            // matches.
            for (int i = 0; i < GridDefaultList.Count; i++)
            {
                if (CountryCode == GridDefaultList[i].CountryCode)
                {
                    foreach (int model in GridDefaultList[i].InvModel)
                    {
                        if (model == InvModel || model == 0)
                        {
                            return GridDefaultList[i].Values[index];
                        }
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Search through the Grid Defaults list and return the max of the given index
        /// </summary>
        /// <param name="CountryCode"></param>
        /// <param name="InvModel"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public int getGridMaxValue(int CountryCode, int InvModel, int index)
        {
            // Same search as getGridMinValue, reading the max column; returns 0 when nothing
            // matches.
            for (int i = 0; i < GridDefaultList.Count; i++)
            {
                if (CountryCode == GridDefaultList[i].CountryCode)
                {
                    foreach (int model in GridDefaultList[i].InvModel)
                    {
                        if (model == InvModel || model == 0)
                        {
                            return GridDefaultList[i].MaxValue[index];
                        }
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Searches throught the Grid List and returns wether value is editable
        /// </summary>
        /// <param name="CountryCode"></param>
        /// <param name="InvModel"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool isGridValueEditable(int CountryCode, int InvModel, int index)
        {
            // Unlike the three getters, this checks the index bounds and returns false past the 19
            // values. A value counts as editable only when its min and max differ; for example,
            // min 50 and max 50 means the value is fixed.
            for (int i = 0; i < GridDefaultList.Count; i++)
            {
                if (CountryCode == GridDefaultList[i].CountryCode)
                {
                    foreach (int model in GridDefaultList[i].InvModel)
                    {
                        if (model == InvModel || model == 0)
                        {
                            if (index >= GridDefaultList[i].MaxValue.Length)
                                return false;
                            if (GridDefaultList[i].MaxValue[index] == GridDefaultList[i].MinValue[index])
                                return false;
                            else return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Searches through the Grid List to see if the Country Code is valid
        /// </summary>
        /// <param name="CountryCode"></param>
        /// <returns></returns>
        public bool checkGridCountryCode(int CountryCode)
        {
            // Matches on country code alone, ignoring the model lists.
            for (int i = 0; i < GridDefaultList.Count; i++)
            {
                if (CountryCode == GridDefaultList[i].CountryCode)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Searches through the Grid List to see if the given Inverter Model Number is valid
        /// </summary>
        /// <param name="CountryCode"></param>
        /// <param name="InvModel"></param>
        /// <returns></returns>
        public bool checkGridInverterModel(int CountryCode, int InvModel)
        {
            // True when the country's row lists the given model or a 0 wildcard; the first row
            // with that country code and a matching model decides.
            for (int i = 0; i < GridDefaultList.Count; i++)
            {
                if (CountryCode == GridDefaultList[i].CountryCode)
                {
                    foreach (int model in GridDefaultList[i].InvModel)
                    {
                        if (model == InvModel)
                        {
                            return true;
                        }
                        if (model == 0)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Finds die CountryID from the Grid Entries and returns if Individual Password is required
        /// </summary>
        /// <param name="CountryCode"></param>
        /// <param name="InvModel"></param>
        /// <returns></returns>
        public bool isIndividualPassword(int CountryCode, int InvModel)
        {
            // Any nonzero flag means a password is required. When no row matches, the method also
            // returns true, so an unknown country and model combination requires one.
            for (int i = 0; i < GridDefaultList.Count; i++)
            {
                if (CountryCode == GridDefaultList[i].CountryCode)
                {
                    foreach (int model in GridDefaultList[i].InvModel)
                    {
                        if (model == InvModel || model == 0)
                        {
                            if (GridDefaultList[i].IndividualPassword == 0)
                                return false;
                            else
                                return true;
                        }
                    }
                }
            }
            return true;
        }
        #endregion
        /// <summary>
        /// Removes a leading and a trailing quote from the string
        /// </summary>
        /// <param name="Quote"></param>
        /// <returns></returns>
        public string RemoveQuotes(string Quote)
        {
            // Each end is stripped on its own: "abc" gives abc, "abc also gives abc, and a lone "
            // becomes empty, with the second length check keeping the index valid.
            if (Quote.Length >= 1)
            {
                if (Quote[0] == '"')
                {
                    Quote = Quote.Remove(0, 1);
                }
                if (Quote.Length >= 1 && Quote[Quote.Length - 1] == '"')
                {
                    Quote = Quote.Remove(Quote.Length - 1, 1);
                }
            }
            return Quote;
        }
        /// <summary>
        /// Returns how far below a control the next one is placed, keyed on the type from column 1;
        /// only Alarms also depends on VarType. Container markers return 0, so after a [GroupBox]
        /// resets lastY the first automatically placed child gets Y 0. Unlisted types get
        /// TextSpacer.
        /// </summary>
        public int getSpacer(string Type, string VarType)
        {
            switch (Type)
            {
                case "[GroupBox]":
                    return 0;
                case "[End GroupBox]":
                    return 0;
                case "[TabControl]":
                    return 0;
                case "[NewPage TabControl]":
                    return 0;
                case "[End TabControl]":
                    return 5;
                // [SPLIT] falls through to the DPHRTCControl offset. CheckLine uses this value
                // both to adjust lastY at a split and as the split line's own spacer, and the two
                // uses cancel out.
                case "[SPLIT]":
                case "DPHRTCControl":
                    return DPHRTCControl.VerticalOffset;
                case "RENVELINButton":
                    return TextSpacer;
                case "RENVELINCheckedListBox":
                    return RENVELINCheckedListBox.VerticalOffset;
                case "Alarms":
                    return Solar_Installer.CustomControls.Alarms.VerticalOffset(VarType);
                case "LargeVariable":
                    return Solar_Installer.CustomControls.LargeVariable.VerticalOffset;
                case "TestingControl":
                    return Solar_Installer.CustomControls.TestingControl.VerticalOffset;
                case "WiFi":
                    return Solar_Installer.CustomControls.WiFi.VerticalOffset;
                case "WiFi2":
                    return Solar_Installer.CustomControls.WiFi2.VerticalOffset;
                case "TimeZoneControl":
                    return Solar_Installer.CustomControls.TimeZoneControl.VerticalOffset;
                case "GridSettings":
                    return Solar_Installer.CustomControls.GridSettings.VerticalOffset;
                case "ViewLog":
                    return Solar_Installer.CustomControls.ViewLog.VerticalOffset;
                case "FlashReadWrite":
                    return Solar_Installer.CustomControls.FlashReadWrite.VerticalOffset;
                case "SerialLogging":
                    return Solar_Installer.CustomControls.SerialLogging.VerticalOffset;
                case "CopyFPVars":
                    return Solar_Installer.CustomControls.CopyFPVars.VerticalOffset;
                case "Bootloader":
                    return Solar_Installer.CustomControls.Bootloader.VerticalOffset;
                case "WiFiBootloader":
                    return Solar_Installer.CustomControls.WiFiBootloader.VerticalOffset;
                case "RFTest":
                    return Solar_Installer.CustomControls.RFTest.VerticalOffset;
                case "EarthFuse":
                    return Solar_Installer.CustomControls.EarthFuse.VerticalOffset;
                case "dependantVar":
                    return Solar_Installer.CustomControls.dependantVar.VerticalOffset;
            }
            return TextSpacer;
        }
        /// <summary>
        /// Handles one tab-split line for the current section: 3 is [Pages], 4 page contents, 15
        /// status strings, 16 display text, 19 grid settings, 20 front-panel settings. Any other
        /// section number, including 0 between sections, is ignored. For page contents, the running
        /// layout fields must reflect the earlier lines of the same page.
        /// </summary>
        public void CheckLine(int EntryType, string[] check)
        {
            // A new Translation is made on each call, but only cases 15 and 16 fill and store it.
            Translation translation = new Translation();
            switch (EntryType)
            {
                case 3://Pages
                    PageList[NumPages].ID = NumPages;
                    // The column the title appears in sets its tree depth: column 1 gives level 0,
                    // column 2 level 1, column 3 level 2, checked in that order.
                    if (check[1] == "")
                    {
                        if (check[2] == "")
                        {
                            PageList[NumPages].Title = check[3];
                            PageList[NumPages].Level = 2;
                        }
                        else
                        {
                            PageList[NumPages].Title = check[2];
                            PageList[NumPages].Level = 1;
                        }
                    }
                    else
                    {
                        PageList[NumPages].Title = check[1];
                        PageList[NumPages].Level = 0;
                    }
                    PageList[NumPages].ExpertMode = check[4];
                    PageList[NumPages].PageID = check[5];
                    NumPages++;
                    break;
                case 4://Page Contents
                    // Rows with "Trans" in column 1 are strings, not controls, and skip all layout
                    // work and the NumControls increment. Here column 2 is the text and column 3
                    // the ID.
                    if (check[1] == "Trans")
                    {
                        Translations[NumTranslations].StringValue = check[2];
                        Translations[NumTranslations].ControlID = check[3];
                        NumTranslations++;
                        break;
                    }
                    // Columns: 1 type, 2 first text, 3 variable, 4 variable type, 5 numeric
                    // address, 6 subtype (also the container X), 7 X, 8 Y, 9 and 10 more text, 11
                    // read type, 12 quoted data.
                    PageEntry[PageEntryNum].Controls[NumControls].Type = check[1];
                    PageEntry[PageEntryNum].Controls[NumControls].String1 = check[2];
                    // The variable name goes through ConvertVarString, which can rewrite a
                    // two-hex-digit escape after the first character.
                    PageEntry[PageEntryNum].Controls[NumControls].Var = ConvertVarString(check[3]);
                    PageEntry[PageEntryNum].Controls[NumControls].VarType = check[4];
                    if (check[5].Length > 0)
                        PageEntry[PageEntryNum].Controls[NumControls].VarAddress = (char)int.Parse(check[5]);
                    PageEntry[PageEntryNum].Controls[NumControls].SubType = check[6];

                    // [SPLIT] starts a second column at X 347. The first column's bottom is kept
                    // in TabPageMaxHeight, and lastY is set so the next control starts at Y 0.
                    // With V as the DPHRTCControl offset and blank Y columns, the split line gets
                    // Y = lastY + lastSpacer = -V and lastSpacer becomes V, so the following
                    // control lands at -V + V = 0.
                    if (PageEntry[PageEntryNum].Controls[NumControls].Type == "[SPLIT]")
                    {
                        GroupBoxX = 347;
                        TabPageX = 347;
                        if ((lastY + lastSpacer) > TabPageMaxHeight)
                            TabPageMaxHeight = lastY + lastSpacer;
                        lastY = -(lastSpacer) - getSpacer(PageEntry[PageEntryNum].Controls[NumControls].Type, PageEntry[PageEntryNum].Controls[NumControls].VarType);
                    }

                    // A blank or unparsable X reuses the previous control's X, so controls stack
                    // in one column unless told otherwise.
                    if (check[7] == "")
                        PageEntry[PageEntryNum].Controls[NumControls].X = lastX;
                    else
                    {
                        try { PageEntry[PageEntryNum].Controls[NumControls].X = int.Parse(check[7]); }
                        catch { PageEntry[PageEntryNum].Controls[NumControls].X = lastX; }
                    }

                    // A blank or unparsable Y places the control one spacer below the previous
                    // one; for example, the first text control of the first page gets 0 + 22 = 22
                    // and the next gets 44. In every branch lastSpacer becomes this control's own
                    // height, for use by the next line.
                    if (check[8] == "")
                    {
                        PageEntry[PageEntryNum].Controls[NumControls].Y = lastY + lastSpacer;
                        lastSpacer = getSpacer(PageEntry[PageEntryNum].Controls[NumControls].Type, PageEntry[PageEntryNum].Controls[NumControls].VarType);
                    }
                    else
                    {
                        try
                        {
                            PageEntry[PageEntryNum].Controls[NumControls].Y = int.Parse(check[8]);
                            lastSpacer = getSpacer(PageEntry[PageEntryNum].Controls[NumControls].Type, PageEntry[PageEntryNum].Controls[NumControls].VarType);
                        }
                        catch
                        {
                            PageEntry[PageEntryNum].Controls[NumControls].Y = lastY + lastSpacer;
                            lastSpacer = getSpacer(PageEntry[PageEntryNum].Controls[NumControls].Type, PageEntry[PageEntryNum].Controls[NumControls].VarType);
                        }
                    }
                    // Explicit coordinates also become the reference point for the controls that
                    // follow.
                    lastX = PageEntry[PageEntryNum].Controls[NumControls].X;
                    lastY = PageEntry[PageEntryNum].Controls[NumControls].Y;
                    // Columns 9 to 12 are optional. The TXT reader pads every line with 10 tabs,
                    // so columns 9 and 10 always exist; columns 11 and 12 need the line itself to
                    // have at least 1 and 2 tabs. Otherwise the catch stores an empty string.
                    try
                    {
                        PageEntry[PageEntryNum].Controls[NumControls].String2 = check[9];
                    }
                    catch (IndexOutOfRangeException e)
                    {
                        PageEntry[PageEntryNum].Controls[NumControls].String2 = "";
                    }
                    try
                    {
                        PageEntry[PageEntryNum].Controls[NumControls].String3 = check[10];
                    }
                    catch (IndexOutOfRangeException e)
                    {
                        PageEntry[PageEntryNum].Controls[NumControls].String3 = "";
                    }
                    try
                    {
                        PageEntry[PageEntryNum].Controls[NumControls].ReadType = check[11];
                    }
                    catch (IndexOutOfRangeException e)
                    {
                        PageEntry[PageEntryNum].Controls[NumControls].ReadType = "";
                    }
                    try
                    {
                        PageEntry[PageEntryNum].Controls[NumControls].Data = RemoveQuotes(check[12]);
                    }
                    catch (IndexOutOfRangeException e)
                    {
                        PageEntry[PageEntryNum].Controls[NumControls].Data = "";
                    }

                    // Top-level controls get the current GroupBoxX added: 347 after a [SPLIT], the
                    // last group box X after a box closes, and 0 after a [Page N] header or a tab
                    // marker. Inside a container, coordinates stay relative to it.
                    if (!inGB && !inTP)
                    {
                        PageEntry[PageEntryNum].Controls[NumControls].X += GroupBoxX;
                    }
                    switch (PageEntry[PageEntryNum].Controls[NumControls].Type)
                    {
                        // Column 6 gives the box's X and resets lastX; column 7 gives its Y,
                        // otherwise it takes the Y just computed for this line. lastY = 0 makes
                        // the children's Y relative to the box, and lastX += 10 indents them.
                        case "[GroupBox]":
                            inGB = true;
                            if (check[6] != "")
                            {
                                GroupBoxX = int.Parse(check[6]);
                                lastX = 0;
                            }
                            if (check[7] != "")
                            {
                                GroupBoxY = int.Parse(check[7]);
                            }
                            else
                            {
                                GroupBoxY = lastY;
                            }
                            lastY = 0;
                            lastX += 10;
                            GroupBoxStartID = NumControls;
                            PageEntry[PageEntryNum].Controls[NumControls].X = GroupBoxX;
                            PageEntry[PageEntryNum].Controls[NumControls].Y = GroupBoxY;
                            PageEntry[PageEntryNum].Controls[NumControls].Width = GroupBoxWidth;
                            break;
                        // The height covers the children plus a 10-pixel margin, and lastY returns
                        // to outer coordinates. For example, a box at Y 100 whose last child sits
                        // at 44 with spacer 22 gets this line at Y 66, Height 76 and lastY 166;
                        // this marker's 0 spacer then puts the next control at 166.
                        case "[End GroupBox]":
                            lastX -= 10;
                            inGB = false;
                            PageEntry[PageEntryNum].Controls[GroupBoxStartID].Height = lastY + 10;
                            lastY = GroupBoxY + lastY;
                            break;
                        // A Var of WIZARD adds 30 more pixels below the control when it closes.
                        // Column 6 may be a number, FW for X 0, or blank to reuse lastX; column 7
                        // gives Y or falls back to this line's computed Y.
                        case "[TabControl]":
                            inTP = true;
                            if (PageEntry[PageEntryNum].Controls[NumControls].Var == "WIZARD")
                            {
                                TabIsWizard = true;
                            }
                            else
                            {
                                TabIsWizard = false;
                            }
                            if (check[6] != "" && check[6] != "FW")
                            {
                                TabPageX = int.Parse(check[6]);
                            }
                            else if (check[6] == "FW")
                            {
                                TabPageX = 0;
                            }
                            else
                            {
                                TabPageX = lastX;
                            }
                            if (check[7] != "")
                            {
                                TabPageY = int.Parse(check[7]);
                            }
                            else
                            {
                                TabPageY = lastY;
                            }
                            // Resetting lastY and the group box origin makes each page's contents
                            // start from the tab page's own origin.
                            lastY = 0;
                            TabPageMaxHeight = 0;
                            TabPageStartID = NumControls;
                            PageEntry[PageEntryNum].Controls[NumControls].X = TabPageX;
                            PageEntry[PageEntryNum].Controls[NumControls].Y = TabPageY;
                            PageEntry[PageEntryNum].Controls[NumControls].Width = TabPageWidth;
                            GroupBoxX = 0;
                            GroupBoxY = 0;
                            break;
                        // Each new page starts again at Y 0 after the previous page's height is
                        // folded into the running maximum. The marker gets the same position and
                        // width as the tab control itself.
                        case "[NewPage TabControl]":
                            if (lastY > TabPageMaxHeight) TabPageMaxHeight = lastY;
                            PageEntry[PageEntryNum].Controls[NumControls].X = TabPageX;
                            PageEntry[PageEntryNum].Controls[NumControls].Y = TabPageY;
                            PageEntry[PageEntryNum].Controls[NumControls].Width = TabPageWidth;
                            lastY = 0;
                            GroupBoxX = 0;
                            GroupBoxY = 0;
                            break;
                        // The height is the tallest page plus 30, and layout resumes below it with
                        // 12 more pixels (42 in all, plus 30 for a wizard). For example, TabPageY
                        // 50 and a tallest page of 200 give Height 230 and lastY 292; getSpacer's
                        // 5 for this marker then puts the next control at 297.
                        case "[End TabControl]":
                            if (lastY > TabPageMaxHeight) TabPageMaxHeight = lastY;
                            inTP = false;
                            PageEntry[PageEntryNum].Controls[TabPageStartID].Height = TabPageMaxHeight + 30;
                            lastY = TabPageY + TabPageMaxHeight + 30 + 12;
                            if (TabIsWizard)
                            {
                                lastY += 30;
                            }
                            break;
                    }
                    // Container markers are stored as controls too, so they also advance the
                    // count.
                    NumControls++;
                    break;
                // Column 1 is the ID and column 2 the text, the reverse of the Trans rows inside
                // page contents.
                case 15://Status Strings
                    translation.StringValue = check[2];
                    translation.ControlID = check[1];
                    StatusMessages.Add(translation);
                    break;
                case 16://Display Text
                    translation.StringValue = check[2];
                    translation.ControlID = check[1];
                    DisplayText.Add(translation);
                    break;
                // Fills the next of 32 fixed slots; columns 1 and 4 are converted by
                // BaseProtocol.ToInteger.
                case 19://Grid Settings
                    GridControlList[NumGridControls].Index = BaseProtocol.ToInteger(check[1]);
                    GridControlList[NumGridControls].Var = check[2];
                    GridControlList[NumGridControls].VarType = check[3];
                    GridControlList[NumGridControls].Column = BaseProtocol.ToInteger(check[4]);
                    GridControlList[NumGridControls].TextString = check[5];
                    NumGridControls++;
                    break;
                // Column 4 must be numeric, and its value is stored as a char.
                case 20://FrontPanel Settings
                    FrontPanelSettingsEntry FPSE = new FrontPanelSettingsEntry();
                    FPSE.String1 = check[1];
                    FPSE.Var = check[2];
                    FPSE.VarType = check[3];
                    FPSE.VarAddress = (char)int.Parse(check[4]);
                    FrontPanelSettingsList.Add(FPSE);
                    break;
            }
        }
        #region MD5 Stuff
        /// <summary>
        /// Compares the MD5 key of the file's [CHECKSUM] section, read through the Win32 profile
        /// API, with the value CalculateFileMD5 computes over the content before that section. Any
        /// read failure or mismatch returns false.
        /// </summary>
        private bool VerifyFile(string fileName)
        {
            if (MD5Check == false)
                return true;

            string Hash;
            string MD5KeyValue256 = new string('\0', 256);

            Hash = CalculateFileMD5(fileName);

            try
            {
                GetPrivateProfileStringW("CHECKSUM", "MD5", "", MD5KeyValue256, 256, fileName);
                if (MD5KeyValue256.ToString() == "")
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                return false;
            }
            // The API result is cut at the first null character before comparing. The stored value
            // must equal the uppercase hex string from CalculateFileMD5 exactly, because the
            // comparison is case-sensitive.
            string checkvalue = MD5KeyValue256.Substring(0, MD5KeyValue256.IndexOf('\0'));
            if (checkvalue != Hash)
                return false;
            return true;
        }
        /// <summary>
        /// Finds the first [CHECKSUM] marker, takes every byte before it and hashes them with MD5.
        /// That 16-byte digest then keys an HMAC-SHA1 over a fixed ASCII byte string, and the
        /// 20-byte result becomes 40 uppercase hex characters. Returns null when there is no marker
        /// or the file cannot be opened, so VerifyFile's comparison then fails.
        /// </summary>
        private string CalculateFileMD5(string filename)
        {

            try
            {
                byte[] checkbytes = null;
                Encoding encoding = GetFileEncoding(filename);
                System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                while (fs.Position < fs.Length)
                {
                    long pos = fs.Position;
                    // In UTF-16 little-endian files each marker character is followed by a zero
                    // byte; other encodings are matched byte by byte.
                    if (encoding == Encoding.Unicode)
                    {
                        //Look for [CHECKSUM]
                        if (fs.ReadByte() != '[' || fs.ReadByte() != 0
                            || fs.ReadByte() != 'C' || fs.ReadByte() != 0
                            || fs.ReadByte() != 'H' || fs.ReadByte() != 0
                            || fs.ReadByte() != 'E' || fs.ReadByte() != 0
                            || fs.ReadByte() != 'C' || fs.ReadByte() != 0
                            || fs.ReadByte() != 'K' || fs.ReadByte() != 0
                            || fs.ReadByte() != 'S' || fs.ReadByte() != 0
                            || fs.ReadByte() != 'U' || fs.ReadByte() != 0
                            || fs.ReadByte() != 'M' || fs.ReadByte() != 0
                            || fs.ReadByte() != ']')
                            continue;

                        if (fs.ReadByte() != 0)
                            continue;
                    }
                    else
                    {
                        if (fs.ReadByte() != '[' || fs.ReadByte() != 'C'
                            || fs.ReadByte() != 'H' || fs.ReadByte() != 'E'
                            || fs.ReadByte() != 'C' || fs.ReadByte() != 'K'
                            || fs.ReadByte() != 'S' || fs.ReadByte() != 'U'
                            || fs.ReadByte() != 'M' || fs.ReadByte() != ']')
                            continue;
                    }

                    // pos is where the marker starts, so the marker and everything after it are
                    // left out of the hash, while any byte-order mark at the start is included.
                    checkbytes = new byte[pos];
                    fs.Position = 0;
                    fs.Read(checkbytes, 0, (int)pos);
                    break;
                }
                fs.Close();
                if (checkbytes == null) return null;
                MD5 md5 = new MD5CryptoServiceProvider();
                byte[] checksum = md5.ComputeHash(checkbytes);

                HMACSHA1 hmac = new HMACSHA1(checksum);
                byte[] key = Encoding.ASCII.GetBytes("REPLACE_WITH_KEY");
                // The computed fingerprint.
                byte[] fingerprint = hmac.ComputeHash(key);
                // Reset the HMACSHA1 hash before re-using it.
                hmac.Clear();

                String Hash = "";
                for (int i = 0; i < fingerprint.Length; i++)
                {
                    // X2 gives two uppercase hex digits per byte, for example 10 becomes 0A.
                    Hash += fingerprint[i].ToString("X2");
                }
                return Hash;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to Open " + filename);
                return null;
            }
        }
        /// <summary>
        /// Detects a byte-order mark by testing FE FF, then FF FE, then EF BB BF; for example, a
        /// file starting FF FE is reported as little-endian UTF-16. With no mark, or when reading
        /// fails with an IOException, it returns Encoding.Default.
        /// </summary>
        public static Encoding GetFileEncoding(string FileName)
        {
            Encoding encRet = null;
            FileInfo fi = new FileInfo(FileName);
            FileStream fs = null;
            try
            {
                fs = fi.OpenRead();
                Encoding[] Encodings = new Encoding[]{
													 Encoding.BigEndianUnicode,
													 Encoding.Unicode,
													 Encoding.UTF8};
                // The loop stops at the first match, and the position is reset for each candidate
                // so every test starts at byte 0.
                for (int i = 0; encRet == null && i < Encodings.Length; i++)
                {
                    fs.Position = 0;
                    byte[] preamble = Encodings[i].GetPreamble();
                    bool Matches = true;
                    for (int j = 0; Matches && j < preamble.Length; j++)
                    {
                        Matches = (preamble[j] == fs.ReadByte());
                    }
                    if (Matches)
                        encRet = Encodings[i];
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }
            if (encRet == null)
                encRet = Encoding.Default;
            return encRet;
        }
        #endregion
        /// <summary>
        /// Chooses the reader in Load and forms the file extension; Load sets it to TXT on every
        /// call.
        /// </summary>
        private string LoadType = "TXT";
        /// <summary>
        /// Resets all parsed data and layout state, verifies the checksum, then reads the file line
        /// by line. Each line is split on tabs and passed to CheckLine before any section header on
        /// it is recognized, so a header line is handled under the section number in force before
        /// it. Returns false with the failing line number if any line throws.
        /// </summary>
        public bool Load(string Filename)
        {
            int lineindex;
            int entrytype = 0;
            string line;
            LoadType = "TXT";
            GridControlList = new GridSettingsEntry[32];
            NumGridControls = 0;
            PageList = new PageList[256];
            NumPages = 0;
            PageEntry = new PageEntry[256];
            PageEntryNum = 0;
            NumControls = 0;
            Translations = new Translation[256];
            NumTranslations = 0;
            StatusMessages = new List<Translation>();
            DisplayText = new List<Translation>();
            FrontPanelSettingsList = new List<FrontPanelSettingsEntry>();
            TextSpacer = 22;
            // Page Information Variables
            lastX = 0;
            lastY = 0;
            GroupBoxX = 0;
            GroupBoxY = 0;
            GroupBoxStartID = 0;
            TabPageX = 0;
            TabPageY = 0;
            TabPageStartID = 0;
            TabPageMaxHeight = 0;
            TabPageWidth = GroupBoxWidth;
            TabIsWizard = false;
            lastSpacer = 0;
            inGB = false;
            inTP = false;

            // For example, Filename "Setup" gives the startup folder followed by \Setup.TXT.
            string Fullpath = Application.StartupPath + "\\" + Filename + "." + LoadType;

            // This has to be done here, incase the load function is called multiple times
            // ... I.E when Shown is called more than once.
            PageEntryNum = 0;
            NumControls = 0;
            NumPages = 0;
            NumTranslations = 0;
            lastX = 0;
            lastY = 0;
            GroupBoxX = 0;
            GroupBoxY = 0;
            GroupBoxStartID = 0;
            // lastSpacer starts at the text height, so the first automatically placed control on
            // the first page gets Y 22 rather than 0.
            lastSpacer = TextSpacer;
            inGB = false;

            // Counts lines read so the error message can name the one that failed.
            int checkedline = 0;
            #region MD5 Stuff
            if (VerifyFile(Fullpath) == false)
            {
                MessageBox.Show("Invalid Configuration File");
                return false;
            }
            #endregion
            try
            {
                // The DAT path reads length-prefixed strings with BinaryReader. Reading past the
                // end of the stream throws, and the empty catch treats that as the end of the
                // file.
                if (LoadType == "DAT")
                {
                    FileStream fs = new FileStream(Fullpath, FileMode.Open);
                    BinaryReader data = new BinaryReader(fs);
                    try
                    {
                        // 10000 is low enough that a looping file should be caught before the index goes out of bounds.
                        for (lineindex = 0; lineindex < 10000; lineindex++)
                        {
                            checkedline++;
                            line = data.ReadString();
                            string[] check = line.Split(new char[] { '\t' });
                            // [End] clears the section before CheckLine runs, so the [End] line
                            // itself is passed with section 0 and ignored.
                            if (check[0] == "[End]")
                            {
                                entrytype = 0;
                            }

                            CheckLine(entrytype, check);

                            if (check[0] == "[RelayLabels]")
                            {
                                entrytype = 1;
                            }
                            if (check[0] == "[Alarms]")
                            {
                                entrytype = 2;
                            }
                            if (check[0] == "[Pages]")
                            {
                                entrytype = 3;
                            }
                            if (check[0] == "[InputVariables]")
                            {
                                entrytype = 5;
                            }
                            if (check[0] == "[SaveList]")
                            {
                                entrytype = 10;
                            }
                            if (check[0] == "[RectSaveList]")
                            {
                                entrytype = 11;
                            }
                            if (check[0] == "[RectifierTypes]")
                            {
                                entrytype = 12;
                            }
                            if (check[0] == "[RectifierAlarms]")
                            {
                                entrytype = 13;
                            }
                            if (check[0] == "[ConverterAlarms]")
                            {
                                entrytype = 14;
                            }
                            if (check[0] == "[Status Strings]")
                            {
                                entrytype = 15;
                            }
                            if (check[0] == "[Display Text]")
                            {
                                entrytype = 16;
                            }
                            if (check[0] == "[InverterAlarms]")
                            {
                                entrytype = 17;
                            }
                            if (check[0] == "[StaticBypassAlarms]")
                            {
                                entrytype = 18;
                            }
                            if (check[0] == "[GridSettings]")
                            {
                                entrytype = 19;
                            }
                            if (check[0] == "[FrontPanelSettings]")
                            {
                                entrytype = 20;
                            }
                            // Same [Page N] handling as in the TXT branch below.
                            if (check[0].Contains("[Page "))
                            {
                                string temp = check[0].Remove(0, 5);
                                temp = temp.Remove(temp.Length - 1, 1);
                                PageEntryNum = int.Parse(temp);
                                PageEntry[PageEntryNum].Controls = new ControlList[256];
                                NumControls = 0;
                                entrytype = 4;
                                GroupBoxX = 0;
                                GroupBoxY = 0;
                                TabPageX = 0;
                                TabPageY = 0;
                            }
                        }
                    }
                    catch
                    {
                    }
                    data.Close();
                }
                else if (LoadType == "TXT")
                {
                    using (StreamReader sr = new StreamReader(Fullpath))
                    while (!sr.EndOfStream)
                    {
                        checkedline++;
                        line = sr.ReadLine();
                        // The ten padding tabs make sure columns up to 10 exist even on short
                        // lines, so CheckLine's fixed indexes do not throw; the extra columns read
                        // as blank.
                        line = line.PadRight(line.Length + 10, '\t');
                        string[] check = line.Split(new char[] { '\t' });
                        // As in the DAT branch, [End] is applied before CheckLine, so the [End]
                        // line reaches it with section 0.
                        if (check[0] == "[End]")
                        {
                            entrytype = 0;
                        }

                        CheckLine(entrytype, check);

                        // These checks only change the section number. Sections 1, 2, 5, 10 to 14,
                        // 17 and 18 have no case in CheckLine, so their lines are read but not
                        // stored.
                        if (check[0] == "[RelayLabels]")
                        {
                            entrytype = 1;
                        }
                        if (check[0] == "[Alarms]")
                        {
                            entrytype = 2;
                        }
                        if (check[0] == "[Pages]")
                        {
                            entrytype = 3;
                        }
                        if (check[0] == "[InputVariables]")
                        {
                            entrytype = 5;
                        }
                        if (check[0] == "[SaveList]")
                        {
                            entrytype = 10;
                        }
                        if (check[0] == "[RectSaveList]")
                        {
                            entrytype = 11;
                        }
                        if (check[0] == "[RectifierTypes]")
                        {
                            entrytype = 12;
                        }
                        if (check[0] == "[RectifierAlarms]")
                        {
                            entrytype = 13;
                        }
                        if (check[0] == "[ConverterAlarms]")
                        {
                            entrytype = 14;
                        }
                        if (check[0] == "[Status Strings]")
                        {
                            entrytype = 15;
                        }
                        if (check[0] == "[Display Text]")
                        {
                            entrytype = 16;
                        }
                        if (check[0] == "[InverterAlarms]")
                        {
                            entrytype = 17;
                        }
                        if (check[0] == "[StaticBypassAlarms]")
                        {
                            entrytype = 18;
                        }
                        if (check[0] == "[GridSettings]")
                        {
                            entrytype = 19;
                        }
                        if (check[0] == "[FrontPanelSettings]")
                        {
                            entrytype = 20;
                        }
                        // For "[Page 3]", removing the first 5 characters and the closing bracket
                        // leaves " 3", which int.Parse accepts, so the page goes into slot 3. Its
                        // controls get a fresh 256-slot array, and the container origins reset for
                        // the new page.
                        if (check[0].Contains("[Page "))
                        {
                            string temp = check[0].Remove(0, 5);
                            temp = temp.Remove(temp.Length - 1, 1);
                            PageEntryNum = int.Parse(temp);
                            PageEntry[PageEntryNum].Controls = new ControlList[256];
                            NumControls = 0;
                            entrytype = 4;
                            GroupBoxX = 0;
                            GroupBoxY = 0;
                            TabPageX = 0;
                            TabPageY = 0;
                        }
                    }
                }
            }
            catch
            {
                MessageBox.Show("Failed to Open the " + Filename + " file. Error on line " + checkedline);
                return false;
            }
            return true;
        }
        /// <summary>
        /// When the second character is a backslash, the next two characters are read as one
        /// uppercase hex byte, and the result is the first character followed by that byte as a
        /// char; for example, "A\41" gives "AA". Lowercase or non-hex digits give "", as does any
        /// string too short to index, and characters after the fourth are dropped. Strings of two
        /// or more characters without a backslash at index 1 come back unchanged.
        /// </summary>
        private string ConvertVarString(string var)
        {
            if (var == "")
            {
                return var;
            }
            try
            {
                if (var[1] == '\\')
                {
                    char character1 = var[2];
                    char character2 = var[3];
                    if (character1 >= '0' && character1 <= '9')
                    {
                        character1 -= '0';
                    }
                    else if (character1 >= 'A' && character1 <= 'F')
                    {
                        character1 -= (char)('A' - 10);
                    }
                    else
                    {
                        return "";
                    }
                    if (character2 >= '0' && character2 <= '9')
                    {
                        character2 -= '0';
                    }
                    else if (character2 >= 'A' && character2 <= 'F')
                    {
                        character2 -= (char)('A' - 10);
                    }
                    else
                    {
                        return "";
                    }
                    // The high nibble is shifted up and the low one merged in; for example, 4 and
                    // 1 give 0x41.
                    character1 <<= 4;
                    character1 |= character2;
                    character2 = var[0];
                    var = "";
                    var += character2;
                    var += character1;
                }
                return var;
            }
            catch (IndexOutOfRangeException ex)
            {
                return "";
            }
        }

        [System.Runtime.InteropServices.DllImport("kernel32", CharSet = CharSet.Unicode)]
        static extern long WritePrivateProfileStringW(string section, string key, string val, string filePath);
        /// <summary>
        /// Win32 call that reads a key from a named section of an INI-style file; VerifyFile uses
        /// it to fetch the stored checksum.
        /// </summary>
        [DllImport("KERNEL32.DLL", CharSet = CharSet.Unicode)]
        private static extern Int32 GetPrivateProfileStringW(string section, string key, string def, string retVal, int size, string filePath);
    }
}

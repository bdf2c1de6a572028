using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Management;
using System.IO;

using Norsarix.DeviceAccess;

using SelroVia;
using Solar_Installer.CustomControls;

namespace Solar_Installer
{
	public class MainApp : System.Windows.Forms.Form
	{

        public static bool ScanningEnabled = false;
        public delegate void ScanningStartStopHandler();
        public static event ScanningStartStopHandler ScanningStartStop;
        public delegate void ApplicationClosingHandler();
        public static event ApplicationClosingHandler ApplicationClosing;

        public const int ScanningType_MonitorMain  = 0x1;
        public const int ScanningType_StaticBypass = 0x2;

        public const int ScanningState_Idle        = 0;
        public const int ScanningState_Active      = 1;
        public const int ScanningState_Error       = 2;
        int ScanningState;

        public const string salt = "SALT_PLACEHOLDER";
        private Common _common;
        private int numControls = 0;

        private int lastPageID;
        public int country_code;
        public int inv_model;
        public int inv_ac_firmware_version;

        public Security security = new Security();

        public bool MD5Check = true;

        struct layoutInfo
        {
            public Size Size;
            public Point Location;
            public void Set(Size S, Point L) { Size = S; Location = L; }
        }

		private AboutBox1 aboutD;
        private layoutInfo defaultPicBox1;
        private layoutInfo defaultPanel1;
        private layoutInfo defaultPanelMain;
        private layoutInfo defaultTreeViewMain;
        private layoutInfo defaultMainApp;


		public MainApp()
		{
            bool security_check = true;
            bool scanning_enabled = true;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            this.DialogResult = DialogResult.None;



            string[] commandArgs = Environment.GetCommandLineArgs();
            string DescriptionPath = "";

            try
            {
                DescriptionPath = Application.StartupPath + "\\" + Solar_Installer.Properties.Settings.Default.CurrentLanguage + "\\Devices.txt";
            }
            catch (Exception ef)
            {
                string error = "Failed to find 'Devices.txt' File, error was " + ef.Message;
                MessageBox.Show(error);
            }

            try
            {
                int cnt = 0;
                string device_type = "";
                string device_description = "";
                string[] descriptions = new string[32];
                string[] types = new string[32];
                using (StreamReader SR = new StreamReader(DescriptionPath))
                while (!SR.EndOfStream)
                {
                    string ws = SR.ReadLine();
                    string[] tabs = ws.Split('\t');
                    descriptions[cnt] = tabs[0];
                    types[cnt] = tabs[1];
                    if (device_type == "")
                        if (types[cnt] == "Installer" || types[cnt] == "Basic")
                        {
                            device_type = types[cnt];
                            device_description = descriptions[cnt];
                        }

                    foreach (string arg in Environment.GetCommandLineArgs())
                    {
                        if (arg.ToUpper() == "-" + types[cnt].ToUpper())
                        {
                            device_type = types[cnt];
                            device_description = descriptions[cnt];
                        }
                    }

                    cnt++;
                }
                if (device_type == "")
                {
                    device_type = "Installer";
                    device_description = "Solar Installation Utility";
                }
                Solar_Installer.Properties.Settings.Default.MonitorDescription = device_description;
                Solar_Installer.Properties.Settings.Default.MonitorType = device_type;
            }
            catch
            {
                string error = "Failed to find 'Devices.txt' File in " + DescriptionPath;
                MessageBox.Show(error);
            }

            _common = new Common(this, security_check);

            if (this.DialogResult == DialogResult.Cancel)
                return;


            LoadLanguageBase();

            this.BuildTreeList();

            if (Solar_Installer.Properties.Settings.Default.MonitorType.ToUpper().Contains("ADMIN"))
            {
                treeViewMain.Indent = 5;
                treeViewMain.ItemHeight = 20;
                _common.mAutoScan = true;
                _common.RefreshPagesOnChange = false;
            }

            foreach (string arg in Environment.GetCommandLineArgs())
            {
                if (arg.ToUpper().Contains("NOSCAN"))
                {
                    scanning_enabled = false;				
                }
                if (arg.ToUpper().Contains("NOAUTOLOAD"))
                {
                    _common.mAutoScan = false;
                    _common.RefreshPagesOnChange = false;

                }
            }

            if (scanning_enabled == true)
            {
                for (int n = 0; n < 10; n++)
                {
                    CheckingPort p = new CheckingPort(_common);
                    p.Show();
                    p.Focus();
                    this._common._mainapp.Enabled = false;
                    Application.DoEvents();

                    string Comm = "";
                    System.Management.ManagementObjectSearcher query2 = new System.Management.ManagementObjectSearcher
                        ("SELECT * FROM Win32_SerialPort WHERE PNPDeviceID = 'USB\\\\VID_04D8&PID_FDD9\\\\COMMON' OR Description = 'Elnerex USB Port' ");
                    try
                    {
                        foreach (ManagementObject queryObj in query2.Get())
                        {
                            Comm = queryObj.GetPropertyValue("DeviceID").ToString();
                            break;
                        }
                    }
                    catch
                    {
                        Comm = "";
                    }
                    p.Close();
                    this.Update();
                    if (Comm != "")
                    {
                        Solar_Installer.Properties.Settings.Default.MonitorPort = Comm;
                        if (Solar_Installer.Properties.Settings.Default.MonitorPort != _common._monitor.port.PortName)
                        {
                            _common._monitor.port.Close();
                            _common._monitor = new Norsarix.DeviceAccess.Tester3x(new Norsarix.DeviceAccess.CommPort(Solar_Installer.Properties.Settings.Default.MonitorPort,
                                Norsarix.DeviceAccess.Baud.B19200,
                                System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One), this._common._mainapp);
                            Solar_Installer.Properties.Settings.Default.Save();
                        }
                        scanning_enabled = true;
                        break;
                    }
                    else
                        scanning_enabled = false;

                    if (scanning_enabled) break;
                    DialogResult Rt = MessageBox.Show(_common._config.getDisplayText("Please plug in the Inverter's USB Port"), _common._config.getDisplayText("Could not find Inverters USB Port"), MessageBoxButtons.RetryCancel);
                    if (Rt != DialogResult.Retry) break;
                }
            }
            else
            {
                scanning_enabled = true;
            }

            this._common._mainapp.Focus();
            this._common._mainapp.Enabled = true;

            if (scanning_enabled)
                this._common._monitor.FrontPanelFound = true;
            else
            {
                _common.mAutoScan = false;
                this._common._monitor.FrontPanelFound = false;
            }

  
            defaultPanel1.Set(panel1.Size, panel1.Location);
            defaultPicBox1.Set(pictureBox1.Size,pictureBox1.Location);
            defaultPanelMain.Set(panelMain.Size,panelMain.Location);
            defaultTreeViewMain.Set(treeViewMain.Size,treeViewMain.Location);
            defaultMainApp.Set(this.MaximumSize, this.Location);

            this.WindowState = FormWindowState.Maximized;
		}

        protected override void WndProc(ref Message msg)
        {
            const int WM_DEVICECHANGE = 0x0219;
            const int DBT_DEVNODES_CHANGED = 0x0007;

            base.WndProc(ref msg);

            if (msg.Msg == WM_DEVICECHANGE)
            {
                int eventType = msg.WParam.ToInt32();

                if (eventType == DBT_DEVNODES_CHANGED)
                {
                    _common.ClosePort();
                }
            }
        }

        public bool OfflineState
        {
            get
            {
                return _common._monitor.offline;
            }
            
            set
            {
                _common._monitor.offline = value;
                if (value)
                    toolStripStatusLabel_Offline.Text = "Offline";
                else
                    toolStripStatusLabel_Offline.Text = "";
            }
        }

        public void LoadLanguageBase()
        {

                string LangPath = Application.StartupPath + "\\Languages.txt";

                toolStripDropDownButton1.DropDownItems.Clear();

                try
                {
                    using (StreamReader SR = new StreamReader(LangPath))
                    while (!SR.EndOfStream)
                    {
                        string ws = SR.ReadLine();
                        string[] tabs = ws.Split('\t');

                        ToolStripItem MI = toolStripDropDownButton1.DropDownItems.Add(tabs[1]);
                        MI.Tag = tabs[0];
                        if ((string)(MI.Tag) == Solar_Installer.Properties.Settings.Default.CurrentLanguage)
                            toolStripDropDownButton1.Text = tabs[1];

                        MI.Click += new EventHandler(ToolStripMenuItem_Click);
                    }
                }
                catch
                {
                    MessageBox.Show("Failed to Open the Languages file");
                }
        }


        public Control[] myControls = new Control[1024];
        public Panel[] myPanels = new Panel[64];
        public string[] myPanelLang = new string[64];


        public void BuildTreeList()
		{
            int level1node = -1;
            int level2node = -1;
            string SelectedNodeTag = "";

            ShowPageTitles();

            try
            {
                SelectedNodeTag = treeViewMain.SelectedNode.Tag.ToString();
            }
            catch
            {
            }

            for (int j = 0; j < treeViewMain.Nodes.Count; j++)
            {
                for (int k = 0; k < treeViewMain.Nodes[j].Nodes.Count; k++)
                {
                    for (int l = 0; l < treeViewMain.Nodes[j].Nodes[k].Nodes.Count; l++)
                    {
                        treeViewMain.Nodes[j].Nodes[k].Nodes.Clear();
                    }
                    treeViewMain.Nodes[j].Nodes.Clear();
                }
                treeViewMain.Nodes.Clear();
            }

            for (int i = 0; i < _common._config.NumPages; i++)
            {
                if (!_common._config.PageList[i].ExpertMode.Contains(_common.LoginMode))
                    continue;

                if (_common._config.PageList[i].Level == 1)
                {
                    TreeNode tempNode = treeViewMain.Nodes[level1node].Nodes.Add(_common._config.PageList[i].Title);
                    tempNode.Tag = _common._config.PageList[i].PageID;
                    tempNode.ImageIndex = _common._config.PageList[i].ID;
                    tempNode.SelectedImageIndex = _common._config.PageList[i].ID;
                    if (tempNode.Tag.ToString() == SelectedNodeTag)
                    {
                        treeViewMain.SelectedNode = tempNode;
                    }

                    level2node++;
                }
                else if (_common._config.PageList[i].Level == 2)
                {
                    TreeNode tempNode = treeViewMain.Nodes[level1node].Nodes[level2node].Nodes.Add(_common._config.PageList[i].Title);
                    tempNode.Tag = _common._config.PageList[i].PageID;
                    tempNode.ImageIndex = _common._config.PageList[i].ID;
                    tempNode.SelectedImageIndex = _common._config.PageList[i].ID;
                    if (tempNode.Tag.ToString() == SelectedNodeTag)
                    {
                        treeViewMain.SelectedNode = tempNode;
                    }
                }
                else
                {
                    level1node++;
                    level2node = -1;

                    TreeNode tempNode = treeViewMain.Nodes.Add(_common._config.PageList[i].Title);
                    tempNode.ImageIndex = _common._config.PageList[i].ID;
                    tempNode.SelectedImageIndex = _common._config.PageList[i].ID;
                    tempNode.Tag = _common._config.PageList[i].PageID;
                    if (tempNode.Tag.ToString() == SelectedNodeTag)
                    {
                        treeViewMain.SelectedNode = tempNode;
                    }
                }
            }
            treeViewMain.ExpandAll();			
		}

        private void treeViewMain_AfterSelect(object sender, TreeViewEventArgs e)
        {
            int id = int.Parse(treeViewMain.SelectedNode.Tag.ToString());
            ShowPage(id);
            ShowPageTitles();

            if (_common._monitor.FrontPanelFound && _common.RefreshPagesOnChange)
            {
                RefreshPage("ignorecheckbox");
            }

        }
        public void ShowPage()
        {
            ShowPage(lastPageID);
            ShowPageTitles();
        }

        /// <summary>
        /// Selects the page's node in the tree, which shows, titles and reads it (treeViewMain_AfterSelect).
        /// </summary>
        public void SelectPage(string pageID)
        {
            SelectPage(treeViewMain.Nodes, pageID);
        }

        private void SelectPage(TreeNodeCollection nodes, string pageID)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag.ToString() == pageID)
                    treeViewMain.SelectedNode = node;
                SelectPage(node.Nodes, pageID);
            }
        }

        public void ShowPage(int ID)
        {
            TortaRia.PageEntry pe = _common._config.PageEntry[ID];
            GroupBox CurGroup = null;
            TabPage CurTab = null;
            lastPageID = ID;

            bool AutoScanMode = _common.mAutoScan;
            int i;
            int j;
            int k;
            int NumRead;

            lastPageID = ID;
            _common._monitor.lastRead = _common._monitor.LASTREADNEW;
            NumRead =0;


            for (i = 0; i < 64; i++)
            {
                if (myPanels[i] != null)
                    myPanels[i].Visible = false;
            }



            if (myPanels[ID] != null && (string)myPanels[ID].Tag == _common.CurrentLanguage)
            {
                myPanels[ID].Visible = true;
                return;
            }

            if (myPanels[ID] != null)
            {
                treeViewMain.Focus();   // Mono leaves no control focused, and F5 unheard, when the focused one is disposed
                myPanels[ID].Dispose();
                numControls = 0;    // the disposed page's controls leave myControls
                foreach (Control c in myControls)
                    if (c != null && !c.IsDisposed)
                        myControls[numControls++] = c;
                Array.Clear(myControls, numControls, myControls.Length - numControls);
            }
            myPanels[ID] = new Panel();
            myPanels[ID].Tag = _common.CurrentLanguage;
            myPanels[ID].Left = 0;
            myPanels[ID].Top = 0;
            myPanels[ID].Width = panelMain.Width;
            myPanels[ID].Height = panelMain.Height;
            myPanels[ID].Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            myPanels[ID].AutoScroll = true;
            panelMain.Controls.Add(myPanels[ID]);

            myPanels[ID].Scroll += new ScrollEventHandler(panelMain_Scroll);

            if (pe.Controls == null)
                return;

            for (i = 0; i < 256; i++)
            {
                if (pe.Controls[i].Type == null) break;

                if (AutoScanMode)
                {
                    if (_common._monitor.lastRead == _common._monitor.LASTREADNEW)
                    {
                        NumRead = 0;
                        _common.mAutoScan = true;
                    }
                    else if (_common._monitor.lastRead == _common._monitor.LASTREADSUCCESS)
                    {
                        _common.mAutoScan = true;
                        NumRead++;
                    }
                    else
                    {
                        if (NumRead == 0)
                            _common.mAutoScan = false;
                    }
                }

                switch (pe.Controls[i].Type)
                {
                    case "MonitorMain":
                        myControls[numControls] = new MonitorMain(_common, myPanels[ID], pe.Controls[i]);
                        numControls++;
                        break;
                    case "DPHRTCControl":
                        if (CurTab != null)
                        {
                            if (CurGroup != null)
                                myControls[numControls] = new DPHRTCControl(_common, CurGroup, pe.Controls[i]);
                            else
                                myControls[numControls] = new DPHRTCControl(_common, CurTab, pe.Controls[i]);
                        }
                        else if (CurGroup != null)
                            myControls[numControls] = new DPHRTCControl(_common, CurGroup, pe.Controls[i]);
                        else
                            myControls[numControls] = new DPHRTCControl(_common, myPanels[ID], pe.Controls[i]);
                        numControls++;
                        break;
                    case "RENVELINTimeControl":
                        if (CurTab != null)
                        {
                            if (CurGroup != null)
                                myControls[numControls] = new RENVELINTimeControl(_common, CurGroup, pe.Controls[i]);
                            else
                                myControls[numControls] = new RENVELINTimeControl(_common, CurTab, pe.Controls[i]);
                        }
                        else if (CurGroup != null)
                            myControls[numControls] = new RENVELINTimeControl(_common, CurGroup, pe.Controls[i]);
                        else
                            myControls[numControls] = new RENVELINTimeControl(_common, myPanels[ID], pe.Controls[i]);
                        numControls++;
                        break;
                    case "RENVELINSerialInterface":
                        if (CurTab != null)
                        {
                            if (CurGroup != null)
                                myControls[numControls] = new RENVELINSerialInterface(_common, CurGroup, pe.Controls[i]);
                            else
                                myControls[numControls] = new RENVELINSerialInterface(_common, CurTab, pe.Controls[i]);
                        }
                        else if (CurGroup != null)
                            myControls[numControls] = new RENVELINSerialInterface(_common, CurGroup, pe.Controls[i]);
                        else
                            myControls[numControls] = new RENVELINSerialInterface(_common, myPanels[ID], pe.Controls[i]);
                        numControls++;
                        break;
                    case "RENVELINTextEdit":
                        if (CurTab != null)
                        {
                            if (CurGroup != null)
                                myControls[numControls] = new RENVELINTextEdit(_common, CurGroup, pe.Controls[i]);
                            else
                                myControls[numControls] = new RENVELINTextEdit(_common, CurTab, pe.Controls[i]);
                        }
                        else if (CurGroup != null)
                            myControls[numControls] = new RENVELINTextEdit(_common, CurGroup, pe.Controls[i]);
                        else
                            myControls[numControls] = new RENVELINTextEdit(_common, myPanels[ID], pe.Controls[i]);
                        numControls++;
                        break;
                    case "RENVELINCheckBox":
                        if (CurTab != null)
                        {
                            if (CurGroup != null)
                                myControls[numControls] = new RENVELINCheckBox(_common, CurGroup, pe.Controls[i]);
                            else
                                myControls[numControls] = new RENVELINCheckBox(_common, CurTab, pe.Controls[i]);
                        }
                        else if (CurGroup != null)
                            myControls[numControls] = new RENVELINCheckBox(_common, CurGroup, pe.Controls[i]);
                        else
                            myControls[numControls] = new RENVELINCheckBox(_common, myPanels[ID], pe.Controls[i]);
                        numControls++;
                        break;
                    case "RENVELINCheckedListBox":
                        if (CurTab != null)
                        {
                            if (CurGroup != null)
                                myControls[numControls] = new RENVELINCheckedListBox(_common, CurGroup, pe.Controls[i]);
                            else
                                myControls[numControls] = new RENVELINCheckedListBox(_common, CurTab, pe.Controls[i]);
                        }
                        else if (CurGroup != null)
                            myControls[numControls] = new RENVELINCheckedListBox(_common, CurGroup, pe.Controls[i]);
                        else
                            myControls[numControls] = new RENVELINCheckedListBox(_common, myPanels[ID], pe.Controls[i]);
                        numControls++;
                        break;
                    case "RENVELINButton":
                        if (CurTab != null)
                        {
                            if (CurGroup != null)
                                myControls[numControls] = new RENVELINButton(_common, CurGroup, pe.Controls[i]);
                            else
                                myControls[numControls] = new RENVELINButton(_common, CurTab, pe.Controls[i]);
                        }
                        else if (CurGroup != null)
                            myControls[numControls] = new RENVELINButton(_common, CurGroup, pe.Controls[i]);
                        else
                            myControls[numControls] = new RENVELINButton(_common, myPanels[ID], pe.Controls[i]);
                        numControls++;
                        break;
                    case "RENVELINPrevNext":
                        if (CurTab != null)
                        {
                            if (CurGroup != null)
                                myControls[numControls] = new RENVELINPrevNext(_common, CurGroup, pe.Controls[i]);
                            else
                                myControls[numControls] = new RENVELINPrevNext(_common, CurTab, pe.Controls[i]);
                        }
                        else if (CurGroup != null)
                            myControls[numControls] = new RENVELINPrevNext(_common, CurGroup, pe.Controls[i]);
                        else
                            myControls[numControls] = new RENVELINPrevNext(_common, myPanels[ID], pe.Controls[i]);
                        numControls++;
                        break;
                    case "RENVELINComboBox":
                        if (CurTab != null)
                        {
                            if (CurGroup != null)
                                myControls[numControls] = new RENVELINComboBox(_common, CurGroup, pe.Controls[i]);
                            else
                                myControls[numControls] = new RENVELINComboBox(_common, CurTab, pe.Controls[i]);
                        }
                        else if (CurGroup != null)
                            myControls[numControls] = new RENVELINComboBox(_common, CurGroup, pe.Controls[i]);
                        else
                            myControls[numControls] = new RENVELINComboBox(_common, myPanels[ID], pe.Controls[i]);
                        numControls++;
                        break;
                    case "[GroupBox]":
                        _common._monitor.lastRead = _common._monitor.LASTREADNEW;
                        if (CurTab != null)
                            myControls[numControls] = new RENVELINGroupBox(_common, CurTab, pe.Controls[i], out CurGroup);
                        else
                            myControls[numControls] = new RENVELINGroupBox(_common, myPanels[ID], pe.Controls[i], out CurGroup);
                        numControls++;
                        break;
                    case "Trans":
                        for (j = 0; j < myPanels[ID].Controls.Count; j++)
                        {
                            for (k = 0; k < myPanels[ID].Controls[j].Controls.Count; k++)
                            {
                                if (myPanels[ID].Controls[j].Controls[k].Name == pe.Controls[i].String1)
                                    myPanels[ID].Controls[j].Controls[k].Text = pe.Controls[i].Var;
                            }
                            if (myPanels[ID].Controls[j].Name == pe.Controls[i].String1)
                                myPanels[ID].Controls[j].Text = pe.Controls[i].Var;
                        }
                        break;
                    case "[End GroupBox]":
                        CurGroup = null;
                        break;
                    case "[TabControl]":
                        myControls[numControls] = new RENVELINTabControl(_common, myPanels[ID], pe.Controls[i],out CurTab);
                        numControls++;
                        break;
                    case "[NewPage TabControl]":
                        if (CurTab != null)
                        {
                            RENVELINTabControl.AddPage(pe.Controls[i], ref CurTab);
                        }
                        break;
                    case "[End TabControl]":
                        CurTab = null;
                        break;
                    case "Alarms":
                        if (CurTab != null)
                        {
                            if (CurGroup != null)
                                myControls[numControls] = new Alarms(_common, CurGroup, pe.Controls[i]);
                            else
                                myControls[numControls] = new Alarms(_common, CurTab, pe.Controls[i]);
                        }
                        else if (CurGroup != null)
                            myControls[numControls] = new Alarms(_common, CurGroup, pe.Controls[i]);
                        else
                            myControls[numControls] = new Alarms(_common, myPanels[ID], pe.Controls[i]);
                        numControls++;
                        break;
                    case "DebugVariable":
                        if (CurTab != null)
                        {
                            if (CurGroup != null)
                                myControls[numControls] = new DebugVariable(_common, CurGroup, pe.Controls[i]);
                            else
                                myControls[numControls] = new DebugVariable(_common, CurTab, pe.Controls[i]);
                        }
                        else if (CurGroup != null)
                            myControls[numControls] = new DebugVariable(_common, CurGroup, pe.Controls[i]);
                        else
                            myControls[numControls] = new DebugVariable(_common, myPanels[ID], pe.Controls[i]);
                        numControls++;
                        break;
                    case "LargeVariable":
                        if (CurTab != null)
                        {
                            if (CurGroup != null)
                                myControls[numControls] = new LargeVariable(_common, CurGroup, pe.Controls[i]);
                            else
                                myControls[numControls] = new LargeVariable(_common, CurTab, pe.Controls[i]);
                        }
                        else if (CurGroup != null)
                            myControls[numControls] = new LargeVariable(_common, CurGroup, pe.Controls[i]);
                        else
                            myControls[numControls] = new LargeVariable(_common, myPanels[ID], pe.Controls[i]);
                        numControls++;
                        break;
                    case "RENVELINCustomButton":
                        if (CurTab != null)
                        {
                            if (CurGroup != null)
                                myControls[numControls] = new RENVELINCustomButton(_common, CurGroup, pe.Controls[i]);
                            else
                                myControls[numControls] = new RENVELINCustomButton(_common, CurTab, pe.Controls[i]);
                        }
                        else if (CurGroup != null)
                            myControls[numControls] = new RENVELINCustomButton(_common, CurGroup, pe.Controls[i]);
                        else
                            myControls[numControls] = new RENVELINCustomButton(_common, myPanels[ID], pe.Controls[i]);
                        numControls++;
                        break;
                    case "TestingControl":
                        if (CurTab != null)
                        {
                            if (CurGroup != null)
                                myControls[numControls] = new TestingControl(_common, CurGroup,  pe.Controls[i]);
                            else
                                myControls[numControls] = new TestingControl(_common, CurTab, pe.Controls[i]);
                        }
                        else if (CurGroup != null)
                            myControls[numControls] = new TestingControl(_common, CurGroup, pe.Controls[i]);
                        else
                            myControls[numControls] = new TestingControl(_common, myPanels[ID], pe.Controls[i]);
                        numControls++;
                        break;
                    case "WiFi":
                        if (CurTab != null)
                        {
                            if (CurGroup != null)
                                myControls[numControls] = new WiFi(_common, CurGroup, pe.Controls[i]);
                            else
                                myControls[numControls] = new WiFi(_common, CurTab, pe.Controls[i]);
                        }
                        else if (CurGroup != null)
                            myControls[numControls] = new WiFi(_common, CurGroup, pe.Controls[i]);
                        else
                            myControls[numControls] = new WiFi(_common, myPanels[ID], pe.Controls[i]);
                        numControls++;
                        break;
                    case "WiFi2":
                        if (CurTab != null)
                        {
                            if (CurGroup != null)
                                myControls[numControls] = new WiFi2(_common, CurGroup, pe.Controls[i]);
                            else
                                myControls[numControls] = new WiFi2(_common, CurTab, pe.Controls[i]);
                        }
                        else if (CurGroup != null)
                            myControls[numControls] = new WiFi2(_common, CurGroup, pe.Controls[i]);
                        else
                            myControls[numControls] = new WiFi2(_common, myPanels[ID], pe.Controls[i]);
                        numControls++;
                        break;
                    case "TimeZoneControl":
                        if (CurTab != null)
                        {
                            if (CurGroup != null)
                                myControls[numControls] = new TimeZoneControl(_common, CurGroup, pe.Controls[i]);
                            else
                                myControls[numControls] = new TimeZoneControl(_common, CurTab, pe.Controls[i]);
                        }
                        else if (CurGroup != null)
                            myControls[numControls] = new TimeZoneControl(_common, CurGroup, pe.Controls[i]);
                        else
                            myControls[numControls] = new TimeZoneControl(_common, myPanels[ID], pe.Controls[i]);
                        numControls++;
                        break;
                    case "GridSettings":
                        if (CurTab != null)
                        {
                            if (CurGroup != null)
                                myControls[numControls] = new GridSettings(_common, CurGroup, pe.Controls[i]);
                            else
                                myControls[numControls] = new GridSettings(_common, CurTab, pe.Controls[i]);
                        }
                        else if (CurGroup != null)
                            myControls[numControls] = new GridSettings(_common, CurGroup, pe.Controls[i]);
                        else
                            myControls[numControls] = new GridSettings(_common, myPanels[ID], pe.Controls[i]);
                        numControls++;
                        break;
                    case "ViewLog":
                        if (CurTab != null)
                        {
                            if (CurGroup != null)
                                myControls[numControls] = new ViewLog(_common, CurGroup, pe.Controls[i]);
                            else
                                myControls[numControls] = new ViewLog(_common, CurTab, pe.Controls[i]);
                        }
                        else if (CurGroup != null)
                            myControls[numControls] = new ViewLog(_common, CurGroup, pe.Controls[i]);
                        else
                            myControls[numControls] = new ViewLog(_common, myPanels[ID], pe.Controls[i]);
                        numControls++;
                        break;
                    case "FlashReadWrite":
                        if (CurTab != null)
                        {
                            if (CurGroup != null)
                                myControls[numControls] = new FlashReadWrite(_common, CurGroup, pe.Controls[i]);
                            else
                                myControls[numControls] = new FlashReadWrite(_common, CurTab, pe.Controls[i]);
                        }
                        else if (CurGroup != null)
                            myControls[numControls] = new FlashReadWrite(_common, CurGroup, pe.Controls[i]);
                        else
                            myControls[numControls] = new FlashReadWrite(_common, myPanels[ID], pe.Controls[i]);
                        numControls++;
                        break;
                    case "SerialLogging":
                        if (CurTab != null)
                        {
                            if (CurGroup != null)
                                myControls[numControls] = new SerialLogging(_common, CurGroup, pe.Controls[i]);
                            else
                                myControls[numControls] = new SerialLogging(_common, CurTab, pe.Controls[i]);
                        }
                        else if (CurGroup != null)
                            myControls[numControls] = new SerialLogging(_common, CurGroup, pe.Controls[i]);
                        else
                            myControls[numControls] = new SerialLogging(_common, myPanels[ID], pe.Controls[i]);
                        numControls++;
                        break;
                    case "CopyFPVars":
                        if (CurTab != null)
                        {
                            if (CurGroup != null)
                                myControls[numControls] = new CopyFPVars(_common, CurGroup, pe.Controls[i]);
                            else
                                myControls[numControls] = new CopyFPVars(_common, CurTab, pe.Controls[i]);
                        }
                        else if (CurGroup != null)
                            myControls[numControls] = new CopyFPVars(_common, CurGroup, pe.Controls[i]);
                        else
                            myControls[numControls] = new CopyFPVars(_common, myPanels[ID], pe.Controls[i]);
                        numControls++;
                        break;
                    case "Bootloader":
                        if (CurTab != null)
                        {
                            if (CurGroup != null)
                                myControls[numControls] = new Bootloader(_common, CurGroup, pe.Controls[i]);
                            else
                                myControls[numControls] = new Bootloader(_common, CurTab, pe.Controls[i]);
                        }
                        else if (CurGroup != null)
                            myControls[numControls] = new Bootloader(_common, CurGroup, pe.Controls[i]);
                        else
                            myControls[numControls] = new Bootloader(_common, myPanels[ID], pe.Controls[i]);
                        numControls++;
                        break;
                case "WiFiBootloader":
                        if (CurTab != null)
                        {
                            if (CurGroup != null)
                                myControls[numControls] = new WiFiBootloader(_common, CurGroup, pe.Controls[i]);
                            else
                                myControls[numControls] = new WiFiBootloader(_common, CurTab, pe.Controls[i]);
                        }
                        else if (CurGroup != null)
                            myControls[numControls] = new WiFiBootloader(_common, CurGroup, pe.Controls[i]);
                        else
                            myControls[numControls] = new WiFiBootloader(_common, myPanels[ID], pe.Controls[i]);
                        numControls++;
                        break;
                    case "RFTest":
                        if (CurTab != null)
                        {
                            if (CurGroup != null)
                                myControls[numControls] = new RFTest(_common, CurGroup, pe.Controls[i]);
                            else
                                myControls[numControls] = new RFTest(_common, CurTab, pe.Controls[i]);
                        }
                        else if (CurGroup != null)
                            myControls[numControls] = new RFTest(_common, CurGroup, pe.Controls[i]);
                        else
                            myControls[numControls] = new RFTest(_common, myPanels[ID], pe.Controls[i]);
                        numControls++;
                        break;
                    case "EarthFuse":
                        if (CurTab != null)
                        {
                            if (CurGroup != null)
                                myControls[numControls] = new EarthFuse(_common, CurGroup, pe.Controls[i]);
                            else
                                myControls[numControls] = new EarthFuse(_common, CurTab, pe.Controls[i]);
                        }
                        else if (CurGroup != null)
                            myControls[numControls] = new EarthFuse(_common, CurGroup, pe.Controls[i]);
                        else
                            myControls[numControls] = new EarthFuse(_common, myPanels[ID], pe.Controls[i]);
                        numControls++;
                        break;
                    case "dependantVar":
                        if (CurTab != null)
                        {
                            if (CurGroup != null)
                                myControls[numControls] = new dependantVar(_common, CurGroup, pe.Controls[i]);
                            else
                                myControls[numControls] = new dependantVar(_common, CurTab, pe.Controls[i]);
                        }
                        else if (CurGroup != null)
                            myControls[numControls] = new dependantVar(_common, CurGroup, pe.Controls[i]);
                        else
                            myControls[numControls] = new dependantVar(_common, myPanels[ID], pe.Controls[i]);
                        numControls++;
                        break;
                }
            }
            ShowPageTitles();

            if (Size != defaultMainApp.Size)
            {
                this.MainApp_Resize(this, new EventArgs());
            }
            _common.mAutoScan = AutoScanMode;
        }

        public void ShowPageTitles()
        {
            try
            {
                int id = int.Parse(treeViewMain.SelectedNode.Tag.ToString()); 
                
                _common.ShowStatusMessage("Information");

                string Title = "";
                string Title1 = "";
                string Title2 = "";
                string ProdVersion = Application.ProductVersion;
                ProdVersion = ProdVersion.Substring(0, ProdVersion.LastIndexOf('.'));
                ProdVersion = ProdVersion.Substring(0, ProdVersion.LastIndexOf('.'));

                for (int i = 0; i < _common._config.NumPages; i++)
                {
                    if (_common._config.PageList[i].Level == 1)
                    {
                        Title1 = _common._config.PageList[i].Title;
                        Title2 = "";
                    }
                    else if (_common._config.PageList[i].Level == 2)
                        Title2 = _common._config.PageList[i].Title;
                    else
                    {
                        Title = _common._config.PageList[i].Title;
                        Title1 = "";
                        Title2 = "";
                    }

                    if (_common._config.PageList[i].PageID == id.ToString())
                        break;
                }
                if (Title2 == "" && Title1 == "")
                    this.Text = this._common.MonitorDescription + " V" + ProdVersion + " - " + Title;
                else if (Title2 == "")
                    this.Text = this._common.MonitorDescription + " V" + ProdVersion + " - " + Title + " - " + Title1;
                else
                    this.Text = this._common.MonitorDescription + " V" + ProdVersion + " - " + Title + " - " + Title1 + " - " + Title2;
            }
            catch{};
            this.Update();
        }
        private void panelMain_Resize(object sender, EventArgs e)
        {
            panelMain.Refresh();
        }

        private void ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem TS = (ToolStripMenuItem)sender;

            try
            {
                string DescriptionPath = Application.StartupPath + "\\" + (string)(TS.Tag) + "\\Devices.txt";
                int cnt = 0;
                string type = "";
                string descr = "";
                string[] descriptions = new string[32];
                string[] types = new string[32];
                using (StreamReader SR = new StreamReader(DescriptionPath))
                while (!SR.EndOfStream)
                {
                    string ws = SR.ReadLine();
                    string[] tabs = ws.Split('\t');
                    descriptions[cnt] = tabs[0];
                    types[cnt] = tabs[1];
                    if (type == "" )
                        if (types[cnt] == "Installer")
                        {
                            type = types[cnt];
                            descr = descriptions[cnt];
                        }

                    foreach (string arg in Environment.GetCommandLineArgs())
                    {
                        if (arg.ToUpper().Contains("-" + types[cnt].ToUpper()))
                        {
                            type = types[cnt];
                            descr = descriptions[cnt];
                        }
                    }

                    if (type == "")
                    {
                        type = "Installer";
                        descr = "Solar Installation Utility";
                    }

                    cnt++;
                }
                Solar_Installer.Properties.Settings.Default.MonitorDescription = descr;
                Solar_Installer.Properties.Settings.Default.MonitorType = type;
                _common.MonitorType = type;
                _common.MonitorDescription = descr;
            }
            catch
            {
                MessageBox.Show("Failed to find 'Devices.txt' File");
            }
            Solar_Installer.Properties.Settings.Default.Save();
            _common.SetLanguage((string)TS.Tag);

            toolStripDropDownButton1.Text = TS.Text;

            SettoolStripStatusLabel1Text(_common._config.getStatusMessage("Information"));
        }

 
        public void ShowMessage(string Message)
        {
            SettoolStripStatusLabel1Text(Message);
            startMessageDecay(20);
            this.Update();
        }

        public void ShowMessage(string Message, int Percentage)
        {
            try
            {
                SettoolStripStatusLabel1Text(Message);
                this.toolStripProgressBar1.Value = Percentage;
                startMessageDecay(20);
            }
            catch{};
            this.Update();
        }

        public void SetScanningIndicatorState(int state, int mask )
        {
            if (state == ScanningState_Active)
            {
                this.ScanningState |= mask;
            }
            else if (state == ScanningState_Error )
            {
                this.ScanningState &= ~mask;
                toolStripStatusLabel_ScanningActive.ForeColor = Color.Red;
                toolStripStatusLabel_ScanningActive.Text = "Scanning Error";
                return;
            }
            else
            {
                this.ScanningState &= ~mask;
            }

            if (ScanningState > ScanningState_Idle)
            {
                toolStripStatusLabel_ScanningActive.ForeColor = this.ForeColor;
                toolStripStatusLabel_ScanningActive.Text = "Scanning Active";
            }
            else
            {
                toolStripStatusLabel_ScanningActive.Text = "";
            }
        }

        int MessageDecay;
        public void startMessageDecay(int amount)
        {
            this.timer1.Enabled = true;
            MessageDecay = amount;

            
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            MessageDecay--;
            if (MessageDecay <= 0)
            {
                SettoolStripStatusLabel1Text(_common._config.getStatusMessage("Information"));
                this.toolStripProgressBar1.Value = 0;
                this.timer1.Enabled = false;
                this.Update();
            }
        }

        private void SettoolStripStatusLabel1Text(String StatusText)
        {
            Point p = myPanels[lastPageID].AutoScrollPosition;
            Point pAutoScrollPosition = new System.Drawing.Point(Math.Abs(p.X),
            Math.Abs(myPanels[lastPageID].AutoScrollPosition.Y));
            this.toolStripStatusLabel1.Text = StatusText;
            myPanels[lastPageID].AutoScrollPosition = pAutoScrollPosition;
        }

        public void RefreshAllPages()
        {
            int page = lastPageID;
            for (int i = 0; i < _common._config.NumPages; i++)
            {
                if (_common._config.PageList[i].ExpertMode.Contains("R"))
                {
                    ShowPage(int.Parse(_common._config.PageList[i].PageID));
                    RefreshPage(int.Parse(_common._config.PageList[i].PageID));
                }
            }
            ShowPage(page);
            panelMain.Visible = true;
        }
        public void RefreshPage(string mode)
        {
            RefreshPage(lastPageID,mode);
        }

        public void RefreshPage()
        {
            RefreshPage(lastPageID);
        }
        public void RefreshPage(int ID)
        {
            RefreshPage(ID,"");
        }
        public void RefreshPage(int ID, string mode)
        {
            for (int i = 0; i < myPanels[ID].Controls.Count; i++)
            {
                Application.DoEvents();
                
                if (myPanels[ID].Visible == false)
                    return;
                

                if (myPanels[ID].Controls[i].Visible == false)
                    continue;

                switch (myPanels[ID].Controls[i].Name)
                {
                    case "RENVELINTextEdit":
                        ((RENVELINTextEdit)myPanels[ID].Controls[i]).RefreshControl(mode);
                        break;
                    case "RENVELINTimeControl":
                        ((RENVELINTimeControl)(myPanels[ID].Controls[i])).RefreshControl(mode);
                        break;
                    case "RENVELINCheckBox":
                        ((RENVELINCheckBox)myPanels[ID].Controls[i]).RefreshControl(mode);
                        break;
                    case "RENVELINCheckedListBox":
                        ((RENVELINCheckedListBox)myPanels[ID].Controls[i]).RefreshControl(mode);
                        break;
                    case "RENVELINComboBox":
                        ((RENVELINComboBox)myPanels[ID].Controls[i]).RefreshControl(mode);
                        break;
                    case "RENVELINGroupBox":
                        ((RENVELINGroupBox)myPanels[ID].Controls[i]).RefreshControl(mode);
                        break;
                    case "RENVELINTabControl":
                        ((RENVELINTabControl)myPanels[ID].Controls[i]).RefreshControl(mode);
                        break;
                    case "Alarms":
                        ((Alarms)myPanels[ID].Controls[i]).RefreshControl(mode);
                        break;
                    case "LargeVariable":
                        ((LargeVariable)myPanels[ID].Controls[i]).RefreshControl(mode);
                        break;
                    case "DPHRTCControl":
                        ((DPHRTCControl)myPanels[ID].Controls[i]).RefreshControl(mode);
                        break;
                    case "WiFi":
                        ((WiFi)myPanels[ID].Controls[i]).RefreshControl(mode);
                        break;
                    case "WiFi2":
                        ((WiFi2)myPanels[ID].Controls[i]).RefreshControl(mode);
                        break;
                    case "TimeZoneControl":
                        ((TimeZoneControl)myPanels[ID].Controls[i]).RefreshControl(mode);
                        break;
                    case "GridSettings":
                        ((GridSettings)myPanels[ID].Controls[i]).RefreshControl(mode);
                        break;
                    case "ViewLog":
                        ((ViewLog)myPanels[ID].Controls[i]).RefreshControl(mode);
                        break;
                    case "FlashReadWrite":
                        ((FlashReadWrite)myPanels[ID].Controls[i]).RefreshControl(mode);
                        break;
                    case "CopyFPVars":
                        ((CopyFPVars)myPanels[ID].Controls[i]).RefreshControl(mode);
                        break;
                    case "EarthFuse":
                        ((EarthFuse)myPanels[ID].Controls[i]).RefreshControl(mode);
                        break;
                    case "dependantVar":
                        ((dependantVar)myPanels[ID].Controls[i]).RefreshControl(mode);
                        break;

                }
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Activate();
            if (aboutD == null || aboutD.IsDisposed)
            {
                aboutD = new AboutBox1(_common);
            }
            aboutD.Show();
        }

        private void toolStripStatusLabel_Offline_DoubleClick(object sender, System.EventArgs e)
        {
            OfflineState = !OfflineState;
        }

        public int HidePanel()
        {
            panelMain.Visible = false;
            return lastPageID;
        }

        public void ShowPanel(int restore_page_id)
        {
            panelMain.Visible = true;
            ShowPage(restore_page_id);
        }

        private void panelMain_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {

        }


        
        
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainApp));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Node1");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Node2");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Node0", new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2});
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loginToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.loginToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.normalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.customerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.expertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changePasswordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changePasswordNormalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changePasswordCustomerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.中文ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_Offline = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_ScanningActive = new System.Windows.Forms.ToolStripStatusLabel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panelMain = new System.Windows.Forms.Panel();
            this.treeViewMain = new System.Windows.Forms.TreeView();
            this.contextMenuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.loginToolStripMenuItem1,
            this.loginToolStripMenuItem,
            this.changePasswordToolStripMenuItem,
            this.logoutToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(169, 114);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // loginToolStripMenuItem1
            // 
            this.loginToolStripMenuItem1.Name = "loginToolStripMenuItem1";
            this.loginToolStripMenuItem1.Size = new System.Drawing.Size(168, 22);
            this.loginToolStripMenuItem1.Text = "Login";
            this.loginToolStripMenuItem1.Click += new System.EventHandler(this.loginToolStripMenuItem1_Click);
            // 
            // loginToolStripMenuItem
            // 
            this.loginToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.normalToolStripMenuItem,
            this.customerToolStripMenuItem,
            this.expertToolStripMenuItem});
            this.loginToolStripMenuItem.Name = "loginToolStripMenuItem";
            this.loginToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.loginToolStripMenuItem.Text = "Login As";
            // 
            // normalToolStripMenuItem
            // 
            this.normalToolStripMenuItem.Checked = true;
            this.normalToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.normalToolStripMenuItem.Name = "normalToolStripMenuItem";
            this.normalToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.normalToolStripMenuItem.Text = "Normal";
            this.normalToolStripMenuItem.Click += new System.EventHandler(this.normalToolStripMenuItem_Click);
            // 
            // customerToolStripMenuItem
            // 
            this.customerToolStripMenuItem.Name = "customerToolStripMenuItem";
            this.customerToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.customerToolStripMenuItem.Text = "Customer";
            this.customerToolStripMenuItem.Click += new System.EventHandler(this.customerToolStripMenuItem_Click);
            // 
            // expertToolStripMenuItem
            // 
            this.expertToolStripMenuItem.Name = "expertToolStripMenuItem";
            this.expertToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.expertToolStripMenuItem.Text = "Expert";
            this.expertToolStripMenuItem.Click += new System.EventHandler(this.expertToolStripMenuItem_Click);
            // 
            // changePasswordToolStripMenuItem
            // 
            this.changePasswordToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.changePasswordNormalToolStripMenuItem,
            this.changePasswordCustomerToolStripMenuItem});
            this.changePasswordToolStripMenuItem.Name = "changePasswordToolStripMenuItem";
            this.changePasswordToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.changePasswordToolStripMenuItem.Text = "Change Password";
            // 
            // changePasswordNormalToolStripMenuItem
            // 
            this.changePasswordNormalToolStripMenuItem.Enabled = false;
            this.changePasswordNormalToolStripMenuItem.Name = "changePasswordNormalToolStripMenuItem";
            this.changePasswordNormalToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.changePasswordNormalToolStripMenuItem.Text = "Normal";
            this.changePasswordNormalToolStripMenuItem.Click += new System.EventHandler(this.changePasswordNormalToolStripMenuItem_Click);
            // 
            // changePasswordCustomerToolStripMenuItem
            // 
            this.changePasswordCustomerToolStripMenuItem.Enabled = false;
            this.changePasswordCustomerToolStripMenuItem.Name = "changePasswordCustomerToolStripMenuItem";
            this.changePasswordCustomerToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.changePasswordCustomerToolStripMenuItem.Text = "Customer";
            this.changePasswordCustomerToolStripMenuItem.Click += new System.EventHandler(this.changePasswordCustomerToolStripMenuItem_Click);
            // 
            // logoutToolStripMenuItem
            // 
            this.logoutToolStripMenuItem.Enabled = false;
            this.logoutToolStripMenuItem.Name = "logoutToolStripMenuItem";
            this.logoutToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.logoutToolStripMenuItem.Text = "Logout";
            this.logoutToolStripMenuItem.Click += new System.EventHandler(this.logoutToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButton1,
            this.toolStripProgressBar1,
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2,
            this.toolStripStatusLabel_Offline,
            this.toolStripStatusLabel_ScanningActive});
            this.statusStrip1.Location = new System.Drawing.Point(0, 673);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 12, 0);
            this.statusStrip1.ShowItemToolTips = true;
            this.statusStrip1.Size = new System.Drawing.Size(1008, 24);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 214;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.中文ToolStripMenuItem,
            this.englishToolStripMenuItem});
            this.toolStripDropDownButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripDropDownButton1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(115)))), ((int)(((byte)(161)))), ((int)(((byte)(63)))));
            this.toolStripDropDownButton1.Image = global::Solar_Installer.Properties.Resources.globe2;
            this.toolStripDropDownButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Margin = new System.Windows.Forms.Padding(20, 2, 0, 0);
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(79, 22);
            this.toolStripDropDownButton1.Text = "English";
            // 
            // 中文ToolStripMenuItem
            // 
            this.中文ToolStripMenuItem.Name = "中文ToolStripMenuItem";
            this.中文ToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
            this.中文ToolStripMenuItem.Text = "中文";
            // 
            // englishToolStripMenuItem
            // 
            this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
            this.englishToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
            this.englishToolStripMenuItem.Text = "English";
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Margin = new System.Windows.Forms.Padding(20, 3, 1, 3);
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(86, 18);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.BackColor = System.Drawing.Color.White;
            this.toolStripStatusLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripStatusLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(115)))), ((int)(((byte)(161)))), ((int)(((byte)(63)))));
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(42, 19);
            this.toolStripStatusLabel1.Text = "Ready";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.BackColor = System.Drawing.Color.White;
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(617, 19);
            this.toolStripStatusLabel2.Spring = true;
            // 
            // toolStripStatusLabel_Offline
            // 
            this.toolStripStatusLabel_Offline.AutoSize = false;
            this.toolStripStatusLabel_Offline.BackColor = System.Drawing.Color.White;
            this.toolStripStatusLabel_Offline.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabel_Offline.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.toolStripStatusLabel_Offline.DoubleClickEnabled = true;
            this.toolStripStatusLabel_Offline.Name = "toolStripStatusLabel_Offline";
            this.toolStripStatusLabel_Offline.Size = new System.Drawing.Size(43, 19);
            this.toolStripStatusLabel_Offline.ToolTipText = "Double click here to toggle between Offline and Normal Mode";
            this.toolStripStatusLabel_Offline.DoubleClick += new System.EventHandler(this.toolStripStatusLabel_Offline_DoubleClick);
            // 
            // toolStripStatusLabel_ScanningActive
            // 
            this.toolStripStatusLabel_ScanningActive.AutoSize = false;
            this.toolStripStatusLabel_ScanningActive.BackColor = System.Drawing.Color.White;
            this.toolStripStatusLabel_ScanningActive.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabel_ScanningActive.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.toolStripStatusLabel_ScanningActive.Name = "toolStripStatusLabel_ScanningActive";
            this.toolStripStatusLabel_ScanningActive.Size = new System.Drawing.Size(87, 19);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "house.png");
            this.imageList1.Images.SetKeyName(1, "lightbulb.png");
            this.imageList1.Images.SetKeyName(2, "lightning.png");
            this.imageList1.Images.SetKeyName(3, "computer.png");
            this.imageList1.Images.SetKeyName(4, "calendar_2.png");
            this.imageList1.Images.SetKeyName(5, "clock.png");
            this.imageList1.Images.SetKeyName(6, "error.png");
            this.imageList1.Images.SetKeyName(7, "world.png");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1016, 106);
            this.panel1.TabIndex = 220;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(13, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(373, 93);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // panelMain
            // 
            this.panelMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelMain.AutoScroll = true;
            this.panelMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelMain.Location = new System.Drawing.Point(192, 106);
            this.panelMain.Margin = new System.Windows.Forms.Padding(0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(824, 575);
            this.panelMain.TabIndex = 213;
            this.panelMain.Scroll += new System.Windows.Forms.ScrollEventHandler(this.panelMain_Scroll);
            this.panelMain.Resize += new System.EventHandler(this.panelMain_Resize);
            // 
            // treeViewMain
            // 
            this.treeViewMain.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.treeViewMain.FullRowSelect = true;
            this.treeViewMain.HideSelection = false;
            this.treeViewMain.HotTracking = true;
            this.treeViewMain.Indent = 20;
            this.treeViewMain.ItemHeight = 30;
            this.treeViewMain.Location = new System.Drawing.Point(3, 106);
            this.treeViewMain.Name = "treeViewMain";
            treeNode1.Name = "Node1";
            treeNode1.Text = "Node1";
            treeNode2.Name = "Node2";
            treeNode2.Text = "Node2";
            treeNode3.Name = "Node0";
            treeNode3.Text = "Node0";
            this.treeViewMain.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode3});
            this.treeViewMain.ShowLines = false;
            this.treeViewMain.Size = new System.Drawing.Size(184, 575);
            this.treeViewMain.TabIndex = 1;
            this.treeViewMain.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewMain_AfterSelect);
            // 
            // MainApp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1008, 697);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.treeViewMain);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelMain);
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximumSize = new System.Drawing.Size(1024, 735);
            this.MinimumSize = new System.Drawing.Size(640, 400);
            this.Name = "MainApp";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Solar Configuration";
            this.Load += new System.EventHandler(this.MainApp_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainApp_FormClosing);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainApp_Paint);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainApp_KeyDown);
            this.Resize += new System.EventHandler(this.MainApp_Resize);
            this.contextMenuStrip1.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem 中文ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem englishToolStripMenuItem;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_ScanningActive;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_Offline;
        private System.Windows.Forms.ToolStripMenuItem loginToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem normalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem customerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem expertToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem logoutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem changePasswordToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem changePasswordCustomerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem changePasswordNormalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loginToolStripMenuItem1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.TreeView treeViewMain;
        private System.Windows.Forms.PictureBox pictureBox1;

        private void MainApp_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (ApplicationClosing != null)
                ApplicationClosing();
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity"),
        System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private bool Login(String modeName, String modeKey, bool default_normal, bool default_customer, 
            bool default_expert)
        {
            var loginSuccess = false;
            var password = InputBoxDialog.InputBox("Please enter the password to enable " + modeName +
                " read/write access", "Enter Password", "", true);

            if (password != null)
            {
                if (security.Login(modeName, password))
                {
                    loginSuccess = true;
                    _common.LoginMode = modeKey;
                    ResetTreeview();
                }
                else
                {
                    MessageBox.Show("Login failed.");
                }
            }

            normalToolStripMenuItem.Checked = default_normal;
            customerToolStripMenuItem.Checked = default_customer;
            expertToolStripMenuItem.Checked = default_expert;

            Solar_Installer.Properties.Settings.Default.LoginMode = modeKey;
            Solar_Installer.Properties.Settings.Default.Save();
            return loginSuccess;
        }

        private void changePasswordNormalToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            var currentUser = security.CurrentUser();
            if ((currentUser == "Normal") || (currentUser == "Customer") || (currentUser == "Expert"))
            {
                SetPassword("Normal");
            }
            else
            {
                MessageBox.Show("You don't have permission to change this password.");
            }
        }

        private void changePasswordCustomerToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            var currentUser = security.CurrentUser();
            if ((currentUser == "Customer") || (currentUser == "Expert"))
            {
                SetPassword("Customer");
            }
            else
            {
                MessageBox.Show("You don't have permission to change this password.");
            }
        }

        private void SetPassword(String mode)
        {
            var pwd = InputBoxDialog.InputBox("Enter Password", "Please enter the new password", "", false);
            if (pwd == null)
            {
                return;
            }
            
            var pwd_hash = Security.ComputeHash(pwd);

            switch (mode)
            {
                case "Normal":
                    Solar_Installer.Properties.Settings.Default.pwd1 = pwd_hash;
                    break;
                case "Customer":
                    Solar_Installer.Properties.Settings.Default.pwd2 = pwd_hash;
                    break;
                default:
                    MessageBox.Show("You cannot set a password for the selected mode");
                    return;
            }

            Solar_Installer.Properties.Settings.Default.Save();
        }

        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

            normalToolStripMenuItem.Checked = (Solar_Installer.Properties.Settings.Default.LoginMode == "N");
            customerToolStripMenuItem.Checked = (Solar_Installer.Properties.Settings.Default.LoginMode == "C");
            expertToolStripMenuItem.Checked = (Solar_Installer.Properties.Settings.Default.LoginMode == "X");

            changePasswordCustomerToolStripMenuItem.Enabled = false;
            changePasswordNormalToolStripMenuItem.Enabled = false;
            logoutToolStripMenuItem.Enabled = false;

            switch (Solar_Installer.Properties.Settings.Default.LoginMode)
            {
                case "N":
                    loginToolStripMenuItem1.Text = "Login (Normal)";
                    break;
                case "C":
                    loginToolStripMenuItem1.Text = "Login (Customer)";
                    break;
                case "X":
                    loginToolStripMenuItem1.Text = "Login (Expert)";
                    break;
            }

            var currentUser = security.CurrentUser();
            if (currentUser == "Normal")
            {
                changePasswordNormalToolStripMenuItem.Enabled = true;
                changePasswordCustomerToolStripMenuItem.Enabled = false;
                logoutToolStripMenuItem.Enabled = true;
            }
            else if (currentUser == "Customer")
            {
                changePasswordNormalToolStripMenuItem.Enabled = false;
                changePasswordCustomerToolStripMenuItem.Enabled = true;
                logoutToolStripMenuItem.Enabled = true;
            }
            else if (currentUser == "Expert")
            {
                changePasswordNormalToolStripMenuItem.Enabled = true;
                changePasswordCustomerToolStripMenuItem.Enabled = true;
                logoutToolStripMenuItem.Enabled = true;
            }
        }
        private void normalToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Login("Normal", "N", true, false, false);
        }

        private void customerToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Login("Customer", "C", false, true, false);
        }

        private void expertToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Login("Expert", "X", false, false, true);
        }

        private void logoutToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            security.Login("ReadOnly", "");
            _common.LoginMode = "N";
            ResetTreeview();
        }

        private void loginToolStripMenuItem1_Click(object sender, System.EventArgs e)
        {
            LoginPrompt();
        }

        public bool LoginPrompt()
        {
            var login_success = false;
            switch (Solar_Installer.Properties.Settings.Default.LoginMode)
            {
                case "N":
                    login_success = Login("Normal", "N", true, false, false);
                    break;
                case "C":
                    login_success = Login("Customer", "C", false, true, false);
                    break;
                case "X":
                    login_success = Login("Expert", "X", false, false, true);
                    break;
            }
            return login_success;
        }

        private void ResetTreeview()
        {
            this.BuildTreeList();
        }

        private void MainApp_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                if (ScanningStartStop != null)
                    ScanningStartStop();
            }
        }

        private void MainApp_Paint(object sender, PaintEventArgs e)
        {
            this.Opacity = 100;
        }

        private void button2_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            WindowState = FormWindowState.Minimized;

        }

        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {

        }


        public bool ResetNetworkMicro()
        {
            
            string dataToSend = "";
            dataToSend += (Char)0;
            dataToSend += 'R';
            dataToSend += (Char)0;
            dataToSend += 'E';
            dataToSend += (Char)0;
            dataToSend += 'S';
            dataToSend += (Char)0;
            dataToSend += 'E';
            dataToSend += (Char)0;
            dataToSend += 'T';
                
            if (_common.UnlockFactoryAccess((char)12) == false)
                return false;

            _common._monitor.SendReceiveFrame((char)12, (char)0x00, (char)0x03, "RS", dataToSend);
            

            _common.LockFactoryAccess((char)12);
            return true;
        }

        public void MainApp_Resize(object sender, EventArgs e)
        {
            // Mono's auto-scaling resizes the form inside InitializeComponent, before _common exists.
            if (_common == null) return;
            float fractionMain = (float)defaultPanelMain.Size.Height / (float)(defaultPanelMain.Size.Height+defaultPanel1.Size.Height);
            float OtherSizes = this.Height-(defaultMainApp.Size.Height- defaultPanel1.Size.Height-defaultPanelMain.Size.Height);

            int H = (int)(OtherSizes*fractionMain);

            int Hpanel1 = (int)(OtherSizes - H);

            float fractionPanel1 = (float)(Hpanel1) / (float)defaultPanel1.Size.Height;

            Size S = new Size((int)(fractionPanel1*defaultPicBox1.Size.Width),
                    (int)(fractionPanel1*defaultPicBox1.Size.Height));
            pictureBox1.Size = S;
            int x = (int)(defaultPicBox1.Location.X * fractionPanel1);
            int y = (int)(defaultPicBox1.Location.Y * fractionPanel1);
            Point L = new Point(x, y);
            pictureBox1.Location = L;

            SizeF scaleFactor;
            S = new Size(this.Size.Width, Hpanel1);
            panel1.Size = S;

            x = defaultPanelMain.Location.X;
            y = Hpanel1;
            L = new Point(x, y);
            panelMain.Location = L;

            S = new Size(panelMain.Size.Width, H);
            panelMain.Size = S;

            x = defaultTreeViewMain.Location.X;
            y = Hpanel1;
            L = new Point(x, y);
            treeViewMain.Location = L;

            treeViewMain.Height = H;


            scaleFactor = new SizeF((float)(panelMain.Size.Width) / (float)(defaultPanelMain.Size.Width),
                (float)(panelMain.Size.Height) / (float)(defaultPanelMain.Size.Height));

            SizeAndMove(scaleFactor, panelMain.Size);

            this.Refresh();

          
        }

        public void SizeAndMove(SizeF ScaleFactor, Size ParentSize)
        {
            int nextPosition;
            for (int j = 0; j <= _common._config.NumPages; j++)
            {
                nextPosition = 0;
              if (myPanels[j] == null)
                continue;
                for (int i = 0; i < myPanels[j].Controls.Count; i++)
                {
                    Application.DoEvents();
                    if (ScaleFactor.Width >= 1f)
                        myPanels[j].AutoScrollPosition = new Point(0, 0);
                    switch (myPanels[j].Controls[i].Name)
                    {
                        case "RENVELINTextEdit":
                            ((RENVELINTextEdit)myPanels[j].Controls[i]).SizeAndMove(ScaleFactor, ParentSize,nextPosition);
                            break;
                        case "RENVELINTimeControl":
                            ((RENVELINTimeControl)myPanels[j].Controls[i]).SizeAndMove(ScaleFactor, ParentSize, nextPosition);
                            break;
                        case "RENVELINCheckBox":
                            ((RENVELINCheckBox)myPanels[j].Controls[i]).SizeAndMove(ScaleFactor, ParentSize, nextPosition);
                            break;
                        case "RENVELINCheckedListBox":
                            ((RENVELINCheckedListBox)myPanels[j].Controls[i]).SizeAndMove(ScaleFactor, ParentSize, nextPosition);
                            break;
                        case "RENVELINComboBox":
                            ((RENVELINComboBox)myPanels[j].Controls[i]).SizeAndMove(ScaleFactor, ParentSize,  nextPosition);
                            break;
                        case "RENVELINGroupBox":
                            ((RENVELINGroupBox)myPanels[j].Controls[i]).SizeAndMove(ScaleFactor, ParentSize,  nextPosition);
                            break;
                        case "RENVELINTabControl":
                            ((RENVELINTabControl)myPanels[j].Controls[i]).SizeAndMove(ScaleFactor, ParentSize, nextPosition);
                            break;
                        case "Alarms":
                            ((Alarms)myPanels[j].Controls[i]).SizeAndMove(ScaleFactor, ParentSize,  nextPosition);
                            break;
                        case "LargeVariable":
                            ((LargeVariable)myPanels[j].Controls[i]).SizeAndMove(ScaleFactor, ParentSize,  nextPosition);
                            break;
                        case "DPHRTCControl":
                            ((DPHRTCControl)myPanels[j].Controls[i]).SizeAndMove(ScaleFactor, ParentSize,  nextPosition);
                            break;
                        case "WiFi":
                            ((WiFi)myPanels[j].Controls[i]).SizeAndMove(ScaleFactor, ParentSize,  nextPosition);
                            break;
                        case "WiFi2":
                            ((WiFi2)myPanels[j].Controls[i]).SizeAndMove(ScaleFactor, ParentSize,  nextPosition);
                            break;
                        case "TimeZoneControl":
                            ((TimeZoneControl)myPanels[j].Controls[i]).SizeAndMove(ScaleFactor, ParentSize,  nextPosition);
                            break;
                        case "GridSettings":
                            ((GridSettings)myPanels[j].Controls[i]).SizeAndMove(ScaleFactor, ParentSize,  nextPosition);
                            break;
                        case "ViewLog":
                            ((ViewLog)myPanels[j].Controls[i]).SizeAndMove(ScaleFactor, ParentSize);
                            break;
                        case "FlashReadWrite":
                            ((FlashReadWrite)myPanels[j].Controls[i]).SizeAndMove(ScaleFactor, ParentSize,  nextPosition);
                            break;
                        case "RENVELINButton":
                            ((RENVELINButton)myPanels[j].Controls[i]).SizeAndMove(ScaleFactor, ParentSize,  nextPosition);
                            break;
                        case "RENVELINCustomButton":
                            ((RENVELINCustomButton)myPanels[j].Controls[i]).SizeAndMove(ScaleFactor, ParentSize, nextPosition);
                            break;
                        case "CopyFPVars":
                            ((CopyFPVars)myPanels[j].Controls[i]).SizeAndMove(ScaleFactor, ParentSize,  nextPosition);
                            break;
                        case "Bootloader":
                            ((Bootloader)myPanels[j].Controls[i]).SizeAndMove(ScaleFactor, ParentSize, nextPosition);
                            break;
                        case "WiFiBootloader":
                            ((WiFiBootloader)myPanels[j].Controls[i]).SizeAndMove(ScaleFactor, ParentSize, nextPosition);
                            break;
                        case "RFTest":
                            ((RFTest)myPanels[j].Controls[i]).SizeAndMove(ScaleFactor, ParentSize, nextPosition);
                            break;
                        case "EarthFuse":
                            ((EarthFuse)myPanels[j].Controls[i]).SizeAndMove(ScaleFactor, ParentSize, nextPosition);
                            break;
                        case "dependantVar":
                            ((dependantVar)myPanels[j].Controls[i]).SizeAndMove(ScaleFactor, ParentSize, nextPosition);
                            break;

                    }
                    nextPosition =myPanels[j].Controls[i].Bottom + 5;
                }
            }
        }

        private void MainApp_Load(object sender, System.EventArgs e)
        {
        }
	}
}

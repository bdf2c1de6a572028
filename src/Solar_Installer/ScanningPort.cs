#region Using directives

using System;
using System.Windows.Forms;

#endregion

namespace Solar_Installer
{
    public partial class ScanningPort : Form
    {
        private Form _parent;

        /// <summary>
        /// The owner form is disabled as soon as this window is created. Cancel, or an update with
        /// the close flag, enables it again.
        /// </summary>
        public ScanningPort(Form Parent)
        {
            InitializeComponent();
            _parent = Parent;
            _parent.Enabled = false;
        }

        /// <summary>
        /// Returns false once the window is no longer visible, for example after Cancel, so the
        /// caller can stop scanning. Values are clipped to the bar's default range, 0 to 100.
        /// </summary>
        public bool UpdateScroll(int perc)
        {
            if (! this.Visible)
            {
                return false;
            }
	        /* The percentage argument CAN be out of range, so maintain the contnents clipped */
            if (perc > 100)
            {
                perc = 100;
            }
            if (perc < 0)
            {
                perc = 0;
            }
            // The owner is disabled again on every update, so it stays dimmed even if something
            // re-enabled it in between.
            _parent.Enabled = false; // Keep it dim
            progressBarSD.Value = perc;
            this.Update();
            // DoEvents lets paints and the Cancel click run while the caller keeps the UI thread
            // busy.
            Application.DoEvents(); // update screen
            return true;
        }
        public bool UpdateScroll(int perc, string What)
        {
            if (! this.Visible)
            {
                return false;
            }
            if (perc > 100)
            {
                perc = 100;
            }
            if (perc < 0)
            {
                perc = 0;
            }
            _parent.Enabled = false; // Keep it dim
            progressBarSD.Value = perc;
            this.Text = What;
            this.Update();
            Application.DoEvents(); // update screen
            return true;
        }
        public bool UpdateScroll(int perc, string What, bool close)
        {
            if (! this.Visible)
            {
                return false;
            }
            if (perc > 100)
            {
                perc = 100;
            }
            if (perc < 0)
            {
                perc = 0;
            }
            _parent.Enabled = false; // Keep it dim
            progressBarSD.Value = perc;
            this.Text = What;
            this.Update();
             Application.DoEvents(); // update screen
            if (close)
            {
                _parent.Enabled = true;
                Close();
            }
           return true;
       }
        private void button1_Click(object sender, EventArgs e)
        {
            _parent.Enabled = true;
            Close();
        }
    }
}

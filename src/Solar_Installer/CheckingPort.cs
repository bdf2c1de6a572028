/*
 * Shows a borderless, centered wait window whose only label is replaced at construction by the
 * configured display text for the inverter search message.
 */
#region Using directives

using System.Windows.Forms;

#endregion

namespace Solar_Installer
{
    public partial class CheckingPort : Form
    {
        private Common _common;
        public CheckingPort(Common common)
        {
            _common = common;
            InitializeComponent();
            label1.Text = _common._config.getDisplayText("Looking for the Inverter - Please Wait");
        }
    }
}

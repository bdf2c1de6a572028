/*
 * Small top-most dialog for entering a new password: Create resets the box's text color and closes
 * the window, while Disable fills the box with the translated word for disabled and leaves the
 * dialog open.
 */
#region Using directives

using System;
using System.Windows.Forms;

#endregion

namespace Solar_Installer.Dialogs
{
    public partial class PasswordDialog : Form
    {
        private Common _common;
        public PasswordDialog(Common common)
        {
            _common = common;
            InitializeComponent();
        }

        private void buttonCreate_Click(object sender, EventArgs e)
        {
            textBoxUPW.ForeColor = this.ForeColor; // black
            this.Close();
        }

        private void buttonDisable_Click(object sender, EventArgs e)
        {
            // Overwrites whatever was typed; nothing here closes the dialog, so Create or the
            // close box must still be used.
            textBoxUPW.Text = _common.getTranslation("Disabled");
            textBoxUPW.ForeColor = this.ForeColor; // black
        }
    }
}

/*
 * Builds a small fixed dialog in code and exposes it only through the static InputBox. InputBox
 * sets the title, prompt, default text and masking, shows the dialog modally and returns the typed
 * text. The constructor is private, so outside code can only reach the dialog through InputBox,
 * which also disposes the form once the result is read.
 */
using System.Windows.Forms;

namespace Solar_Installer
{
    /// <summary>
    /// A modal prompt for one line of text.
    /// </summary>
    public class InputBoxDialog : Form
    {
        private Label labelPrompt;
        private TextBox textBoxInput;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>
        /// Returns the text entered, or null on Cancel. The input is masked when password is set.
        /// </summary>
        public static string InputBox(string prompt, string title, string defaultValue, bool password)
        {
            // The using block disposes the form on both return paths; the text is read before
            // disposal because the return statement sits inside the block.
            using (InputBoxDialog dialog = new InputBoxDialog())
            {
                dialog.Text = title;
                dialog.labelPrompt.Text = prompt;
                dialog.textBoxInput.Text = defaultValue;
                dialog.textBoxInput.UseSystemPasswordChar = password;
                // Any result other than OK, including Escape or closing the window from the title
                // bar, yields null. An empty string therefore means OK was pressed with an empty
                // box.
                if (dialog.ShowDialog() != DialogResult.OK)
                    return null;
                return dialog.textBoxInput.Text;
            }
        }

        private InputBoxDialog()
        {
            this.labelPrompt = new Label();
            this.textBoxInput = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // labelPrompt
            // 
            this.labelPrompt.Location = new System.Drawing.Point(12, 9);
            this.labelPrompt.Name = "labelPrompt";
            this.labelPrompt.Size = new System.Drawing.Size(360, 30);
            // 
            // textBoxInput
            // 
            this.textBoxInput.Location = new System.Drawing.Point(12, 42);
            this.textBoxInput.Name = "textBoxInput";
            this.textBoxInput.Size = new System.Drawing.Size(360, 20);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(216, 72);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(297, 72);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            // 
            // InputBoxDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(384, 107);
            this.Controls.Add(this.labelPrompt);
            this.Controls.Add(this.textBoxInput);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputBoxDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

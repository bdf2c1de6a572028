/*
 * A ComboBox whose own drop-down list is shrunk to one pixel and replaced by a context menu built
 * from title/value entries. Opening the drop-down shows that menu just under the box. Picking a
 * selectable menu item copies its text into the box and raises an event telling whether that text
 * is "IF". SetMenuStrings can be called again later to rebuild the menu.
 */
using System;
using System.Windows.Forms;

namespace Solar_Installer.CustomControls {
    public class VariableSelector : ComboBox {
        public VariableSelector() {
            this.InitializeComponent();

            this.DropDownHeight = 1;    // hide dropdown

            this.menu = new ContextMenuStrip();
        }

        public VariableSelector(VariableSelectorMenuEntry[] menu_strings) {
            this.InitializeComponent();

            this.DropDownHeight = 1;    // hide dropdown

            this.menu = new ContextMenuStrip();
            this.SetMenuStrings(menu_strings);
        }

        /// <summary>
        /// Clearing first makes repeated calls replace the menu rather than append to it. For
        /// example, entry ("Var", {"A","B"}) yields a "Var" item whose submenu holds A and B; only
        /// A and B react to clicks, not "Var" itself.
        /// </summary>
        public void SetMenuStrings(VariableSelectorMenuEntry[] menu_strings) {
            this.menu.Items.Clear();

            for (int i = 0; i < menu_strings.Length; i++) {
                ToolStripMenuItem tsmi = new ToolStripMenuItem(menu_strings[i].Title);

                // A null Values makes the top-level title itself the selectable item.
                if (menu_strings[i].Values == null) {
                    // no submenu entries
                    tsmi.Click += new EventHandler(item_Click);
                }
                else {
                    // there are submenu entries, add them
                    for (int j = 0; j < menu_strings[i].Values.Length; j++) {
                        ToolStripItem i_tsmi = tsmi.DropDownItems.Add(menu_strings[i].Values[j]);
                        i_tsmi.Click += new EventHandler(item_Click);
                    }
                }

                this.menu.Items.Add(tsmi);
            }
        }

        private void item_Click(object sender, EventArgs e) {
            // we use a ToolStripMenuItem so this cast will be valid
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;

            // The chosen text need not be one of the ComboBox's Items; it is simply shown as the
            // box's text.
            this.Text = tsmi.Text;

            // The argument is true only for an exact, case-sensitive match with "IF".
            if (this.InputLogicConditionalSelectedEvent != null)
                this.InputLogicConditionalSelectedEvent(this.Text == "IF");
        }

        protected override void OnDropDown(EventArgs e) {
            if (this.menu != null) {
                // Offset (0, Height) places the menu at the control's bottom-left corner.
                // base.OnDropDown is not called, so DropDown event handlers are not raised.
                this.menu.Show(this, 0, this.Height);
                this.menu.Focus();
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            if (disposing) {
                // Both constructors create the menu, so it is non-null here.
                this.menu.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            this.Name = "VariableSelector";
            this.Size = new System.Drawing.Size(221, 20);
            this.ResumeLayout(false);
        }

        System.ComponentModel.IContainer components = null;
        internal ContextMenuStrip menu;

        public delegate void InputLogicConditionalSelectedHandler(bool isConditional);
        public event InputLogicConditionalSelectedHandler InputLogicConditionalSelectedEvent;
    }

    /// <summary>
    /// Holds a menu title plus optional submenu labels.
    /// </summary>
    public class VariableSelectorMenuEntry {
        public string Title {
            get { return _title; }
            set { _title = value; }
        }

        public string[] Values {
            get { return _values; }
            set { _values = value; }
        }

        public VariableSelectorMenuEntry(string title, string[] values) {
            _title = title;
            _values = values;
        }

        private string _title;
        private string[] _values;
    }
}

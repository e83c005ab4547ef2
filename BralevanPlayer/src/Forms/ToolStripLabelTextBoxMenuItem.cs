using System;
using System.Windows.Forms;

namespace Bralevan.Player.Forms
{
    /// <summary>
    /// A menu entry with a label beside a text box. Pressing Enter in the box clicks the entry,
    /// so Click handlers read TextBoxText.
    /// </summary>
    public class ToolStripLabelTextBoxMenuItem : ToolStripControlHost
    {
        private readonly Label _label = new Label();
        private readonly EnterTextBox _textBox = new EnterTextBox();

        public ToolStripLabelTextBoxMenuItem() : base(new FlowLayoutPanel()) {
            FlowLayoutPanel panel = (FlowLayoutPanel) this.Control;
            panel.AutoSize = true;
            panel.WrapContents = false;
            _label.AutoSize = true;
            _label.Anchor = AnchorStyles.Left;
            _textBox.Width = 120;
            _textBox.KeyDown += new KeyEventHandler(textBox_KeyDown);
            panel.Controls.Add(_label);
            panel.Controls.Add(_textBox);
        }

        public string LabelText {
            get { return _label.Text; }
            set { _label.Text = value; }
        }

        public string TextBoxText {
            get { return _textBox.Text; }
            set { _textBox.Text = value; }
        }

        /// <summary>
        /// Only an explicit Dispose releases the hosted control. Mono also does it from the
        /// finalizer thread, which fails on menu entries dropped without being disposed.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) base.Dispose(disposing);
        }

        private void textBox_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Enter) {
                e.SuppressKeyPress = true;
                this.PerformClick();
                CloseMenu(this);
            }
        }

        /// <summary>
        /// Closes the whole menu holding the item, as a click on an ordinary menu entry does.
        /// </summary>
        internal static void CloseMenu(ToolStripItem item) {
            ToolStripDropDown dropDown = item.GetCurrentParent() as ToolStripDropDown;
            while (dropDown != null && dropDown.OwnerItem != null && dropDown.OwnerItem.GetCurrentParent() is ToolStripDropDown) {
                dropDown = (ToolStripDropDown) dropDown.OwnerItem.GetCurrentParent();
            }
            if (dropDown != null) dropDown.Close(ToolStripDropDownCloseReason.ItemClicked);
        }

        /// <summary>
        /// Takes Enter as input, so the menu does not consume it before KeyDown.
        /// </summary>
        private class EnterTextBox : TextBox
        {
            protected override bool IsInputKey(Keys keyData) {
                return keyData == Keys.Enter || base.IsInputKey(keyData);
            }
        }
    }
}

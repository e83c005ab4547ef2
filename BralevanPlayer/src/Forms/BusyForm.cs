using System;
using System.Drawing;
using System.Windows.Forms;

namespace Bralevan.Player.Forms
{
    /// <summary>
    /// Small "please wait" window that shows a message while the caller works on the UI thread.
    /// The caller shows it and disposes it; UpdateLabel repaints it at once, since the caller's
    /// work keeps the message loop from doing so.
    /// </summary>
    public class BusyForm : Form
    {
        private Label labelMessage;
        private string _message;

        public BusyForm(string message) : this("Please wait...", message) { }

        /// <summary>
        /// title is the window caption and message the text shown in the window.
        /// </summary>
        public BusyForm(string title, string message)
        {
            InitializeComponent();
            this.Text = title;
            UpdateLabel(message);
        }

        /// <summary>
        /// Replaces the message.
        /// </summary>
        public void UpdateLabel(string message)
        {
            UpdateLabel(message, false);
        }

        /// <summary>
        /// With detail set, text is shown as a second line under the current message, e.g. the
        /// name of each file while "Unzipping..." stays on top; otherwise text replaces the
        /// message.
        /// </summary>
        public void UpdateLabel(string text, bool detail)
        {
            if (detail)
            {
                labelMessage.Text = _message + Environment.NewLine + text;
            }
            else
            {
                _message = text;
                labelMessage.Text = text;
            }
            labelMessage.Refresh();
        }

        private void InitializeComponent()
        {
            this.labelMessage = new Label();
            this.SuspendLayout();
            // 
            // labelMessage
            // 
            this.labelMessage.AutoEllipsis = true;
            this.labelMessage.Dock = DockStyle.Fill;
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Padding = new Padding(6);
            this.labelMessage.TextAlign = ContentAlignment.MiddleCenter;
            this.labelMessage.UseMnemonic = false;
            // 
            // BusyForm
            // 
            this.BackColor = Color.White;
            this.ClientSize = new Size(320, 80);
            this.ControlBox = false;
            this.Controls.Add(this.labelMessage);
            this.Cursor = Cursors.WaitCursor;
            this.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BusyForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}

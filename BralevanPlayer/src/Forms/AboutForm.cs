/*
 * A fixed dialog showing the logo, the product name and its version. Enter or the OK button closes
 * it with the OK result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Bralevan.Player.Controls;
using Bralevan.Player.Properties;

namespace Bralevan.Player.Forms
{
    /// <summary>
    /// Shows the logo, the product name and version, and an OK button.
    /// </summary>
    public class AboutForm : Form
    {
        private PictureBox picLogo;
        private Label labelProduct;
        private CommandButton commandOk;

        public AboutForm()
        {
            InitializeComponent();
            this.Text = "About " + Application.ProductName;
            // Name and version are read at run time and shown on two lines.
            labelProduct.Text = Application.ProductName + Environment.NewLine + "Version " + Application.ProductVersion;
        }

        private void commandOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.picLogo = new PictureBox();
            this.labelProduct = new Label();
            this.commandOk = new CommandButton();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandOk)).BeginInit();
            this.SuspendLayout();
            // 
            // picLogo
            // 
            this.picLogo.Image = Resources.AboutLogo;
            this.picLogo.Location = new Point(12, 12);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new Size(276, 80);
            this.picLogo.SizeMode = PictureBoxSizeMode.Zoom;
            this.picLogo.TabIndex = 0;
            this.picLogo.TabStop = false;
            // 
            // labelProduct
            // 
            this.labelProduct.ForeColor = Color.White;
            this.labelProduct.Location = new Point(12, 100);
            this.labelProduct.Name = "labelProduct";
            this.labelProduct.Size = new Size(276, 36);
            this.labelProduct.TabIndex = 1;
            this.labelProduct.TextAlign = ContentAlignment.MiddleCenter;
            this.labelProduct.UseMnemonic = false;
            // 
            // commandOk
            // 
            this.commandOk.DialogResult = DialogResult.OK;
            this.commandOk.Location = new Point(102, 144);
            this.commandOk.MaximumSize = new Size(96, 26);
            this.commandOk.MinimumSize = new Size(96, 26);
            this.commandOk.Name = "commandOk";
            this.commandOk.Shadow = false;
            this.commandOk.Size = new Size(96, 26);
            this.commandOk.TabIndex = 2;
            this.commandOk.Text = "OK";
            this.commandOk.Click += new EventHandler(this.commandOk_Click);
            // 
            // AboutForm
            // 
            this.AcceptButton = this.commandOk;
            this.BackColor = Color.Black;
            this.ClientSize = new Size(300, 180);
            this.Controls.Add(this.picLogo);
            this.Controls.Add(this.labelProduct);
            this.Controls.Add(this.commandOk);
            this.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandOk)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

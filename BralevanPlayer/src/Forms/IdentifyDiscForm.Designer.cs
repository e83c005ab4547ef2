namespace Bralevan.Player.Forms
{
    partial class IdentifyDiscForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.group = new System.Windows.Forms.GroupBox();
            this.panel = new System.Windows.Forms.Panel();
            this.textBarcode = new System.Windows.Forms.TextBox();
            this.labelBarcode = new System.Windows.Forms.Label();
            this.labelDisc = new System.Windows.Forms.Label();
            this.textDisc = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonOk = new Bralevan.Player.Controls.CommandButton();
            this.buttonCancel = new Bralevan.Player.Controls.CommandButton();
            this.group.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).BeginInit();
            this.SuspendLayout();
            // 
            // group
            // 
            this.group.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.group.Controls.Add(this.label1);
            this.group.Controls.Add(this.panel);
            this.group.Location = new System.Drawing.Point(12, 12);
            this.group.Name = "group";
            this.group.Size = new System.Drawing.Size(338, 195);
            this.group.TabIndex = 0;
            this.group.TabStop = false;
            // 
            // panel
            // 
            this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel.AutoScroll = true;
            this.panel.Location = new System.Drawing.Point(6, 19);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(326, 170);
            this.panel.TabIndex = 0;
            this.panel.Resize += new System.EventHandler(this.panel_Resize);
            // 
            // textBarcode
            // 
            this.textBarcode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBarcode.Location = new System.Drawing.Point(123, 213);
            this.textBarcode.Name = "textBarcode";
            this.textBarcode.Size = new System.Drawing.Size(92, 20);
            this.textBarcode.TabIndex = 3;
            // 
            // labelBarcode
            // 
            this.labelBarcode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelBarcode.AutoSize = true;
            this.labelBarcode.Location = new System.Drawing.Point(12, 216);
            this.labelBarcode.Name = "labelBarcode";
            this.labelBarcode.Size = new System.Drawing.Size(105, 13);
            this.labelBarcode.TabIndex = 4;
            this.labelBarcode.Text = "Or enter the barcode";
            // 
            // labelDisc
            // 
            this.labelDisc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDisc.AutoSize = true;
            this.labelDisc.Location = new System.Drawing.Point(221, 216);
            this.labelDisc.Name = "labelDisc";
            this.labelDisc.Size = new System.Drawing.Size(85, 13);
            this.labelDisc.TabIndex = 5;
            this.labelDisc.Text = "and disc number";
            // 
            // textDisc
            // 
            this.textDisc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.textDisc.Location = new System.Drawing.Point(312, 213);
            this.textDisc.Name = "textDisc";
            this.textDisc.Size = new System.Drawing.Size(38, 20);
            this.textDisc.TabIndex = 6;
            this.textDisc.Text = "1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(104, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Select correct album";
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonOk.Location = new System.Drawing.Point(254, 239);
            this.buttonOk.MaximumSize = new System.Drawing.Size(96, 26);
            this.buttonOk.MinimumSize = new System.Drawing.Size(96, 26);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Shadow = false;
            this.buttonOk.Size = new System.Drawing.Size(96, 26);
            this.buttonOk.TabIndex = 7;
            this.buttonOk.TabStop = false;
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonCancel.Location = new System.Drawing.Point(152, 239);
            this.buttonCancel.MaximumSize = new System.Drawing.Size(96, 26);
            this.buttonCancel.MinimumSize = new System.Drawing.Size(96, 26);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Shadow = false;
            this.buttonCancel.Size = new System.Drawing.Size(96, 26);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.TabStop = false;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // IdentifyDiscForm
            // 
            this.AcceptButton = this.buttonOk;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(362, 274);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.textDisc);
            this.Controls.Add(this.labelDisc);
            this.Controls.Add(this.labelBarcode);
            this.Controls.Add(this.textBarcode);
            this.Controls.Add(this.group);
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = "IdentifyDiscForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Identify disc";
            this.Load += new System.EventHandler(this.IdentifyDiscForm_Load);
            this.group.ResumeLayout(false);
            this.group.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox group;
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.TextBox textBarcode;
        private System.Windows.Forms.Label labelBarcode;
        private System.Windows.Forms.Label labelDisc;
        private System.Windows.Forms.TextBox textDisc;
        private System.Windows.Forms.Label label1;
        private Bralevan.Player.Controls.CommandButton buttonOk;
        private Bralevan.Player.Controls.CommandButton buttonCancel;
    }
}

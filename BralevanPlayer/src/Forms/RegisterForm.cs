/*
 * A dialog that asks for a registration email and checks it with a remote service, together with
 * this player's id. Validate rejects empty text with a message. Otherwise it calls ValidateEmail
 * and accepts only a positive integer reply, which it stores in Result before closing with OK.
 * Cancel stores 0 and closes with Cancel. The link opens the registration page for this player.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Bralevan.Player.Controls;
using Bralevan.Player.Data;

namespace Bralevan.Player.Forms
{
	public class RegisterForm : Form
	{
		/// <summary>
		/// Holds the positive id the service returned after a successful validation, or 0 after
		/// Cancel. Otherwise it keeps its previous value.
		/// </summary>
		public Int32 Result { get; set; }

		/// <summary>
		/// Required by the constructor. Each validation attempt passes it to the service client it
		/// creates.
		/// </summary>
		private readonly Handler _handler = null;

		private IContainer components = null;
		private Label label;
		private TextBox textEmail;
		private CommandButton buttonValidate;
		private CommandButton buttonCancel;
		private LinkLabel linkRegister;

		public RegisterForm(Handler handler)
		{
			if (handler == null)
			{
				throw new ArgumentNullException("handler");
			}

			_handler = handler;

			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.label = new Label();
			this.textEmail = new TextBox();
			this.linkRegister = new LinkLabel();
			this.buttonCancel = new CommandButton();
			this.buttonValidate = new CommandButton();
			((ISupportInitialize)(this.buttonCancel)).BeginInit();
			((ISupportInitialize)(this.buttonValidate)).BeginInit();
			this.SuspendLayout();
			// 
			// label
			// 
			this.label.Location = new Point(12, 12);
			this.label.Margin = new Padding(3);
			this.label.Name = "label";
			this.label.Size = new Size(311, 29);
			this.label.TabIndex = 0;
			this.label.Text = "You must be registered with Bralevan to continue. Please enter the email address you used to register.";
			// 
			// textEmail
			// 
			this.textEmail.Location = new Point(12, 47);
			this.textEmail.Name = "textEmail";
			this.textEmail.Size = new Size(311, 20);
			this.textEmail.TabIndex = 1;
			// 
			// linkRegister
			// 
			this.linkRegister.AutoSize = true;
			this.linkRegister.LinkColor = Color.FromArgb(186, 36, 43);
			this.linkRegister.Location = new Point(12, 73);
			this.linkRegister.Name = "linkRegister";
			this.linkRegister.Size = new Size(46, 13);
			this.linkRegister.TabIndex = 4;
			this.linkRegister.TabStop = true;
			this.linkRegister.Text = "&Register";
			this.linkRegister.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkRegister_LinkClicked);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = DialogResult.None;
			this.buttonCancel.Location = new Point(125, 73);
			this.buttonCancel.MaximumSize = new Size(96, 26);
			this.buttonCancel.MinimumSize = new Size(96, 26);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Shadow = false;
			this.buttonCancel.Size = new Size(96, 26);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.TabStop = false;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			// 
			// buttonValidate
			// 
			this.buttonValidate.DialogResult = DialogResult.None;
			this.buttonValidate.Location = new Point(227, 73);
			this.buttonValidate.MaximumSize = new Size(96, 26);
			this.buttonValidate.MinimumSize = new Size(96, 26);
			this.buttonValidate.Name = "buttonValidate";
			this.buttonValidate.Shadow = false;
			this.buttonValidate.Size = new Size(96, 26);
			this.buttonValidate.TabIndex = 2;
			this.buttonValidate.TabStop = false;
			this.buttonValidate.Text = "Validate";
			this.buttonValidate.Click += new EventHandler(this.buttonValidate_Click);
			// 
			// RegisterForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.Black;
			this.ClientSize = new Size(335, 105);
			this.Controls.Add(this.linkRegister);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonValidate);
			this.Controls.Add(this.textEmail);
			this.Controls.Add(this.label);
			this.ForeColor = Color.White;
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.Name = "RegisterForm";
			this.Text = "Validate";
			((ISupportInitialize)(this.buttonCancel)).EndInit();
			((ISupportInitialize)(this.buttonValidate)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void linkRegister_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Asks xdg-open to show the registration page, with the player id as a query
			// parameter.
			Process.Start("xdg-open", "https://www.bralevan.example/register/?playerId=" + Utility.PlayerId());
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			Result = 0;
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void buttonValidate_Click(object sender, EventArgs e)
		{
			// On failure the dialog stays open and Result keeps its value, so the user can correct
			// the address and try again.
			if (Validate(textEmail.Text))
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private bool Validate(String email)
		{
			// Only null or empty text is rejected here. Whitespace-only text still goes to the
			// service.
			if (String.IsNullOrEmpty(email))
			{
				MessageBox.Show(this, "You must enter an email address.");

				return false;
			}

			// A new client is made for each attempt and disposed when the call returns. It
			// receives the handler and this form.
			using (BralevanServiceRef.MusicVault service = new BralevanServiceRef.MusicVault(_handler, this))
			{
				String result = service.ValidateEmail(email, Utility.PlayerId());

				Int32 id;

				// Only a positive integer reply counts as success. An empty, non-numeric, zero or
				// negative reply leaves the dialog open and shows no message.
				if (!String.IsNullOrEmpty(result) && Int32.TryParse(result, out id) && id > 0)
				{
					Result = id;

					return true;
				}
			}

			return false;
		}
	}
}

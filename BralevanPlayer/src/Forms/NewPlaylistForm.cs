/*
 * A dialog that either creates a playlist or edits an existing one's name and description, chosen
 * by whether a playlist proxy was passed in. The constructor copies the proxy's current text into
 * the boxes. On OK, create mode hands the typed text to TrackUI.savePlaylist, while edit mode
 * writes the text into the proxy and asks the handler's playlist store to update the Id, Name and
 * Description fields. Both paths then set DialogResult to OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Bralevan.Player.Controls;
using Bralevan.Player.Data;
using Bralevan.Player.Data.Define;

namespace Bralevan.Player.Forms
{
	public partial class NewPlaylistForm : Form
	{
		public Handler _handler = null;
		/// <summary>
		/// Null selects create mode. The constructor sets this, and the OK handler reads it to pick
		/// its path.
		/// </summary>
		public Proxy<Playlist.Field> _playlist = null;

		private IContainer components = null;
		private TextBox txtPlayListName;
		private TextBox txtPlayListDesc;
		private Label label1;
		private Label label2;
		private CommandButton commandOk;

		public NewPlaylistForm(Handler handler) : this(handler, null)
		{
		}

		public int addedListID = -1;
		/// <summary>
		/// A null playlist opens the dialog for a new list. A non-null one edits that list, and its
		/// current name and description fill the fields.
		/// </summary>
		public NewPlaylistForm(Handler handler, Proxy<Playlist.Field> playlist)
		{
			if (handler == null)
			{
				throw new ArgumentNullException("handler");
			}

			// This must run before the text boxes are filled, because it creates them.
			InitializeComponent();
			_handler = handler;
			_playlist = playlist;

			if (_playlist != null)
			{
				txtPlayListName.Text = playlist.ValueString(Playlist.Field.Name);
				txtPlayListDesc.Text = playlist.ValueString(Playlist.Field.Description);
			}
		}

		/// <summary>
		/// Creates the new list, or writes the name and description back to the edited one.
		/// </summary>
		private void commandOk_Click(object sender, EventArgs e)
		{
			if (_playlist == null)
			{
				TrackUI.savePlaylist(_handler, txtPlayListName.Text, txtPlayListDesc.Text);
			}
			else
			{
				// The proxy is changed in place, so the caller's object holds the new text as soon
				// as the store update is asked for.
				_playlist[Playlist.Field.Name] = txtPlayListName.Text;
				_playlist[Playlist.Field.Description] = txtPlayListDesc.Text;
				_handler.Playlist.Update(_playlist, Playlist.Field.Id, Playlist.Field.Name, Playlist.Field.Description);
			}
			// On a form shown with ShowDialog, setting DialogResult closes it and returns OK to
			// the caller.
			DialogResult = DialogResult.OK;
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
			ComponentResourceManager resources = new ComponentResourceManager(typeof(NewPlaylistForm));
			this.txtPlayListName = new TextBox();
			this.txtPlayListDesc = new TextBox();
			this.label1 = new Label();
			this.label2 = new Label();
			this.commandOk = new CommandButton();
			((ISupportInitialize)(this.commandOk)).BeginInit();
			this.SuspendLayout();
			// 
			// txtPlayListName
			// 
			this.txtPlayListName.Location = new Point(78, 12);
			this.txtPlayListName.Name = "txtPlayListName";
			this.txtPlayListName.Size = new Size(202, 20);
			this.txtPlayListName.TabIndex = 1;
			// 
			// txtPlayListDesc
			// 
			this.txtPlayListDesc.Location = new Point(78, 38);
			this.txtPlayListDesc.Name = "txtPlayListDesc";
			this.txtPlayListDesc.Size = new Size(202, 20);
			this.txtPlayListDesc.TabIndex = 3;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.ForeColor = Color.White;
			this.label1.Location = new Point(12, 15);
			this.label1.Name = "label1";
			this.label1.Size = new Size(26, 14);
			this.label1.TabIndex = 0;
			this.label1.Text = "&Title";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.ForeColor = Color.White;
			this.label2.Location = new Point(12, 41);
			this.label2.Name = "label2";
			this.label2.Size = new Size(61, 14);
			this.label2.TabIndex = 2;
			this.label2.Text = "&Description";
			// 
			// commandOk
			// 
			this.commandOk.DialogResult = DialogResult.None;
			this.commandOk.ErrorImage = null;
			this.commandOk.Image = ((Image)(resources.GetObject("commandOk.Image")));
			this.commandOk.InitialImage = null;
			this.commandOk.Location = new Point(184, 64);
			this.commandOk.MaximumSize = new Size(96, 26);
			this.commandOk.MinimumSize = new Size(96, 26);
			this.commandOk.Name = "commandOk";
			this.commandOk.Shadow = false;
			this.commandOk.Size = new Size(96, 26);
			this.commandOk.TabIndex = 4;
			this.commandOk.TabStop = false;
			this.commandOk.Text = "OK";
			this.commandOk.Click += new EventHandler(this.commandOk_Click);
			// 
			// NewPlaylistForm
			// 
			this.AcceptButton = this.commandOk;
			this.BackColor = Color.Black;
			this.ClientSize = new Size(292, 102);
			this.Controls.Add(this.commandOk);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtPlayListDesc);
			this.Controls.Add(this.txtPlayListName);
			this.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.Name = "NewPlaylistForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = SizeGripStyle.Hide;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "New Playlist";
			this.TopMost = true;
			((ISupportInitialize)(this.commandOk)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

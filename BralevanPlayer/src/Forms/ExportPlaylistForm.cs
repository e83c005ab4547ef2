/*
 * Lists the given playlists, all checked at first, and on Export asks for a file and writes every
 * checked playlist's track paths into it. Each list entry is a ListViewItem whose text is the
 * playlist's name and whose Tag holds the playlist proxy, which Export reads back. A saved file
 * sets DialogResult to OK, which closes the dialog. Cancelling the file dialog leaves this one
 * open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Bralevan.Player.Data;
using Bralevan.Player.Data.Define;
using Track = Bralevan.Player.Data.Define.Track;

namespace Bralevan.Player.Forms
{
    /// <summary>
    /// Lets the user choose playlists and a file, and writes the chosen playlists' tracks to it as
    /// an m3u playlist, one file path a line, which ImportPlaylist reads back.
    /// </summary>
    public class ExportPlaylistForm : Form
    {
        private readonly Handler _handler;
        private readonly CheckedListBox listPlaylists = new CheckedListBox();
        private readonly Button buttonExport = new Button();
        private readonly Button buttonCancel = new Button();

        public ExportPlaylistForm(Handler handler, IList<Proxy<Playlist.Field>> playlists)
        {
            if (handler == null) { throw new ArgumentNullException("handler"); }
            _handler = handler;

            Text = "Export playlists";
            ClientSize = new System.Drawing.Size(300, 260);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            listPlaylists.SetBounds(8, 8, 284, 208);
            listPlaylists.CheckOnClick = true;
            // The list shows each ListViewItem's Text property, that is, the playlist name.
            listPlaylists.DisplayMember = "Text";
            foreach (Proxy<Playlist.Field> playlist in playlists)
                listPlaylists.Items.Add(new ListViewItem(playlist.ValueString(Playlist.Field.Name)) { Tag = playlist }, true);
            buttonExport.SetBounds(136, 226, 75, 26);
            buttonExport.Text = "Export...";
            buttonExport.Click += buttonExport_Click;
            buttonCancel.SetBounds(217, 226, 75, 26);
            buttonCancel.Text = "Cancel";
            buttonCancel.DialogResult = DialogResult.Cancel;
            CancelButton = buttonCancel;
            Controls.AddRange(new Control[] { listPlaylists, buttonExport, buttonCancel });
        }

        private void buttonExport_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog d = new SaveFileDialog())
            {
                d.InitialDirectory = Config.MusicFolder;
                d.Filter = "M3U Playlists *.m3u|*.m3u";
                d.DefaultExt = "m3u";
                if (d.ShowDialog(this) != DialogResult.OK)
                    return;
                Export(d.FileName);
            }
            // Reached only after the file was chosen and written; the return inside the using
            // block skips it.
            DialogResult = DialogResult.OK;
        }

        private void Export(string filename)
        {
            // An existing file of that name is overwritten.
            using (StreamWriter writer = new StreamWriter(filename))
            {
                // Playlists are written in list order. A track found in two checked playlists is
                // written once for each.
                foreach (ListViewItem item in listPlaylists.CheckedItems)
                {
                    foreach (Proxy<PlaylistItem.Field> entry in ((Proxy<Playlist.Field>)item.Tag).SpecificProxies<PlaylistItem.Field>())
                    {
                        // Only the first track proxy of each entry is used. Entries with no track,
                        // or with an empty path, add no line.
                        Proxy<Track.Field> track = entry.FirstSpecificProxy<Track.Field>();
                        if (track != null && !String.IsNullOrEmpty(track.ValueString(Track.Field.FilePath)))
                            writer.WriteLine(track.ValueString(Track.Field.FilePath));
                    }
                }
            }
        }
    }
}

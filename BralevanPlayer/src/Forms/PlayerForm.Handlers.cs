/*
 * Event handlers of the main player window. They switch tabs and reload views, drive the player
 * from the buttons, track bars and timer, and show the player's events in the controls. They also
 * import files, save ratings, and handle links, the tray icon and exit. The state they share is
 * _player, _handler, _view, _displayed and the _draggingPosition flag, which the position bar's
 * mouse handlers set so the timer leaves the thumb alone during a drag. Imports and identification
 * both go through ImportForm, and the view is reloaded only when that dialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Bralevan.Player.Controls;
using Bralevan.Player.Data;
using Bralevan.Player.Data.Define;
using Bralevan.Player.Properties;
using Track = Bralevan.Player.Data.Define.Track;
using Work = Bralevan.Player.Data.Define.Work;
using View = Bralevan.Player.Data.View;

namespace Bralevan.Player.Forms
{
    public partial class PlayerForm
    {
        #region Tabs and views

        private void picHome_Click(object sender, EventArgs e)
        {
            SetTab(Tab.Home);
        }

        private void picMyCollection_Click(object sender, EventArgs e)
        {
            SetTab(Tab.Collection);
        }

        /// <summary>
        /// Each view value has its own loader; a value not listed leaves the display as it is.
        /// </summary>
        private void SetViewState(View view)
        {
            switch (view)
            {
                case View.Album:
                    LoadAlbumViewData();
                    break;
                case View.Work:
                    LoadWorkViewData();
                    break;
                case View.Playlist:
                    LoadPlaylistViewData();
                    break;
                case View.CD:
                    LoadCDViewData();
                    break;
                case View.Playing:
                    // The Playing view lists what the player is playing.
                    SetTopLeftContentView(View.Playing, delegate { });
                    // A new list is built from the player's playlist, so the view is given its own
                    // list.
                    LoadTopRightView(new List<Proxy<Track.Field>>(_player.Playlist));
                    break;
            }
        }

        private void RefreshView()
        {
            // Reloads the current view through the same loader used when it was chosen.
            SetViewState(_view);
        }

        /// <summary>
        /// Marks the displayed track that the player is on.
        /// </summary>
        private void HighlightCurrentTrack()
        {
            Proxy<Track.Field> current = _player.CurrentTrack;
            long? currentId = current == null ? null : current.ValueLong(Track.Field.Id);
            // Walks panelTopRight's controls depth first with an explicit stack, so track rows
            // nested at any depth are found.
            Stack<Control> controls = new Stack<Control>(new Control[] { panelTopRight });
            while (controls.Count > 0)
            {
                Control control = controls.Pop();
                TrackItem item = control as TrackItem;
                if (item != null)
                {
                    Proxy<Track.Field> track = item.Tag as Proxy<Track.Field>;
                    // Both Ids must be known and equal. When nothing is playing, currentId is null
                    // and every row turns white.
                    bool playing = currentId.HasValue && track != null && track.ValueLong(Track.Field.Id) == currentId;
                    item.BackColor = playing ? Colors.LightGrey : Colors.White;
                    // A track row's own labels and icons are not searched.
                    continue;
                }
                foreach (Control child in control.Controls)
                    controls.Push(child);
            }
        }

        private void PlayerForm_Resize(object sender, EventArgs e)
        {
            // A minimised window goes to the tray; the tray icon brings it back.
            if (WindowState == FormWindowState.Minimized)
                Hide();
        }

        #endregion

        #region Player

        private void buttonPlay_Click(object sender, EventArgs e)
        {
            // With nothing queued, the displayed tracks are queued first.
            if (_player.CurrentTrack == null && _displayed != null)
                _player.Add(_displayed, true);
            _player.Play();
        }

        private void buttonPause_Click(object sender, EventArgs e)
        {
            _player.Pause();
        }

        private void buttonSkipBack_Click(object sender, EventArgs e)
        {
            _player.Previous();
        }

        private void buttonSkipForward_Click(object sender, EventArgs e)
        {
            _player.Next();
        }

        private void SetState(PlayState state)
        {
            // Only one of Play and Pause is shown at a time. The position bar stays enabled in
            // Play and Pause; in any other state it is disabled, and its EnabledChanged handler
            // clears it.
            bool playing = state == PlayState.Play;
            buttonPlay.Visible = !playing;
            buttonPause.Visible = playing;
            playToolStripMenuItem.Enabled = !playing;
            pauseToolStripMenuItem.Enabled = playing;
            trackPosition.Enabled = playing || state == PlayState.Pause;
        }

        private void _player_PlayStateChanged(object sender, PlayStateChangedEventArgs e)
        {
            SetState(e.State);
        }

        private void _player_StatusChanged(object sender, StatusChangedEventArgs e)
        {
            labelStatus.Text = e.Status;
        }

        private void _player_IndexChanged(object sender, IndexChangedEventArgs e)
        {
            // The skip buttons and their menu items are disabled at the ends of the queue.
            buttonSkipBack.Enabled = backToolStripMenuItem.Enabled = !e.IsFirst;
            buttonSkipForward.Enabled = forwardToolStripMenuItem.Enabled = !e.IsLast;
            Proxy<Track.Field> track = _player.CurrentTrack;
            long? length = track == null ? null : track.ValueLong(Track.Field.Length);
            // The bar's range follows the track length and is at least 1. A length of 245 gives
            // 245, while no track or a null length gives 1.
            trackPosition.Maximum = Math.Max(1, (int)(length ?? 0));
            HighlightCurrentTrack();
        }

        private void timerPosition_Tick(object sender, EventArgs e)
        {
            // While the user drags the thumb, the timer does not move it back.
            if (_draggingPosition)
                return;
            double? position = _player.Position;
            // A null position string blanks the label.
            labelPosition.Text = _player.PositionString ?? string.Empty;
            if (position.HasValue)
                trackPosition.Value = Math.Min(trackPosition.Maximum, (int)position.Value);
        }

        private void trackPosition_MouseDown(object sender, MouseEventArgs e)
        {
            _draggingPosition = true;
        }

        private void trackPosition_MouseUp(object sender, MouseEventArgs e)
        {
            // The player moves only once, on release, to the thumb's value. The flag is cleared
            // afterwards so the next tick reads the new position.
            _player.Position = trackPosition.Value;
            _draggingPosition = false;
        }

        private void trackPosition_EnabledChanged(object sender, EventArgs e)
        {
            // A disabled bar is reset to zero and its label cleared.
            if (!trackPosition.Enabled)
            {
                trackPosition.Value = 0;
                labelPosition.Text = string.Empty;
            }
        }

        private void trackVolume_ValueChanged(object sender, EventArgs e)
        {
            _player.Volume = trackVolume.Value;
        }

        private void trackbars_DrawThumb(object sender, Dotnetrix.Controls.TrackBarDrawItemEventArgs e)
        {
            // The thumb image matches the bar's orientation, so one handler serves both bars.
            Image thumb = ((TrackBar)sender).Orientation == Orientation.Horizontal ? Resources.Slide_H : Resources.Slide_V;
            e.Graphics.DrawImage(thumb, e.Bounds);
        }

        private void trackbars_DrawChannel(object sender, Dotnetrix.Controls.TrackBarDrawItemEventArgs e)
        {
            // The brush is disposed after every paint of the channel.
            using (Brush brush = new SolidBrush(Colors.Grey))
                e.Graphics.FillRectangle(brush, e.Bounds);
        }

        #endregion

        #region Import

        /// <summary>
        /// Adds the files to the library, then identifies what was added.
        /// </summary>
        private void ImportAndIdentify(List<string> files)
        {
            // Only the imported paths, the dictionary's values, go on to identification. When
            // nothing was imported, no dialog opens.
            Dictionary<long, string> imported = ImportFiles(files);
            if (imported.Count == 0)
                return;
            using (ImportForm form = new ImportForm(_handler, _engine, new List<string>(imported.Values)))
            {
                // The view is reloaded only when the dialog ends with OK.
                if (form.ShowDialog(this) == DialogResult.OK)
                    RefreshView();
            }
        }

        private void dropZone_ClickedFile(object sender, EventArgs e)
        {
            // Unlike the other import entry points, this one passes a null list.
            ImportAndIdentify(null);
        }

        private void dropZone_ClickedFolder(object sender, EventArgs e)
        {
            using (FolderBrowserDialog fd = new FolderBrowserDialog())
            {
                fd.SelectedPath = Config.MusicFolder;
                if (fd.ShowDialog(this) == DialogResult.OK)
                    ImportAndIdentify(new List<string> { fd.SelectedPath });
            }
        }

        private void dropZone_ClickedZip(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Multiselect = true;
                ofd.Filter = "Zip files (*.zip)|*.zip";
                if (ofd.ShowDialog(this) == DialogResult.OK)
                    ImportAndIdentify(new List<string>(ofd.FileNames));
            }
        }

        private void dropZone_DragEnter(object sender, DragEventArgs e)
        {
            // Only dragged files are accepted, as a copy; any other data is refused.
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void dropZone_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                ImportAndIdentify(new List<string>((string[])e.Data.GetData(DataFormats.FileDrop)));
        }

        private void headedPanelTopLeft_LinkClickedIdentifyAll(object sender, EventArgs e)
        {
            // Only the tracks not identified yet, so identified ones keep the user's edits.
            Dictionary<object, object> where = new Dictionary<object, object>(1);
            where.Add(Track.Field.RemoteId, new ExtendedValue(ExtendedValueType.Null, ExtendedValueOperation.None));
            List<string> paths = new List<string>();
            foreach (string path in _handler.Track.GetStringField(Track.Field.FilePath, where, true, null, false))
            {
                // Tracks with no file path are left out of identification.
                if (!string.IsNullOrEmpty(path))
                    paths.Add(path);
            }
            using (ImportForm form = new ImportForm(_handler, _engine, paths, false))
            {
                // As with imports, the view is reloaded only on OK.
                if (form.ShowDialog(this) == DialogResult.OK)
                    RefreshView();
            }
        }

        #endregion

        #region Ratings

        private void ratingQuality_Click(object sender, EventArgs e)
        {
            SaveRating((StarRatingControl)sender, Work.Field.RatingQuality);
        }

        private void ratingPerformance_Click(object sender, EventArgs e)
        {
            SaveRating((StarRatingControl)sender, Work.Field.RatingPerformance);
        }

        private void SaveRating(StarRatingControl rating, Work.Field field)
        {
            // A rating control with no work saves nothing.
            if (rating.Work == null)
                return;
            // The selected star count is stored as a long in the given rating field. Update is
            // given the work's Id field along with that field.
            rating.Work[field] = (long)rating.SelectedStar;
            _handler.Work.Update(rating.Work, Work.Field.Id, field);
            // Ratings are sent on only when the configuration allows it.
            if (Config.SendRatings)
                TrackUI.SendRatings(_handler);
        }

        #endregion

        #region Playlists

        private void headedPanelBottomRight_LinkClickedImport(object sender, EventArgs e)
        {
            // Both playlist links only start the matching import or export routine.
            ImportPlaylist();
        }

        private void headedPanelBottomRight_LinkClickedExport(object sender, EventArgs e)
        {
            ExportPlaylist();
        }

        #endregion

        #region Links, tray and exit

        private void linkUserGuide_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Mono opens no address through the shell, so the desktop's opener is started with it.
            Process.Start("xdg-open", Config.URL_HELP);
        }

        private void linkSurvey_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opened through the desktop's opener in the same way as the user guide.
            Process.Start("xdg-open", Config.URL_SURVEY);
        }

        private void notifyIcon_MouseUp(object sender, MouseEventArgs e)
        {
            // The right button opens the tray menu; the left one brings the window back.
            if (e.Button == MouseButtons.Left)
            {
                // The window is shown first, since a minimised one was hidden. It is then restored
                // and brought to the front.
                Show();
                WindowState = FormWindowState.Normal;
                Activate();
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The tray icon is hidden before Close so it is not left behind in the tray.
            notifyIcon.Visible = false;
            Close();
        }

        #endregion
    }
}

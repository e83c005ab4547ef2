/*
 * Rips the chosen audio tracks of a disc into files and records each file as a new library track.
 * On load, the form locks the first CD drive and lists the album's catalogue tracks that are audio
 * tracks on the disc and have no file row yet. Rip fixes the output folder and format, then passes
 * the checked items to a BackgroundWorker. For each track, the worker writes a wave file, encodes
 * and tags it, and moves it into the album folder. New rows are written only on the form's thread,
 * through progress reports; cancelling or closing the form stops the worker before it returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Bralevan.Player.Controls;
using Bralevan.Player.Data;
using Bralevan.Player.Data.Define;
using Bralevan.Player.Drive;

namespace Bralevan.Player.Forms
{
    /// <summary>
    /// Rips the tracks of an identified disc that have no file yet into the rip folder, one folder
    /// per album, in the rip format of the settings, and links the files to the library's tracks.
    /// </summary>
    public class RipperForm : Form
    {
        private readonly Handler _handler;
        /// <summary>
        /// Local id of the disc row; it also names the album folder when the album has no title.
        /// </summary>
        private readonly long _discId;
        private readonly CDDrive _drive = new CDDrive();
        /// <summary>
        /// Set on load and read by both threads; the rip button stays disabled while this is null.
        /// </summary>
        private Proxy<Album.Field> _album;
        private string _amgAlbumId;
        /// <summary>
        /// Set by buttonRip_Click before the worker starts, and read only by the worker.
        /// </summary>
        private string _folder;
        /// <summary>
        /// Lower-cased rip format taken from the settings at click time. It picks the encoder in
        /// Encode, the tag kind in WriteTags and the file extension.
        /// </summary>
        private string _format;
        /// <summary>
        /// Set when the form is closed during a rip; it closes once the rip has stopped.
        /// </summary>
        private bool _closing;

        private Label labelAlbum;
        private CheckedListBox listTracks;
        private ProgressBar progress;
        private Label labelStatus;
        private CommandButton buttonRip;
        private CommandButton buttonCancel;
        private BackgroundWorker worker;

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="handler">The handler of the music library.</param>
        /// <param name="engine">The instance of the <see cref="AMG.Lasso.Engine"/> in use.</param>
        /// <param name="discId">The local id of the disc in the drive.</param>
        public RipperForm(Handler handler, AMG.Lasso.Engine engine, long discId)
        {
            if (handler == null)
            {
                throw new ArgumentNullException("handler");
            }
            _handler = handler;
            _discId = discId;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            labelAlbum = new Label();
            listTracks = new CheckedListBox();
            progress = new ProgressBar();
            labelStatus = new Label();
            buttonRip = new CommandButton();
            buttonCancel = new CommandButton();
            worker = new BackgroundWorker();
            SuspendLayout();

            labelAlbum.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelAlbum.Location = new Point(12, 9);
            labelAlbum.Size = new Size(376, 20);
            labelAlbum.UseMnemonic = false;

            listTracks.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listTracks.BackColor = Color.Black;
            listTracks.ForeColor = Color.White;
            listTracks.CheckOnClick = true;
            listTracks.IntegralHeight = false;
            listTracks.Location = new Point(12, 32);
            listTracks.Size = new Size(376, 230);

            progress.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            progress.Location = new Point(12, 270);
            progress.Size = new Size(376, 16);

            labelStatus.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            labelStatus.Location = new Point(12, 292);
            labelStatus.Size = new Size(376, 20);

            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Location = new Point(190, 322);
            buttonCancel.MaximumSize = new Size(96, 26);
            buttonCancel.MinimumSize = new Size(96, 26);
            buttonCancel.Size = new Size(96, 26);
            buttonCancel.Shadow = false;
            buttonCancel.TabStop = false;
            buttonCancel.Text = "Cancel";
            buttonCancel.Click += new EventHandler(buttonCancel_Click);

            buttonRip.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonRip.Location = new Point(292, 322);
            buttonRip.MaximumSize = new Size(96, 26);
            buttonRip.MinimumSize = new Size(96, 26);
            buttonRip.Size = new Size(96, 26);
            buttonRip.Shadow = false;
            buttonRip.TabStop = false;
            buttonRip.Text = "Rip";
            buttonRip.Click += new EventHandler(buttonRip_Click);

            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);

            BackColor = Color.Black;
            ForeColor = Color.White;
            ClientSize = new Size(400, 360);
            MinimumSize = new Size(300, 300);
            Controls.Add(labelAlbum);
            Controls.Add(listTracks);
            Controls.Add(progress);
            Controls.Add(labelStatus);
            Controls.Add(buttonCancel);
            Controls.Add(buttonRip);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Rip CD";
            Load += new EventHandler(RipperForm_Load);
            FormClosing += new FormClosingEventHandler(RipperForm_FormClosing);
            ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposing the drive releases the handle opened on load. The lock is released
                // explicitly only after a complete rip.
                _drive.Dispose();
                worker.Dispose();
            }
            base.Dispose(disposing);
        }

        private void RipperForm_Load(object sender, EventArgs e)
        {
            buttonRip.Enabled = false;
            // The ripper reads through a drive of its own, locked so the disc stays in.
            IList<char> drives = CDDrive.GetCDDriveLetters();
            // Only the first drive letter is tried. The checks short-circuit, so a drive that
            // fails to open is never refreshed or locked, and any failure leaves Rip disabled.
            if (drives.Count == 0 || !_drive.Open(drives[0]) || !_drive.Refresh() || !_drive.LockCD())
            {
                labelStatus.Text = "No disc";
                return;
            }

            // The disc row carries its album with the disc's catalogue tracks (no file); those
            // ripped already have a row of their own with a file and are not offered again.
            Proxy<Disc.Field> disc = _handler.Disc.GetOne(Disc.Field.Id, _discId);
            // A missing disc row and a disc with no album both end at the message below.
            _album = disc == null ? null : disc.FirstSpecificProxy<Album.Field>();
            if (_album == null)
            {
                labelStatus.Text = "All the tracks of this disc are already in the library.";
                return;
            }
            _amgAlbumId = disc.ValueString(Disc.Field.AmgAlbumId);
            labelAlbum.Text = _album.ValueString(Album.Field.Title);
            foreach (Proxy<Track.Field> track in _album.SpecificProxies<Track.Field>())
            {
                long? number = track.ValueLong(Track.Field.Sequence);
                // Query keys: the same remote id, with the file path under a Null/Not condition,
                // which finds a row that already holds a file for this track.
                Dictionary<object, object> ripped = new Dictionary<object, object>(2);
                ripped.Add(Track.Field.RemoteId, track.ValueLong(Track.Field.RemoteId));
                ripped.Add(Track.Field.FilePath, new ExtendedValue(ExtendedValueType.Null, ExtendedValueOperation.Not));
                // Tracks without a sequence number are skipped. This lets the worker and
                // RipItem.ToString read Sequence with .Value.
                if (number.HasValue && _drive.IsAudioTrack((int)number.Value) && _handler.Track.GetOne(ripped) == null)
                {
                    listTracks.Items.Add(new RipItem(track), true);
                }
            }
            buttonRip.Enabled = listTracks.Items.Count > 0;
            labelStatus.Text = listTracks.Items.Count + " tracks to rip";
        }

        private void buttonRip_Click(object sender, EventArgs e)
        {
            // Stops a second rip from starting while one is running, and ignores a click when
            // nothing is checked.
            if (worker.IsBusy || listTracks.CheckedItems.Count == 0)
            {
                return;
            }
            // The checked items are copied into a list, because the worker must not enumerate the
            // control's collection from its thread.
            List<RipItem> items = new List<RipItem>();
            foreach (RipItem item in listTracks.CheckedItems)
            {
                items.Add(item);
            }
            _format = Config.RipFormat.ToLowerInvariant();
            string title = _album.ValueString(Album.Field.Title);
            // An empty or missing title falls back to the disc id, e.g. "42". The name is cleaned
            // before it becomes a folder.
            _folder = Path.Combine(Config.RipFolder, CleanName(String.IsNullOrEmpty(title) ? _discId.ToString() : title));
            Directory.CreateDirectory(_folder);

            listTracks.Enabled = false;
            buttonRip.Enabled = false;
            progress.Value = 0;
            // From here until RunWorkerCompleted, the list and the Rip button stay disabled, so
            // the selection and _folder/_format cannot change mid-rip.
            worker.RunWorkerAsync(items);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (worker.IsBusy)
            {
                labelStatus.Text = "Cancelling...";
                // This only sets CancellationPending. The worker sees it in its read callback and
                // after each read, and the form learns of the stop in RunWorkerCompleted.
                worker.CancelAsync();
            }
            else
            {
                Close();
            }
        }

        private void RipperForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A running rip is stopped first; the form closes when it has.
            if (worker.IsBusy)
            {
                _closing = true;
                worker.CancelAsync();
                // Keeps the form open. RunWorkerCompleted calls Close again once the worker is
                // idle, and that call passes this check.
                e.Cancel = true;
            }
        }

        #region Ripping (worker thread)

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            List<RipItem> items = (List<RipItem>)e.Argument;
            for (int i = 0; i < items.Count; i++)
            {
                Proxy<Track.Field> track = items[i].Row;
                int number = (int)track.ValueLong(Track.Field.Sequence).Value;
                // A copy of i for the read callback below, which computes overall progress from
                // the tracks already done.
                int done = i;
                // Progress at the start of track i. For example, the second of 4 tracks gives 1 *
                // 100 / 4 = 25.
                int percent = i * 100 / items.Count;
                worker.ReportProgress(percent, "Reading track " + number + " (" + (i + 1) + " of " + items.Count + ")");

                // GetTempFileName creates an empty file, which File.Create then overwrites. The
                // encoded path adds the extension, e.g. "x.tmp.flac", and the finally block
                // removes both.
                string wav = Path.GetTempFileName();
                string encoded = wav + "." + _format;
                try
                {
                    bool read;
                    using (FileStream output = File.Create(wav))
                    {
                        // The header needs the data size before any samples are written, so it
                        // takes the track size from the drive.
                        WriteWaveHeader(output, _drive.TrackSize(number));
                        read = _drive.ReadTrack(number, output, delegate(long bytesRead, long bytesTotal)
                        {
                            // Long arithmetic over all tracks. With 4 tracks, done = 1 and half of
                            // the bytes read: (100 + 50) / 4 = 37.
                            int p = (int)((done * 100 + bytesRead * 100 / bytesTotal) / items.Count);
                            // Reports only when the whole percentage changes, which keeps UI
                            // messages to about one per percent.
                            if (p != percent)
                            {
                                percent = p;
                                worker.ReportProgress(p);
                            }
                            // The callback returns false once cancellation is requested.
                            return !worker.CancellationPending;
                        });
                    }
                    // Checked after the stream is closed, so the finally block can delete the
                    // partial file. The return still runs that block.
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    if (!read)
                    {
                        // The exception ends the whole loop and reaches RunWorkerCompleted as
                        // e.Error. Tracks already ripped keep their rows.
                        throw new IOException("Track " + number + " could not be read.");
                    }

                    worker.ReportProgress(percent, "Encoding track " + number + " as " + _format);
                    Encode(wav, encoded);
                    WriteTags(encoded, track);

                    string title = track.ValueString(Track.Field.Title);
                    // For example, track 7 titled "Act 1: Scene 2" in flac gives "07 Act 1_ Scene
                    // 2.flac". An empty title gives "07.flac".
                    string file = Path.Combine(_folder, number.ToString("00") + (String.IsNullOrEmpty(title) ? "" : " " + CleanName(title)) + "." + _format);
                    if (File.Exists(file))
                    {
                        // File.Move throws when the target exists, so an earlier file of the same
                        // name is replaced.
                        File.Delete(file);
                    }
                    File.Move(encoded, file);
                    // The proxy gets its file path here on the worker thread. The database write
                    // waits for the report below.
                    track[Track.Field.FilePath] = file;
                    // The library row is written on the form's thread.
                    worker.ReportProgress(percent, items[i]);
                }
                finally
                {
                    File.Delete(wav);
                    File.Delete(encoded);
                }
            }
        }

        /// <summary>
        /// Writes the header of a RIFF WAVE file of CD audio (44.1 kHz, 16-bit, stereo) holding the
        /// given number of bytes of samples.
        /// </summary>
        private static void WriteWaveHeader(Stream output, long dataSize)
        {
            // The writer is flushed but not disposed, because disposing it would close the stream
            // that ReadTrack then appends samples to.
            BinaryWriter writer = new BinaryWriter(output);
            writer.Write(new char[] { 'R', 'I', 'F', 'F' });
            // RIFF chunk size: the 44-byte header minus the 8 bytes of "RIFF" and this field, plus
            // the samples.
            writer.Write((uint)(36 + dataSize));
            writer.Write(new char[] { 'W', 'A', 'V', 'E', 'f', 'm', 't', ' ' });
            // Size of the fmt chunk body: 16 bytes for PCM.
            writer.Write(16);
            writer.Write((short)1);         // PCM
            writer.Write((short)2);         // channels
            writer.Write(44100);            // samples a second
            writer.Write(44100 * 4);        // bytes a second
            writer.Write((short)4);         // bytes a sample frame
            writer.Write((short)16);        // bits a sample
            writer.Write(new char[] { 'd', 'a', 't', 'a' });
            writer.Write((uint)dataSize);
            writer.Flush();
        }

        /// <summary>
        /// Turns the wave file into the rip format: wav as it is, flac and mp3 through the flac and
        /// lame programs.
        /// </summary>
        private void Encode(string wav, string output)
        {
            string program;
            string arguments;
            switch (_format)
            {
                case "wav":
                    // For wav, the temp file already is the result; it is copied so the finally
                    // block in the worker can still delete both paths.
                    File.Copy(wav, output, true);
                    return;
                case "flac":
                    program = "flac";
                    arguments = "--silent --force -o \"" + output + "\" \"" + wav + "\"";
                    break;
                case "mp3":
                    program = "lame";
                    arguments = "--quiet \"" + wav + "\" \"" + output + "\"";
                    break;
                default:
                    throw new NotSupportedException("The rip format " + _format + " is not supported.");
            }
            ProcessStartInfo info = new ProcessStartInfo(program, arguments);
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            using (Process process = Process.Start(info))
            {
                // Blocks only the worker thread. A nonzero exit code becomes an IOException that
                // fails the rip.
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new IOException(program + " failed to encode the track (exit code " + process.ExitCode + ").");
                }
            }
        }

        /// <summary>
        /// Tags the file with the track's details and the ids the library reads back on import:
        /// Xiph comments in flac, ID3v2 frames in mp3 and wav. The file's audio properties are
        /// then set on the track.
        /// </summary>
        private void WriteTags(string file, Proxy<Track.Field> track)
        {
            string isrc = track.ValueString(Track.Field.ISRC);
            long? trackId = track.ValueLong(Track.Field.RemoteId);
            long? albumId = _album.ValueLong(Album.Field.RemoteId);
            string albumUrl = track.ValueString(Track.Field.StoreUrl);

            using (TagLib.File f = TagLib.File.Create(file))
            {
                if (_format == "flac")
                {
                    // The true argument creates the Xiph tag when the file has none, so the cast
                    // and SetField calls below have a tag to work on.
                    TagLib.Ogg.XiphComment xiph = (TagLib.Ogg.XiphComment)f.GetTag(TagLib.TagTypes.Xiph, true);
                    if (!String.IsNullOrEmpty(isrc)) { xiph.SetField("ISRC", isrc); }
                    if (trackId.HasValue) { xiph.SetField("bralevanTrackId", trackId.Value.ToString()); }
                    if (albumId.HasValue) { xiph.SetField("bralevanAlbumId", albumId.Value.ToString()); }
                    if (!String.IsNullOrEmpty(albumUrl)) { xiph.SetField("bralevanAlbumUrl", albumUrl); }
                    if (!String.IsNullOrEmpty(_amgAlbumId)) { xiph.SetField("AMG ALBUM ID", _amgAlbumId); }
                }
                else
                {
                    // Any format other than flac, which can only be wav or mp3 after Encode, gets
                    // an ID3v2 tag, created if absent.
                    TagLib.Id3v2.Tag id3 = (TagLib.Id3v2.Tag)f.GetTag(TagLib.TagTypes.Id3v2, true);
                    if (!String.IsNullOrEmpty(isrc)) { id3.SetTextFrame("TSRC", isrc); }
                    if (trackId.HasValue) { SetUserText(id3, "bralevanTrackId", trackId.Value.ToString()); }
                    if (albumId.HasValue) { SetUserText(id3, "bralevanAlbumId", albumId.Value.ToString()); }
                    if (!String.IsNullOrEmpty(albumUrl)) { SetUserText(id3, "bralevanAlbumUrl", albumUrl); }
                    if (!String.IsNullOrEmpty(_amgAlbumId)) { SetUserText(id3, "AMG ALBUM ID", _amgAlbumId); }
                }

                TagLib.Tag tag = f.Tag;
                tag.Title = track.ValueString(Track.Field.Title);
                tag.Album = _album.ValueString(Album.Field.Title);
                if (!String.IsNullOrEmpty(_album.ValueString(Album.Field.Artist))) { tag.AlbumArtists = new string[] { _album.ValueString(Album.Field.Artist) }; }
                if (!String.IsNullOrEmpty(track.ValueString(Track.Field.Artist))) { tag.Performers = new string[] { track.ValueString(Track.Field.Artist) }; }
                if (!String.IsNullOrEmpty(track.ValueString(Track.Field.Composer))) { tag.Composers = new string[] { track.ValueString(Track.Field.Composer) }; }
                if (!String.IsNullOrEmpty(track.ValueString(Track.Field.Conductor))) { tag.Conductor = track.ValueString(Track.Field.Conductor); }
                if (!String.IsNullOrEmpty(track.ValueString(Track.Field.Genre))) { tag.Genres = new string[] { track.ValueString(Track.Field.Genre) }; }
                tag.Track = (uint)track.ValueLong(Track.Field.Sequence).Value;
                // Missing counts are written as 0.
                tag.TrackCount = (uint)(track.ValueLong(Track.Field.TrackCount) ?? 0);
                tag.Disc = (uint)(track.ValueLong(Track.Field.DiscNumber) ?? 0);
                tag.DiscCount = (uint)(_album.ValueLong(Album.Field.DiscCount) ?? 0);
                // Saved before the properties are read, so the track fields below come from the
                // tagged file.
                f.Save();

                // Set the way a file import sets them: the length as minutes:seconds.
                TimeSpan ts = f.Properties.Duration;
                track[Track.Field.Bitrate] = f.Properties.AudioBitrate;
                track[Track.Field.SampleRate] = f.Properties.AudioSampleRate;
                track[Track.Field.Channels] = f.Properties.AudioChannels;
                // Hours fold into the minutes, so a length of 1 h 2 min 5 s gives "62:05".
                track[Track.Field.Duration] = (ts.Hours * 60 + ts.Minutes).ToString("00") + ":" + ts.Seconds.ToString("00");
            }
        }

        private static void SetUserText(TagLib.Id3v2.Tag id3, string description, string text)
        {
            // The true argument finds or adds the TXXX frame with this description, and its text
            // is replaced with the one value.
            TagLib.Id3v2.UserTextInformationFrame.Get(id3, description, true).Text = new string[] { text };
        }

        /// <summary>
        /// Replaces the characters a file or folder name cannot hold, e.g. "Act 1: Scene 2" gives
        /// "Act 1_ Scene 2".
        /// </summary>
        private static string CleanName(string name)
        {
            // The explicit list is added to the platform's set, which on some systems holds only a
            // few characters, so names stay the same on every system.
            foreach (char c in "\\/:*?\"<>|" + new string(Path.GetInvalidFileNameChars()))
            {
                name = name.Replace(c, '_');
            }
            return name.Trim();
        }

        #endregion

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Capped at 100, the bar's maximum, so an overshoot in the worker's arithmetic cannot
            // throw here.
            progress.Value = Math.Min(e.ProgressPercentage, 100);
            if (e.UserState is string)
            {
                labelStatus.Text = (string)e.UserState;
            }
            else if (e.UserState is RipItem)
            {
                // The ripped file gets a track row of its own, as an identified import does, and
                // the disc's catalogue row stays; the track leaves the list.
                RipItem item = (RipItem)e.UserState;
                // Without the id, Create inserts a new row with the catalogue values plus the file
                // path and audio properties set by the worker.
                item.Row.Remove(Track.Field.Id);
                _handler.Track.Create(item.Row);
                listTracks.Items.Remove(item);
            }
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            listTracks.Enabled = true;
            // Rip becomes available again only for tracks still listed, i.e. those not ripped or
            // left unchecked.
            buttonRip.Enabled = listTracks.Items.Count > 0;
            if (e.Error != null)
            {
                labelStatus.Text = "The rip failed.";
                MessageBox.Show(this, e.Error.Message);
            }
            else if (e.Cancelled)
            {
                labelStatus.Text = "The rip was cancelled.";
            }
            else
            {
                progress.Value = 100;
                labelStatus.Text = "The rip is complete.";
                // With every track of the disc ripped, the disc is done with.
                if (listTracks.Items.Count == 0)
                {
                    // The drive was locked on load, so it is unlocked before the eject.
                    _drive.UnLockCD();
                    _drive.EjectCD();
                }
            }
            if (_closing)
            {
                // The worker is no longer busy, so FormClosing lets this close through.
                Close();
            }
        }

        /// <summary>
        /// A track of the list, shown as its number and title.
        /// </summary>
        private class RipItem
        {
            public readonly Proxy<Track.Field> Row;

            public RipItem(Proxy<Track.Field> row)
            {
                Row = row;
            }

            public override string ToString()
            {
                // CheckedListBox shows this text; sequence 3 titled "Intro" gives "03. Intro".
                return Row.ValueLong(Track.Field.Sequence).Value.ToString("00") + ". " + Row.ValueString(Track.Field.Title);
            }
        }
    }
}

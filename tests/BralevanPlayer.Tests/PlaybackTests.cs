/*
 * Drives playback through the main window using real audio files. Wav writes silent PCM files for
 * tracks to point at. Until polls a condition while pumping the window thread's message loop, so
 * player state changes that arrive as posted callbacks can be awaited. Each test runs inside
 * WindowTests.Run, gives library track proxies lengths and file paths, then calls the form's
 * private event handlers by reflection and checks player state, the current track and control
 * text. Tracks last three or six seconds, so ten-second waits cover a whole track ending.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Bralevan.Player.Controls;
using Bralevan.Player.Data;
using Bralevan.Player.Data.Define;
using Xunit;
using View = Bralevan.Player.Data.View;

namespace Bralevan.Player.Tests
{
    public class PlaybackTests
    {
        /// <summary>Writes a silent 44.1 kHz 16-bit stereo wav file of the given length.</summary>
        internal static string Wav(string path, int seconds)
        {
            // The folder must exist before File.Create, and callers pass paths under folders not
            // yet made.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Each sample frame is four bytes (two channels of 16 bits), so 3 seconds gives 3 *
            // 44100 * 4 = 529200 bytes of zeros.
            int data = seconds * 44100 * 4;
            using (var w = new BinaryWriter(File.Create(path)))
            {
                // In the RIFF header the size field counts everything after itself: 36 bytes for
                // "WAVE", the fmt chunk and the data chunk header, plus the samples. ToCharArray
                // writes the four tag bytes alone, whereas Write(string) would add a length
                // prefix.
                w.Write("RIFF".ToCharArray()); w.Write(36 + data); w.Write("WAVEfmt ".ToCharArray());
                // The fmt chunk has a 16-byte body: format 1 (PCM), 2 channels, 44100 Hz, a byte
                // rate of 176400, block align 4 and 16 bits per sample. The short casts keep the
                // two-byte fields two bytes wide.
                w.Write(16); w.Write((short)1); w.Write((short)2); w.Write(44100); w.Write(44100 * 4); w.Write((short)4); w.Write((short)16);
                // The data chunk is its size followed by the zero samples.
                w.Write("data".ToCharArray()); w.Write(data); w.Write(new byte[data]);
            }
            return path;
        }

        /// <summary>
        /// Polls condition every 20 ms for up to the given seconds, calling Application.DoEvents so
        /// handlers posted to this thread run in between. The condition is evaluated once more for
        /// the assertion, so it always runs at least twice, which matters when it has side effects.
        /// The caller-line argument points the failure message at the waiting call.
        /// </summary>
        internal static void Until(Func<bool> condition, int seconds, [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.Elapsed.TotalSeconds < seconds)
            {
                // Without pumping here, callbacks posted to this STA thread never run and the
                // condition cannot change.
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Assert.True(condition(), "waited at line " + line);
        }

        [Fact]
        public void AlbumPlaysPausesSkipsAndStopsAtTheEnd()
        {
            // Config is set before Run so the window is built with it.
            Config.DefaultTab = Tab.Collection;
            WindowTests.Run((form, handler, player) =>
            {
                string folder = Path.Combine(Library.Home, "play");
                Library.AddAlbum(handler, "Goldberg", "Goldberg Variations", "Keyboard", "Baroque", "Aria", "Variatio 1");
                // Ordering by sequence makes tracks[0] the album's first track and tracks[1] its
                // second.
                var tracks = new List<Proxy<Track.Field>>(handler.Track.Get(Track.Field.Sequence));
                for (int i = 0; i < tracks.Count; i++)
                {
                    // Length and path are set only on the proxies handed to the player, not
                    // written back through the handler.
                    tracks[i][Track.Field.Length] = 3L;
                    tracks[i][Track.Field.FilePath] = Wav(Path.Combine(folder, i + ".wav"), 3);
                }
                player.Add(tracks, true);
                WindowTests.Call(form, "buttonPlay_Click", form, EventArgs.Empty);
                Until(() => player.State == PlayState.Play, 10);
                // On the first track of the list there is nothing to skip back to, so the button
                // is off.
                Assert.False(WindowTests.Field<Control>(form, "buttonSkipBack").Enabled);

                WindowTests.Call(form, "buttonPause_Click", form, EventArgs.Empty);
                Until(() => player.State == PlayState.Pause, 10);
                // The pause holds past the second after loading, when the ready state's timer ticks.
                double? held = player.Position;
                // The thread sleeps without pumping and then pumps once, so any timer that came
                // due in the meantime fires before the checks.
                System.Threading.Thread.Sleep(1500);
                Application.DoEvents();
                Assert.Equal(PlayState.Pause, player.State);
                Assert.Equal(held, player.Position);

                WindowTests.Call(form, "buttonSkipForward_Click", form, EventArgs.Empty);
                Until(() => player.State == PlayState.Play && player.CurrentTrack == tracks[1], 10);
                // Once on the last of the two tracks, skip forward is off.
                Assert.False(WindowTests.Field<Control>(form, "buttonSkipForward").Enabled);
                WindowTests.Call(form, "buttonSkipBack_Click", form, EventArgs.Empty);
                Until(() => player.CurrentTrack == tracks[0] && player.State == PlayState.Play, 10);
                // A second skip back on the first track stays there instead of wrapping to the
                // end.
                WindowTests.Call(form, "buttonSkipBack_Click", form, EventArgs.Empty);
                Until(() => player.CurrentTrack == tracks[0], 10);

                // Volume is clamped, so 150 reads back as 100.
                player.Volume = 150;
                Assert.Equal(100, player.Volume);

                // The first track ends and the second follows; the end of the list stops.
                Until(() => player.CurrentTrack == tracks[1], 10);
                // A three-second track ends well within ten seconds; running past the last track
                // leaves the Play state and resets the status label.
                Until(() => player.State != PlayState.Play, 10);
                Assert.Equal("Ready and waiting.", WindowTests.Field<Label>(form, "labelStatus").Text);
            });
        }

        [Fact]
        public void DoubleClicksPlaySeekingMovesThePositionAndTheTrayMenuWorksThePlayer()
        {
            Config.DefaultTab = Tab.Collection;
            Config.DefaultView = View.Album;
            WindowTests.Run((form, handler, player) =>
            {
                Library.AddAlbum(handler, "Goldberg", "Goldberg Variations", "Keyboard", "Baroque", "Aria");
                Library.AddAlbum(handler, "Nocturnes", "Nocturnes Op. 9", "Piano", "Romantic", "No. 1", "No. 2");
                // Ordering by id gives insertion order: Aria, then No. 1 and No. 2.
                var tracks = new List<Proxy<Track.Field>>(handler.Track.Get(Track.Field.Id));
                foreach (var track in tracks)
                {
                    track[Track.Field.Length] = 6L;
                    track[Track.Field.FilePath] = Wav(Path.Combine(Library.Home, "seek", track.ValueLong(Track.Field.Id) + ".wav"), 6);
                    // Written back so that views and the player, which load tracks through the
                    // handler, see the length and file.
                    handler.Track.Update(track, Track.Field.Id, Track.Field.Length, Track.Field.FilePath);
                }
                var playlist = new Playlist().CreateProxy();
                playlist[Playlist.Field.Name] = "Evening";
                var item = new PlaylistItem().CreateProxy();
                item[PlaylistItem.Field.TrackId] = tracks[0].ValueLong(Track.Field.Id);
                item[PlaylistItem.Field.Sequence] = 1L;
                playlist.Proxies.Add(item);
                handler.Playlist.Create(playlist);
                // Yields the title only while playing and null otherwise, so a wait on it needs
                // both the state and the track.
                Func<string> playing = () => player.State == PlayState.Play ? player.CurrentTrack.ValueString(Track.Field.Title) : null;
                var left = WindowTests.Field<Panel>(form, "panelTopLeft");
                var right = WindowTests.Field<Panel>(form, "panelTopRight");

                // A double-click on an album plays it from the start; the status names the track.
                WindowTests.Call(form, "picSearch_Click", form, EventArgs.Empty);
                // Index 1 is the second album shown, Nocturnes; the click selects it before the
                // double-click.
                var album = WindowTests.Items<DisplayItem>(left)[1];
                WindowTests.Call(form, "albumItem_Click", album, EventArgs.Empty);
                WindowTests.Call(form, "AlbumWork_DoubleClick", album, EventArgs.Empty);
                Until(() => playing() == "No. 1", 10);
                Until(() => WindowTests.Field<Label>(form, "labelStatus").Text == "Playing: No. 1 from Nocturnes Op. 9", 10);

                // While the slider is held the position does not move it; letting go seeks there.
                var slider = WindowTests.Field<Dotnetrix.Controls.TrackBar>(form, "trackPosition");
                // The slider's maximum equals the six-second track length.
                Assert.Equal(6, slider.Maximum);
                WindowTests.Call(form, "trackPosition_MouseDown", slider, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                slider.Value = 4;
                // A timer tick while the slider is held leaves the user's value of 4 in place.
                WindowTests.Call(form, "timerPosition_Tick", form, EventArgs.Empty);
                Assert.Equal(4, slider.Value);
                WindowTests.Call(form, "trackPosition_MouseUp", slider, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                // Checked with >= because playback keeps running after the seek.
                Assert.True(player.Position >= 4);
                Until(() => WindowTests.Field<Label>(form, "labelPosition").Text == "00:04", 5);

                // A double-click on a track plays that track, marked in the list.
                var items = WindowTests.Items<TrackItem>(right);
                WindowTests.Call(form, "Track_DoubleClick", items[1], EventArgs.Empty);
                Until(() => playing() == "No. 2", 10);
                // The playing track's row is marked light grey.
                Assert.Equal(Colors.LightGrey, items[1].BackColor);

                // The tray menu's items do what the buttons do.
                WindowTests.Field<ToolStripMenuItem>(form, "pauseToolStripMenuItem").PerformClick();
                Until(() => player.State == PlayState.Pause, 10);
                WindowTests.Field<ToolStripMenuItem>(form, "playToolStripMenuItem").PerformClick();
                Until(() => playing() == "No. 2", 10);
                WindowTests.Field<ToolStripMenuItem>(form, "backToolStripMenuItem").PerformClick();
                Until(() => playing() == "No. 1", 10);
                WindowTests.Field<ToolStripMenuItem>(form, "forwardToolStripMenuItem").PerformClick();
                Until(() => playing() == "No. 2", 10);

                // The Playing view lists the player's tracks.
                WindowTests.Field<RadioButton>(form, "radioFilterPlaying").PerformClick();
                Assert.Equal(new[] { "No. 1", "No. 2" }, WindowTests.Items<TrackItem>(right).ConvertAll(t => t.TrackTitle));

                // A playlist shows its tracks; a double-click on one plays the playlist.
                WindowTests.Field<RadioButton>(form, "radioFilterPlaylist").PerformClick();
                items = WindowTests.Items<TrackItem>(right);
                Assert.Equal(new[] { "Aria" }, items.ConvertAll(t => t.TrackTitle));
                WindowTests.Call(form, "Track_DoubleClick", items[0], EventArgs.Empty);
                Until(() => playing() == "Aria", 10);
                // Playing from the playlist replaces the player's list with its single item.
                Assert.Single(player.Playlist);
            });
        }
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Bralevan.Player.Data;
using Bralevan.Player.Data.Define;
using Xunit;

namespace Bralevan.Player.Tests
{
    public class PlaybackTests
    {
        /// <summary>Writes a silent 44.1 kHz 16-bit stereo wav file of the given length.</summary>
        internal static string Wav(string path, int seconds)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            int data = seconds * 44100 * 4;
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write("RIFF".ToCharArray()); w.Write(36 + data); w.Write("WAVEfmt ".ToCharArray());
                w.Write(16); w.Write((short)1); w.Write((short)2); w.Write(44100); w.Write(44100 * 4); w.Write((short)4); w.Write((short)16);
                w.Write("data".ToCharArray()); w.Write(data); w.Write(new byte[data]);
            }
            return path;
        }

        internal static void Until(Func<bool> condition, int seconds, [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.Elapsed.TotalSeconds < seconds)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Assert.True(condition(), "waited at line " + line);
        }

        [Fact]
        public void AlbumPlaysPausesSkipsAndStopsAtTheEnd()
        {
            Config.DefaultTab = Tab.Collection;
            WindowTests.Run((form, handler, player) =>
            {
                string folder = Path.Combine(Library.Home, "play");
                Library.AddAlbum(handler, "Goldberg", "Goldberg Variations", "Keyboard", "Baroque", "Aria", "Variatio 1");
                var tracks = new List<Proxy<Track.Field>>(handler.Track.Get(Track.Field.Sequence));
                for (int i = 0; i < tracks.Count; i++)
                {
                    tracks[i][Track.Field.Length] = 3L;
                    tracks[i][Track.Field.FilePath] = Wav(Path.Combine(folder, i + ".wav"), 3);
                }
                player.Add(tracks, true);
                WindowTests.Call(form, "buttonPlay_Click", form, EventArgs.Empty);
                Until(() => player.State == PlayState.Play, 10);
                Assert.False(WindowTests.Field<Control>(form, "buttonSkipBack").Enabled);

                WindowTests.Call(form, "buttonPause_Click", form, EventArgs.Empty);
                Until(() => player.State == PlayState.Pause, 10);
                double? held = player.Position;
                System.Threading.Thread.Sleep(300);
                Application.DoEvents();
                Assert.Equal(held, player.Position);

                WindowTests.Call(form, "buttonSkipForward_Click", form, EventArgs.Empty);
                Until(() => player.State == PlayState.Play && player.CurrentTrack == tracks[1], 10);
                Assert.False(WindowTests.Field<Control>(form, "buttonSkipForward").Enabled);
                WindowTests.Call(form, "buttonSkipBack_Click", form, EventArgs.Empty);
                Until(() => player.CurrentTrack == tracks[0] && player.State == PlayState.Play, 10);
                WindowTests.Call(form, "buttonSkipBack_Click", form, EventArgs.Empty);
                Until(() => player.CurrentTrack == tracks[0], 10);

                player.Volume = 150;
                Assert.Equal(100, player.Volume);

                // The first track ends and the second follows; the end of the list stops.
                Until(() => player.CurrentTrack == tracks[1], 10);
                Until(() => player.State != PlayState.Play, 10);
                Assert.Equal("Ready and waiting.", WindowTests.Field<Label>(form, "labelStatus").Text);
            });
        }
    }
}

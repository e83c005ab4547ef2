// Stand-in for an audio-CD drive, a device these machines lack. The folder named by the
// environment variable BRALEVAN_CD holds the disc in drive D: as trackNN.wav files
// (44.1 kHz, 16-bit, stereo), one a track; no folder, or one without tracks, is an empty drive.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CdRom
{
    public static class CdRomDevice
    {
        public const char DriveLetter = 'D';
        public const int SectorSize = 2352;
        public const int SectorsPerSecond = 75;
        public const int LeadIn = 150;

        private static string _ejected;

        public static string Folder
        {
            get { return Environment.GetEnvironmentVariable("BRALEVAN_CD"); }
        }

        /// <summary>The disc's track files in order; empty when no disc is in.</summary>
        public static string[] TrackFiles()
        {
            string folder = Folder;
            string[] files = String.IsNullOrEmpty(folder) || !Directory.Exists(folder) ? new string[0]
                : Directory.GetFiles(folder, "track*.wav").OrderBy(f => f, StringComparer.OrdinalIgnoreCase).ToArray();
            // An ejected disc stays out until it is taken out (no folder or no tracks) or the
            // folder holds another set of tracks.
            if (files.Length == 0)
                _ejected = null;
            if (_ejected != null && _ejected == String.Join("|", files))
                return new string[0];
            return files;
        }

        public static bool HasDisc
        {
            get { return TrackFiles().Length > 0; }
        }

        public static void Eject()
        {
            _ejected = String.Join("|", TrackFiles());
        }

        /// <summary>Length of each track in sectors, a part sector counting whole.</summary>
        public static int[] TrackSectors()
        {
            return TrackFiles().Select(f => (int)((DataChunk(f).Value + SectorSize - 1) / SectorSize)).ToArray();
        }

        /// <summary>Start sector of each track, lead-in included, and last the lead-out.</summary>
        public static int[] TableOfContents()
        {
            var toc = new List<int> { LeadIn };
            foreach (int n in TrackSectors())
                toc.Add(toc[toc.Count - 1] + n);
            return toc.ToArray();
        }

        /// <summary>Reads count sectors of a track (1-based) from a sector of it; returns the bytes read,
        /// the last sector of a track padded with silence.</summary>
        public static int ReadSectors(int track, long sector, int count, byte[] buffer)
        {
            string file = TrackFiles()[track - 1];
            KeyValuePair<long, long> chunk = DataChunk(file);
            long total = (chunk.Value + SectorSize - 1) / SectorSize;
            if (sector >= total)
                return 0;
            int n = (int)Math.Min(count, total - sector) * SectorSize;
            Array.Clear(buffer, 0, n);
            using (var fs = File.OpenRead(file))
            {
                fs.Position = chunk.Key + sector * SectorSize;
                long left = Math.Min(n, chunk.Value - sector * SectorSize);
                int read = 0;
                while (read < left)
                {
                    int r = fs.Read(buffer, read, (int)(left - read));
                    if (r <= 0)
                        break;
                    read += r;
                }
            }
            return n;
        }

        /// <summary>Offset and length of the samples in a RIFF WAVE file.</summary>
        private static KeyValuePair<long, long> DataChunk(string file)
        {
            using (var r = new BinaryReader(File.OpenRead(file)))
            {
                r.BaseStream.Position = 12;
                while (r.BaseStream.Position + 8 <= r.BaseStream.Length)
                {
                    string id = new string(r.ReadChars(4));
                    long size = r.ReadUInt32();
                    if (id == "data")
                        return new KeyValuePair<long, long>(r.BaseStream.Position, Math.Min(size, r.BaseStream.Length - r.BaseStream.Position));
                    r.BaseStream.Position += size + (size & 1);
                }
            }
            return new KeyValuePair<long, long>(0, 0);
        }
    }
}

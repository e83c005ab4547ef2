using System;
using System.Collections.Generic;
using System.IO;
using CdRom;

namespace Bralevan.Player.Drive
{
    /// <summary>
    /// Reports how far a track read has got; returning false stops the read.
    /// </summary>
    public delegate bool CdReadProgressHandler(long bytesRead, long bytesTotal);

    /// <summary>
    /// An audio CD drive: its table of contents, the FreeDB disc id, reading tracks as raw
    /// 44.1 kHz 16-bit stereo samples, locking and ejecting.
    /// </summary>
    public class CDDrive : IDisposable
    {
        /// <summary>
        /// Bytes in one raw audio sector; 75 sectors make one second.
        /// </summary>
        public const int SECTOR_SIZE = CdRomDevice.SectorSize;
        public const int SECTORS_PER_SECOND = CdRomDevice.SectorsPerSecond;

        /// <summary>
        /// Sectors asked for in one read.
        /// </summary>
        private const int SECTORS_PER_READ = 26;

        /// <summary>
        /// Locks held on the drive by all instances; the disc cannot be ejected while any is held.
        /// </summary>
        private static int _locks;

        private char _drive = '\0';
        private bool _locked;

        /// <summary>
        /// Start sector of each track and last the lead-out, as read by Refresh.
        /// </summary>
        private int[] _toc = new int[0];

        /// <summary>
        /// The letters of the CD drives of this machine.
        /// </summary>
        public static IList<char> GetCDDriveLetters()
        {
            return new List<char>(new char[] { CdRomDevice.DriveLetter });
        }

        /// <summary>
        /// Tells whether the drive holds a disc.
        /// </summary>
        public static bool IsReady(char drive)
        {
            using (CDDrive cd = new CDDrive())
            {
                return cd.Open(drive) && cd.IsCDReady();
            }
        }

        /// <summary>
        /// The FreeDB disc id of the disc in the drive, 8 hex digits, or null when there is no disc.
        /// </summary>
        public static string DiscId(char drive)
        {
            using (CDDrive cd = new CDDrive())
            {
                if (!cd.Open(drive) || !cd.Refresh())
                {
                    return null;
                }
                int tracks = cd.GetNumTracks();
                // The digit sums of each track's start in seconds, the lead-in included, e.g. a
                // start of 182 s adds 1 + 8 + 2.
                int n = 0;
                for (int i = 0; i < tracks; i++)
                {
                    for (int s = cd._toc[i] / SECTORS_PER_SECOND; s > 0; s /= 10)
                    {
                        n += s % 10;
                    }
                }
                int length = cd._toc[tracks] / SECTORS_PER_SECOND - cd._toc[0] / SECTORS_PER_SECOND;
                return ((uint)((n % 0xff) << 24 | length << 8 | tracks)).ToString("x8");
            }
        }

        /// <summary>
        /// The files the player plays the disc's tracks from, in track order; empty with no disc.
        /// </summary>
        public static string[] GetTrackFiles(char drive)
        {
            return Char.ToUpperInvariant(drive) == CdRomDevice.DriveLetter ? CdRomDevice.TrackFiles() : new string[0];
        }

        public bool IsOpened
        {
            get { return _drive != '\0'; }
        }

        /// <summary>
        /// Opens a CD drive by its letter; false when the letter is no CD drive.
        /// </summary>
        public bool Open(char drive)
        {
            Close();
            if (!GetCDDriveLetters().Contains(Char.ToUpperInvariant(drive)))
            {
                return false;
            }
            _drive = Char.ToUpperInvariant(drive);
            return true;
        }

        public void Close()
        {
            UnLockCD();
            _drive = '\0';
            _toc = new int[0];
        }

        public bool IsCDReady()
        {
            return IsOpened && CdRomDevice.HasDisc;
        }

        /// <summary>
        /// Reads the table of contents again; false when there is no disc.
        /// </summary>
        public bool Refresh()
        {
            _toc = IsCDReady() ? CdRomDevice.TableOfContents() : new int[0];
            return _toc.Length > 1;
        }

        /// <summary>
        /// Stops the disc from being ejected until UnLockCD.
        /// </summary>
        public bool LockCD()
        {
            if (!IsOpened)
            {
                return false;
            }
            if (!_locked)
            {
                _locked = true;
                _locks++;
            }
            return true;
        }

        public bool UnLockCD()
        {
            if (!_locked)
            {
                return false;
            }
            _locked = false;
            _locks--;
            return true;
        }

        /// <summary>
        /// Ejects the disc; false while the drive is locked.
        /// </summary>
        public bool EjectCD()
        {
            if (!IsOpened || _locks > 0)
            {
                return false;
            }
            CdRomDevice.Eject();
            _toc = new int[0];
            return true;
        }

        public int GetNumTracks()
        {
            return Math.Max(_toc.Length - 1, 0);
        }

        /// <summary>
        /// Tells whether a track (1-based) holds audio. The drive reads audio discs only.
        /// </summary>
        public bool IsAudioTrack(int track)
        {
            return track >= 1 && track <= GetNumTracks();
        }

        /// <summary>
        /// Size in bytes of a track's samples (1-based), e.g. a track of 7500 sectors (100 s) is
        /// 17640000 bytes.
        /// </summary>
        public long TrackSize(int track)
        {
            return IsAudioTrack(track) ? (long)(_toc[track] - _toc[track - 1]) * SECTOR_SIZE : 0;
        }

        /// <summary>
        /// Reads a track's samples (1-based) into a stream, reporting progress after each read.
        /// Returns false when the read was stopped or failed.
        /// </summary>
        public bool ReadTrack(int track, Stream output, CdReadProgressHandler progress)
        {
            if (!IsAudioTrack(track))
            {
                return false;
            }
            int sectors = _toc[track] - _toc[track - 1];
            long total = TrackSize(track);
            long done = 0;
            byte[] buffer = new byte[SECTORS_PER_READ * SECTOR_SIZE];
            for (int sector = 0; sector < sectors; sector += SECTORS_PER_READ)
            {
                int read = CdRomDevice.ReadSectors(track, sector, Math.Min(SECTORS_PER_READ, sectors - sector), buffer);
                if (read <= 0)
                {
                    return false;
                }
                output.Write(buffer, 0, read);
                done += read;
                if (progress != null && !progress(done, total))
                {
                    return false;
                }
            }
            return true;
        }

        public void Dispose()
        {
            Close();
        }
    }
}

// Stand-in for Windows Media Player's COM control as its interop assembly (WMPLib) shows it; the
// real player is a Windows program that cannot run here. There is no sound device, so it keeps
// honest time instead: a loaded file's length is read with TagLib, play runs a clock, pause holds
// it, stop sets it back to 0, and reaching the length ends the media. Audio-CD tracks
// (drive D:\TrackNN.cda) are the track files of the CdRom stand-in. Events are raised on the
// thread that created the player, through the SynchronizationContext it had then.
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using CdRom;

namespace WMPLib
{
    public enum WMPPlayState
    {
        wmppsUndefined = 0,
        wmppsStopped = 1,
        wmppsPaused = 2,
        wmppsPlaying = 3,
        wmppsScanForward = 4,
        wmppsScanReverse = 5,
        wmppsBuffering = 6,
        wmppsWaiting = 7,
        wmppsMediaEnded = 8,
        wmppsTransitioning = 9,
        wmppsReady = 10,
        wmppsReconnecting = 11,
        wmppsLast = 12
    }

    public delegate void _WMPOCXEvents_PlayStateChangeEventHandler(int NewState);
    public delegate void _WMPOCXEvents_CdromMediaChangeEventHandler(int CdromNum);

    /// <summary>
    /// Empty in this stub, unlike the real IWMPMedia, which exposes the item's name, duration and
    /// attributes.
    /// </summary>
    public interface IWMPMedia
    {
    }

    public interface IWMPSettings
    {
        bool mute { get; set; }
        bool autoStart { get; set; }
    }

    public interface IWMPCdrom
    {
        string driveSpecifier { get; }
        void eject();
    }

    public interface IWMPCdromCollection
    {
        IWMPCdrom Item(int lIndex);
    }

    public class WindowsMediaPlayerClass
    {
        private class Media : IWMPMedia
        {
        }

        private class Settings : IWMPSettings
        {
            public bool mute { get; set; }
            public bool autoStart { get; set; }
        }

        private class Cdrom : IWMPCdrom, IWMPCdromCollection
        {
            public string driveSpecifier
            {
                get { return CdRomDevice.DriveLetter + ":"; }
            }

            public void eject()
            {
                CdRomDevice.Eject();
            }

            public IWMPCdrom Item(int lIndex)
            {
                // Only index 0 gives a drive in this stub; the real collection has one entry per
                // CD drive on the machine, and a count of them.
                if (lIndex != 0)
                    throw new ArgumentOutOfRangeException("lIndex");
                return this;
            }
        }

        // "D:\Track01.cda" names track 1 of the disc in drive D:.
        private static readonly Regex CdTrack = new Regex(@"^" + CdRomDevice.DriveLetter + @":[\\/]+Track(\d+)\.cda$", RegexOptions.IgnoreCase);

        private readonly object _lock = new object();
        private readonly SynchronizationContext _context = SynchronizationContext.Current;
        private readonly int _thread = Thread.CurrentThread.ManagedThreadId;
        private readonly Settings _settings = new Settings { autoStart = true };
        private readonly Cdrom _cdrom = new Cdrom();
        private readonly Stopwatch _clock = new Stopwatch();
        private readonly Timer _endTimer;
        private readonly Timer _cdTimer;
        private bool _hasDisc = CdRomDevice.HasDisc;
        private string _url = "";
        private Media _media;
        private double _length;
        private double _offset;
        private int _volume = 50;
        private WMPPlayState _state = WMPPlayState.wmppsUndefined;

        public event _WMPOCXEvents_PlayStateChangeEventHandler PlayStateChange;
        public event _WMPOCXEvents_CdromMediaChangeEventHandler CdromMediaChange;

        public WindowsMediaPlayerClass()
        {
            _endTimer = new Timer(EndTimer_Tick);
            // Disc changes are found by polling once a second, so CdromMediaChange comes up to a
            // second late and always names drive 0.
            _cdTimer = new Timer(CdTimer_Tick, null, 1000, 1000);
        }

        public string URL
        {
            get { return _url; }
            set
            {
                string file = null;
                Match m = CdTrack.Match(value ?? "");
                if (m.Success)
                {
                    string[] tracks = CdRomDevice.TrackFiles();
                    int n = int.Parse(m.Groups[1].Value);
                    if (n >= 1 && n <= tracks.Length)
                        file = tracks[n - 1];
                }
                else if (!String.IsNullOrEmpty(value))
                    file = value;

                double length = 0;
                bool readable = false;
                if (file != null)
                {
                    try
                    {
                        using (TagLib.File f = TagLib.File.Create(file))
                            length = f.Properties.Duration.TotalSeconds;
                        readable = true;
                    }
                    catch (Exception e)
                    {
                        // An unreadable file is only written to standard error and ends in
                        // wmppsReady with no currentItem; the real control reports it through a
                        // MediaError event, which this stub does not have.
                        Console.Error.WriteLine("WMPLib: cannot open " + value + ": " + e.Message);
                    }
                }

                lock (_lock)
                {
                    _url = value ?? "";
                    _media = readable ? new Media() : null;
                    _length = length;
                    _offset = 0;
                    _clock.Reset();
                    _endTimer.Change(Timeout.Infinite, Timeout.Infinite);
                }
                // The real control opens media asynchronously; here the file is read before the
                // setter returns, and on the creating thread Transitioning and then Playing or
                // Ready are raised before it returns.
                SetState(WMPPlayState.wmppsTransitioning);
                if (readable && _settings.autoStart)
                    play();
                else
                    SetState(WMPPlayState.wmppsReady);
            }
        }

        public WMPPlayState playState
        {
            get { lock (_lock) return _state; }
        }

        public IWMPMedia currentItem
        {
            get { lock (_lock) return _media; }
        }

        public IWMPSettings settings
        {
            get { return _settings; }
        }

        public IWMPCdromCollection cdromCollection
        {
            get { return _cdrom; }
        }

        public int volume
        {
            get { return _volume; }
            set { _volume = Math.Max(0, Math.Min(100, value)); }
        }

        public double currentPosition
        {
            get { lock (_lock) return Position; }
            set
            {
                lock (_lock)
                {
                    if (_media == null)
                        return;
                    _offset = Math.Max(0, Math.Min(_length, value));
                    if (_clock.IsRunning)
                    {
                        _clock.Restart();
                        ScheduleEnd();
                    }
                }
            }
        }

        public string currentPositionString
        {
            get
            {
                int seconds = (int)currentPosition;
                return (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
            }
        }

        public void play()
        {
            lock (_lock)
            {
                if (_media == null || _state == WMPPlayState.wmppsPlaying)
                    return;
                _clock.Restart();
                ScheduleEnd();
            }
            SetState(WMPPlayState.wmppsPlaying);
        }

        public void pause()
        {
            lock (_lock)
            {
                if (_state != WMPPlayState.wmppsPlaying)
                    return;
                _offset = Position;
                _clock.Reset();
                _endTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }
            SetState(WMPPlayState.wmppsPaused);
        }

        public void stop()
        {
            lock (_lock)
            {
                if (_media == null || _state == WMPPlayState.wmppsStopped)
                    return;
                _offset = 0;
                _clock.Reset();
                _endTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }
            SetState(WMPPlayState.wmppsStopped);
        }

        // Callers hold _lock.
        private double Position
        {
            get { return Math.Min(_length, _offset + _clock.Elapsed.TotalSeconds); }
        }

        // Callers hold _lock.
        private void ScheduleEnd()
        {
            long due = (long)Math.Ceiling((_length - Position) * 1000);
            _endTimer.Change(Math.Max(0, due), Timeout.Infinite);
        }

        private void EndTimer_Tick(object state)
        {
            lock (_lock)
            {
                if (!_clock.IsRunning)
                    return;
                if (_offset + _clock.Elapsed.TotalSeconds < _length)
                {
                    ScheduleEnd();
                    return;
                }
                _offset = 0;
                _clock.Reset();
            }
            SetState(WMPPlayState.wmppsMediaEnded);
        }

        private void CdTimer_Tick(object state)
        {
            bool hasDisc = CdRomDevice.HasDisc;
            if (hasDisc == _hasDisc)
                return;
            _hasDisc = hasDisc;
            Raise(delegate
            {
                _WMPOCXEvents_CdromMediaChangeEventHandler handler = CdromMediaChange;
                if (handler != null)
                    handler(0);
            });
        }

        private void SetState(WMPPlayState state)
        {
            lock (_lock)
                _state = state;
            Raise(delegate
            {
                _WMPOCXEvents_PlayStateChangeEventHandler handler = PlayStateChange;
                if (handler != null)
                    handler((int)state);
            });
        }

        private void Raise(Action raise)
        {
            if (_context == null || Thread.CurrentThread.ManagedThreadId == _thread)
                raise();
            else
                _context.Post(delegate { raise(); }, null);
        }
    }
}

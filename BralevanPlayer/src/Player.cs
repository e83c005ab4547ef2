/*
 * Plays a playlist of track proxies through the Windows Media Player COM object. PlayerBase owns
 * the list and the current index; setting Index clamps it, lets the subclass load that track
 * through SetIndexInternal and then raises IndexChanged. PlayerWmp turns off autostart, so a
 * loaded URL starts playing only through Play. When the player reports ready with a URL, a
 * one-shot timer calls Play a second later, and when a track ends Next loads the following one,
 * giving continuous playback until the index runs past the end. Player state changes are forwarded
 * as StatusChanged and PlayStateChanged events.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using Bralevan.Player.Data;
using Bralevan.Player.Data.Define;
using WMPLib;
using Timer = System.Timers.Timer;

namespace Bralevan.Player {
    public abstract class PlayerBase {
        /// <summary>
        /// Clear replaces this list rather than emptying it, so a list obtained earlier from
        /// Playlist keeps the old tracks.
        /// </summary>
        private List<Proxy<Track.Field>> _playlist = new List<Proxy<Track.Field>>();
        /// <summary>
        /// -1 means no current track; the Index setter stores only -1 or a position inside the list
        /// as it was at that moment.
        /// </summary>
        private int _index = -1;

        public event EventHandler<CdMediaChangedEventArgs> CdMediaChanged;
        public event EventHandler<PlayStateChangedEventArgs> PlayStateChanged;
        public event EventHandler<StatusChangedEventArgs> StatusChanged;
        public event EventHandler<IndexChangedEventArgs> IndexChanged; 

        public abstract PlayState State { get; }
        public abstract string Status { get; }

        public abstract void Play();
        public abstract void Stop();
        public abstract void Pause();
        public abstract void Resume();
        public abstract void Eject();
        public abstract void Next();
        public abstract void Previous();
        public abstract bool Mute { get; set; }
        public abstract string PositionString { get; }
        public abstract double? Position { get; set; }
        public abstract int Volume { get; set; } 

        public void Play(int index) {
            // Stopping first cancels any pending timed start and halts the current item before the
            // new URL is loaded.
            Stop();
            Index = index;
            Play();
        }

        public void Play(string filename) {
            // File paths match case-insensitively and the first match plays; with no match,
            // Play(-1) unloads the track by clearing the URL before calling Play.
            for (int i = 0; i < _playlist.Count; i++) {
                Proxy<Track.Field> track = _playlist[i];
                if(String.Equals(filename, track.ValueString(Track.Field.FilePath), StringComparison.OrdinalIgnoreCase)) {
                    Play(i);
                    return;
                }
            }
            Play(-1);
        }

        public virtual void Clear() {
            // Stop runs before the list is swapped; setting Index to -1 afterwards unloads the URL
            // and raises IndexChanged with no current track.
            Stop();
            _playlist = new List<Proxy<Track.Field>>();
            Index = -1;
        }

        public virtual void Add(IList<Proxy<Track.Field>> tracks) {
            if(tracks == null || tracks.Count == 0)
                return;
            // New tracks go to the end and a current track keeps its index. When nothing is
            // current, index 0 is chosen, which is the first track of the whole list and not
            // necessarily one of the added ones.
            _playlist.AddRange(tracks);
            if(Index == -1)
                Index = 0;
        }

        public void Add(IList<Proxy<Track.Field>> tracks, bool clear) {
            // This calls the virtual Add, so an override also applies here.
            if(clear)
                Clear();
            Add(tracks);
        }

        protected void OnCdMediaChanged(CdMediaChangedEventArgs e) {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot leave a null to invoke; the other raisers below do the same.
            var changed = CdMediaChanged;
            if(changed != null)
                changed(this, e);
        }

        protected void OnPlayStateChanged(PlayStateChangedEventArgs e) {
            var changed = PlayStateChanged;
            if(changed != null)
                changed(this, e);
        }

        protected void OnStatusChanged(StatusChangedEventArgs e) {
            var changed = StatusChanged;
            if(changed != null)
                changed(this, e);
        }

        protected void OnIndexChanged(IndexChangedEventArgs e) {
            var changed = IndexChanged;
            if(changed != null)
                changed(this, e);
        }

        public IList<Proxy<Track.Field>> Playlist {
            get { return _playlist; }
        }

        public Proxy<Track.Field> CurrentTrack {
            // Null when Index is -1.
            get { return Index >= 0 ? Playlist[Index] : null; }
        }

        /// <summary>
        /// Values below -1 become 0 and values past the end become -1, so Next from the last track
        /// ends with no current track. For example, with 3 tracks, 3 becomes -1 and -2 becomes 0.
        /// </summary>
        public virtual int Index {
            get { return _index; }
            set {
                if(value < -1)
                    _index = 0;
                else if(value >= Playlist.Count)
                    _index = -1;
                else
                    _index = value;

                // The subclass loads the track before IndexChanged fires, so handlers already find
                // the new track set on the player.
                SetIndexInternal();
                // IsFirst and IsLast compare against the list as it is now; with an empty list,
                // index -1 gives IsLast true because Count - 1 is also -1.
                OnIndexChanged(new IndexChangedEventArgs(_index, _index == 0, _index == _playlist.Count - 1));
            }
        }

        /// <summary>
        /// Called by the Index setter after _index is updated; implementations read Index or
        /// CurrentTrack to load the track.
        /// </summary>
        protected abstract void SetIndexInternal();
    }

    public class PlayerWmp : PlayerBase {
        private readonly WindowsMediaPlayerClass _player;
        /// <summary>
        /// Interval is one second; the timer starts once the player reports ready with a URL, and
        /// its one tick starts playback; a stop or pause before the tick cancels it.
        /// </summary>
        private readonly Timer _timer = new Timer(1000) { AutoReset = false };

        public PlayerWmp() {
            _player = new WindowsMediaPlayerClass();
            // With autostart off, assigning a URL in SetIndexInternal only loads the track;
            // playback starts through Play, called either by a caller or by the timer.
            _player.settings.autoStart = false;
            _player.PlayStateChange += _player_PlayStateChange;
            _player.CdromMediaChange += _player_CdromMediaChange;
            _timer.Elapsed += _timer_Elapsed;
        }

        public override PlayState State {
            get { return WMPPlayStateToPlayState(_player.playState); }
        }

        public override string Status {
            get {
                switch(_player.playState) {
                    case WMPPlayState.wmppsStopped:
                        return "Stopped.";
                    case WMPPlayState.wmppsPaused:
                        return "Paused.";
                    case WMPPlayState.wmppsPlaying:
                        // The title of the current track, followed by the title of its first
                        // related Work proxy.
                        return "Playing: " + CurrentTrack.ValueString(Track.Field.Title) + " from " + CurrentTrack.FirstSpecificProxy<Work.Field>().ValueString(Work.Field.Title);
                    case WMPPlayState.wmppsScanForward:
                        return "Scanning forward...";
                    case WMPPlayState.wmppsScanReverse:
                        return "Scanning backwards...";
                    case WMPPlayState.wmppsBuffering:
                        return "Buffering...";
                    case WMPPlayState.wmppsWaiting:
                        return "Waiting...";
                    case WMPPlayState.wmppsMediaEnded:
                        return "End.";
                    case WMPPlayState.wmppsTransitioning:
                        return "Loading...";
                    case WMPPlayState.wmppsReady:
                        return "Ready and waiting.";
                    case WMPPlayState.wmppsReconnecting:
                        return "Please wait, reconnecting...";
                    default:
                        return null;
                }
            }
        }

        public override void Play() {
            Console.WriteLine("Play");
            _player.play();
        }

        public override void Stop() {
            Console.WriteLine("Stop");
            _timer.Stop();
            _player.stop();
        }

        public override void Pause() {
            Console.WriteLine("Pause");
            _timer.Stop();
            _player.pause();
        }

        public override void Resume() {
            Console.WriteLine("Resume");
            _player.play();
        }

        public override void Next() {
            Console.WriteLine("Next");
            Index = Index + 1;
        }

        public override void Previous() {
            Console.WriteLine("Previous");
            // Previous from the first track stays on it.
            Index = Math.Max(Index - 1, 0);
        }

        public override void Eject() {
            // Always ejects the first drive in the player's CD-ROM collection.
            IWMPCdrom drive = _player.cdromCollection.Item(0);
            drive.eject();
        }

        public override bool Mute {
            get { return _player.settings.mute; }
            set { _player.settings.mute = value; }
        }

        public override double? Position {
            // Null when no media item is loaded, so callers can tell "no position" apart from
            // position zero.
            get { return _player.currentItem != null ? _player.currentPosition : (double?) null; }
            set {
                // Assignments of null, or made while nothing is loaded, are ignored.
                if(_player.currentItem != null && value != null)
                    _player.currentPosition = (double) value;
            }
        }

        public override int Volume {
            get { return _player.volume; }
            set { _player.volume = value; }
        }

        protected override void SetIndexInternal() {
            // Index -1 unloads the media by clearing the URL; otherwise the track's file path
            // becomes the URL, which with autostart off loads the track without playing it.
            _player.URL = Index < 0 ? null : CurrentTrack.ValueString(Track.Field.FilePath);
        }

        public override string PositionString {
            get { return _player.currentItem == null ? null : _player.currentPositionString; }
        }

        private void _player_CdromMediaChange(int cdromNum) {
            // The player event gives only a drive number; listeners receive that drive's specifier
            // string instead.
            OnCdMediaChanged(new CdMediaChangedEventArgs(_player.cdromCollection.Item(cdromNum).driveSpecifier));
        }

        private void ChangeState(WMPPlayState state) {
            // The status text is read from the player's current state, and StatusChanged is raised
            // before PlayStateChanged.
            OnStatusChanged(new StatusChangedEventArgs(Status));
            PlayState playState = WMPPlayStateToPlayState(state);
            OnPlayStateChanged(new PlayStateChangedEventArgs(playState));

            // When a track ends, Next moves to the following track and loads its URL; past the
            // last track the index becomes -1 and the URL is cleared.
            if(playState == PlayState.End)
                Next();
            // The timer starts only when a URL is set, so a player that becomes ready with nothing
            // loaded does not call Play; otherwise the tick starts the loaded track, which
            // autostart alone would not do.
            if(state == WMPPlayState.wmppsReady && !String.IsNullOrEmpty(_player.URL))
                _timer.Start();
        }

        void _player_PlayStateChange(int newState) {
            // newState arrives as an int and is cast to WMPPlayState for logging and mapping.
            Console.WriteLine(((WMPPlayState)newState) + ": " + Index);
            ChangeState((WMPPlayState) newState);
        }

        /// <summary>
        /// Only stopped, paused, playing and media-ended have their own PlayState; every other
        /// player state, such as buffering or ready, maps to Unknown.
        /// </summary>
        private static PlayState WMPPlayStateToPlayState(WMPPlayState state) {
            switch(state) {
                case WMPPlayState.wmppsStopped:
                    return PlayState.Stop;
                case WMPPlayState.wmppsPaused:
                    return PlayState.Pause;
                case WMPPlayState.wmppsPlaying:
                    return PlayState.Play;
                case WMPPlayState.wmppsMediaEnded:
                    return PlayState.End;
                default:
                    return PlayState.Unknown;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, since System.Timers.Timer raises Elapsed there, once for
        /// each start of the timer.
        /// </summary>
        void _timer_Elapsed(object sender, ElapsedEventArgs e) {
            Play();
        }
    }
}

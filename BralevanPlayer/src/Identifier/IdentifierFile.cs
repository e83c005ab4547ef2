using System;
using System.Collections.Generic;
using Bralevan.Player.Data;
using Bralevan.Player.Data.Define;

namespace Bralevan.Player.Identifier
{
    /// <summary>
    /// One file being identified. Its tags are read into LocalTrack, which holds the file's album
    /// proxy; the remote ids found for the file are kept in the track's and album's RemoteId.
    /// </summary>
    public class IdentifierFile
    {
        private readonly Handler _handler;
        private readonly string _filename;
        private readonly System.IO.FileInfo _fileInfo;
        private Proxy<Track.Field> _localTrack;

        public IdentifierFile(Handler handler, string filename) {
            if (handler == null) throw new ArgumentNullException("handler");
            if (filename == null) throw new ArgumentNullException("filename");

            _fileInfo = new System.IO.FileInfo(filename);
            if (!_fileInfo.Exists) throw new System.IO.FileNotFoundException("File not found: " + filename, filename);

            _handler = handler;
            _filename = filename;
        }

        public string Filename { get { return _filename; } }
        public System.IO.FileInfo FileInfo { get { return _fileInfo; } }
        public Proxy<Track.Field> LocalTrack { get { return _localTrack; } }
        public IdentifierGroup Group { get; set; }

        /// <summary>
        /// Proxies for the tracks Lasso suggested, each with the track's remote id in RemoteId and
        /// a child album proxy holding the album's remote id.
        /// </summary>
        public List<Proxy<Track.Field>> LassoResponses { get; } = new List<Proxy<Track.Field>>();

        public long? RemoteTrackId {
            get { return _localTrack.ValueLong(Track.Field.RemoteId); }
            set { _localTrack[Track.Field.RemoteId] = value; }
        }

        public long? RemoteAlbumId {
            get { return _localTrack.FirstSpecificProxy<Album.Field>().ValueLong(Album.Field.RemoteId); }
            set { _localTrack.FirstSpecificProxy<Album.Field>()[Album.Field.RemoteId] = value; }
        }

        /// <summary>
        /// Reads the file's tags into a new LocalTrack. Audio reports its own failures only to the
        /// console, so a track left without its album proxy is reported here as a failure.
        /// </summary>
        public void ExtractTags() {
            Proxy<Track.Field> track = _handler.Track.CreateProxy();
            track[Track.Field.FilePath] = _filename;
            Audio.getTrackInfo(ref track);

            if (track.FirstSpecificProxy<Album.Field>() == null) throw new InvalidOperationException("Could not read tags from " + _filename);
            _localTrack = track;
        }

        public event EventHandler<FileStatusUpdateEventArgs> StatusUpdate;

        public void Update(string status, StatusUpdateType updateType) {
            if (this.StatusUpdate != null) this.StatusUpdate(this, new FileStatusUpdateEventArgs(this, status, updateType));
        }

        public void Update(string status) {
            this.Update(status, StatusUpdateType.Message);
        }
    }
}

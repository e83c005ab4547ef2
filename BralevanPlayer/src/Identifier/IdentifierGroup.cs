using System;
using System.Collections.Generic;
using Bralevan.Player.Data.Define;
using Bralevan.Player.BralevanServiceRef;
using Track = Bralevan.Player.Data.Define.Track;
using Album = Bralevan.Player.Data.Define.Album;

namespace Bralevan.Player.Identifier
{
    /// <summary>
    /// Files sharing an album title tag and a folder, identified together as one album.
    /// </summary>
    public class IdentifierGroup
    {
        private readonly List<IdentifierFile> _files = new List<IdentifierFile>();
        private readonly List<PossibleAlbum> _possibleAlbums = new List<PossibleAlbum>();

        public IdentifierGroup() {}

        public List<IdentifierFile> Files { get { return _files; } }
        public List<PossibleAlbum> PossibleAlbums { get { return _possibleAlbums; } }

        private string AlbumTitle {
            get { return _files[0].LocalTrack.FirstSpecificProxy<Album.Field>().ValueString(Album.Field.Title); }
        }

        /// <summary>
        /// Album title tag and folder of the files, as the Identifier groups them, e.g.
        /// "Requiem|C:\Music\Mozart", so no two groups share it.
        /// </summary>
        public string Name {
            get { return AlbumTitle + "|" + _files[0].FileInfo.DirectoryName; }
        }

        public string DisplayName {
            get { return AlbumTitle + " (" + _files[0].FileInfo.DirectoryName + ")"; }
        }

        public bool IsAnyFileHasRemoteTrackId {
            get { return _files.Exists(delegate(IdentifierFile f) { return f.RemoteTrackId > 0; }); }
        }

        public bool IsAllFilesHaveRemoteTrackId {
            get { return _files.TrueForAll(delegate(IdentifierFile f) { return f.RemoteTrackId > 0; }); }
        }

        public bool IsAllFilesHaveRemoteAlbumId {
            get { return _files.TrueForAll(delegate(IdentifierFile f) { return f.RemoteAlbumId > 0; }); }
        }

        /// <summary>
        /// One entry per file, in Files order, describing the file from its tags and current
        /// matches. related_tracks holds the remote track ids from the file's Lasso responses.
        /// </summary>
        public List<TrackInfo> TrackInfos {
            get { return GetTrackInfos(true); }
        }

        /// <summary>
        /// As TrackInfos, but without the track ids that came from the AMG (Lasso) lookups, so a
        /// chosen album is not overridden by them.
        /// </summary>
        public List<TrackInfo> TrackInfosWithoutAmgId {
            get { return GetTrackInfos(false); }
        }

        private List<TrackInfo> GetTrackInfos(bool withAmg) {
            List<TrackInfo> infos = new List<TrackInfo>(_files.Count);
            foreach (IdentifierFile file in _files) {
                Proxy<Track.Field> track = file.LocalTrack;
                Proxy<Album.Field> album = track.FirstSpecificProxy<Album.Field>();

                TrackInfo info = new TrackInfo();
                info.album_id = Convert.ToString(file.RemoteAlbumId);
                info.album_title = album.ValueString(Album.Field.Title);
                info.album_upc = album.ValueString(Album.Field.Barcode);
                info.catalog_number = album.ValueString(Album.Field.Catalogue);
                info.artist = track.ValueString(Track.Field.Artist);
                info.disc_number = Convert.ToString(track.ValueLong(Track.Field.DiscNumber));
                info.duration = track.ValueString(Track.Field.Duration);
                info.file_path = file.FileInfo.DirectoryName;
                info.filename = file.FileInfo.Name;
                info.track_isrc = track.ValueString(Track.Field.ISRC);
                info.track_number = Convert.ToString(track.ValueLong(Track.Field.Sequence));
                info.track_title = track.ValueString(Track.Field.Title);
                info.year = track.ValueString(Track.Field.RecordingYear);

                if (withAmg) {
                    List<string> related = new List<string>();
                    foreach (Proxy<Track.Field> response in file.LassoResponses) related.Add(Convert.ToString(response.ValueLong(Track.Field.RemoteId)));
                    info.related_tracks = related.ToArray();
                }

                infos.Add(info);
            }
            return infos;
        }

        public event EventHandler<GroupStatusUpdateEventArgs> StatusUpdate;

        public void Update(string status, StatusUpdateType updateType, int progress) {
            if (this.StatusUpdate != null) this.StatusUpdate(this, new GroupStatusUpdateEventArgs(this, status, updateType, progress));
        }

        public void Update(string status, StatusUpdateType updateType) {
            this.Update(status, updateType, -1);
        }

        public void Update(string status) {
            this.Update(status, StatusUpdateType.Message);
        }
    }
}

/*
 * Reads an audio file's tags and stream properties through TagLib into a track proxy, and builds a
 * work proxy and an album proxy that are attached to the track's Proxies list. getTrackInfo takes
 * the extension of FilePath as the file type and passes it to getFileInfo. getFileInfo copies the
 * common tag fields, then reads store identifiers from a Xiph comment or, if there is none, from
 * ID3v2 frames. It then falls back on file and folder names for a missing title, album and track
 * number. The work proxy is attached before the album proxy.
 */
using System;
using System.Collections;

using System.Collections.Generic;

using Bralevan.Player.Data.Define;

using TagLib;

namespace Bralevan.Player {
    public class Audio {

        /// <summary>
        /// Reads tags and audio properties of the file named by FilePath into the track, plus a
        /// new work and album proxy. Any failure is written to the console and leaves the track
        /// partly filled.
        /// </summary>
        public static void getFileInfo(ref Proxy<Bralevan.Player.Data.Define.Track.Field> t, string fileType) {
            try {

                // FilePath must already be set on the track, because it is the only input used to
                // locate the file.
                string sFile = t.ValueString(Track.Field.FilePath);

                // Both proxies are new on each call and are filled locally, so nothing reaches the
                // track until each one is added to Proxies.
                Proxy<Bralevan.Player.Data.Define.Album.Field> album = new Album().CreateProxy();

                Proxy<Bralevan.Player.Data.Define.Work.Field> work = new Work().CreateProxy();

                // A missing or unsupported file throws here, which goes straight to the catch, so
                // the track gets no new fields and no proxies.
                TagLib.File f = TagLib.File.Create(sFile);


                TagLib.Tag tag = f.Tag;

                // Each work field is written only when the tag has a value, so absent tags leave
                // the field unset rather than empty.
                if (!string.IsNullOrEmpty(tag.JoinedPerformers)) { work[Data.Define.Work.Field.Artist] = tag.JoinedPerformers; }
                if (!string.IsNullOrEmpty(tag.JoinedComposers)) { work[Work.Field.Composer] = tag.JoinedComposers; }
                if (!string.IsNullOrEmpty(tag.Conductor)) { work[Work.Field.Conductor] = tag.Conductor; }
                if (!string.IsNullOrEmpty(tag.JoinedGenres)) { work[Work.Field.Genre] = tag.JoinedGenres; }
                // The performer is filled from the same joined performers string as the artist.
                if (!string.IsNullOrEmpty(tag.JoinedPerformers)) { work[Work.Field.Performer] = tag.JoinedPerformers; }

                string work_name;
                // With no grouping, the work title becomes "Album: Title", or just whichever part
                // is present, or the file name when neither is.
                if (string.IsNullOrEmpty(tag.Grouping))
                {
                    work_name = tag.Album;
                    if (!string.IsNullOrEmpty(work_name)) { work_name += ": "; }
                    work_name += tag.Title;
                    // For example, album "Live" with title "Intro" gives "Live: Intro", and album
                    // "Live" with no title gives "Live: ".
                    work[Work.Field.Title] = string.IsNullOrEmpty(work_name) ? System.IO.Path.GetFileNameWithoutExtension(sFile) : work_name;
                }
                else
                {
                    work[Work.Field.Title] = tag.Grouping;
                }
                // The work is attached here, so an exception further down leaves the work on the
                // track without the album.
                t.Proxies.Add(work);

                // Track fields are likewise written only when present, so values already on the
                // track survive when the file lacks them.
                if (!string.IsNullOrEmpty(tag.JoinedPerformers)) { t[Track.Field.Artist] = tag.JoinedPerformers; }
                // TagLib reports zero for properties it could not determine, so zero is treated as
                // unknown and skipped.
                if (f.Properties.AudioBitrate > 0) { t[Track.Field.Bitrate] = f.Properties.AudioBitrate; }
                if (f.Properties.AudioChannels > 0) { t[Track.Field.Channels] = f.Properties.AudioChannels; }
                if (!string.IsNullOrEmpty(tag.Comment)) { t[Track.Field.Comments] = tag.Comment; }
                if (!string.IsNullOrEmpty(tag.JoinedComposers)) { t[Track.Field.Composer] = tag.JoinedComposers; }
                if (!string.IsNullOrEmpty(tag.Conductor)) { t[Track.Field.Conductor] = tag.Conductor; }
                if (!string.IsNullOrEmpty(tag.JoinedGenres)) { t[Track.Field.Genre] = tag.JoinedGenres; }

                TimeSpan ts = f.Properties.Duration;
                if (ts != TimeSpan.Zero)
                {
                    // Duration is minutes:seconds with hours folded into minutes, so 1 h 5 min 9 s
                    // gives "65:09"; fractional seconds are dropped.
                    t[Track.Field.Duration] = (ts.Hours * 60 + ts.Minutes).ToString("00") + ":" + ts.Seconds.ToString("00");
                    // Length is whole seconds, so the same 1 h 5 min 9 s gives 3909.
                    t[Track.Field.Length] = (ts.Hours * 3600 + ts.Minutes * 60 + ts.Seconds);
                }



                //Set Tracks and Albums IDs
                TagTypes tagTypes = f.TagTypesOnDisk;

                // A Xiph comment takes priority; a file that has both Xiph and ID3v2 tags gets its
                // identifiers from the Xiph comment only.
                if ((tagTypes & TagTypes.Xiph) == TagTypes.Xiph)
                {
                    TagLib.Ogg.XiphComment xiph = (TagLib.Ogg.XiphComment)f.GetTag(TagTypes.Xiph);

                    // GetField returns every value stored under the key, and only the first one is
                    // used.
                    string[] s = xiph.GetField("ISRC");
                    if (s != null && s.Length > 0) { t[Track.Field.ISRC] = s[0]; }

                    s = xiph.GetField("bralevanTrackId");
                    // Non-numeric text is skipped, so title, album and track number are still set.
                    if (s != null && s.Length > 0 && long.TryParse(s[0], out long trackId)) { t[Track.Field.RemoteId] = trackId; }

                    s = xiph.GetField("bralevanAlbumId");
                    if (s != null && s.Length > 0 && long.TryParse(s[0], out long albumId)) { album[Album.Field.RemoteId] = albumId; }

                    s = xiph.GetField("bralevanAlbumUrl");
                    if (s != null && s.Length > 0) { t[Track.Field.StoreUrl] = s[0]; }

                    s = xiph.GetField("AMG ALBUM ID");
                    // This and the matching ID3v2 branch are the only places that record the AMG
                    // album id, and it goes into the album's Tag collection rather than a typed
                    // field.
                    if (s != null && s.Length > 0) { album.Tag.Add("amgalbumid", s[0]); }
                }
                else if ((tagTypes & TagTypes.Id3v2) == TagTypes.Id3v2)
                {
                    TagLib.Id3v2.Tag id3 = (TagLib.Id3v2.Tag)f.GetTag(TagTypes.Id3v2);

                    // TSRC is the ID3v2 frame that carries the ISRC; only the first such frame is
                    // read, and only if it is a text frame.
                    IEnumerable<TagLib.Id3v2.Frame> isrcFrames = id3.GetFrames("TSRC");
                    if (isrcFrames != null)
                    {
                        IEnumerator<TagLib.Id3v2.Frame> frames = isrcFrames.GetEnumerator();
                        if (frames.MoveNext())
                        {
                            TagLib.Id3v2.Frame frame = frames.Current;
                            if (frame != null && frame is TagLib.Id3v2.TextInformationFrame)
                            {
                                TagLib.Id3v2.TextInformationFrame tif = (TagLib.Id3v2.TextInformationFrame)frame;
                                string[] s = tif.Text;
                                if (s != null && s.Length > 0) { t[Track.Field.ISRC] = tif.Text[0]; }
                            }
                        }
                    }

                    IEnumerable<TagLib.Id3v2.UserTextInformationFrame> utif = id3.GetFrames<TagLib.Id3v2.UserTextInformationFrame>();
                    // c counts matched frames, and the loop stops at the fourth match. Duplicates
                    // also count, so two bralevantrackid frames followed by the album id and album
                    // url frames end the loop before any AMG frame is reached.
                    int c = 0;

                    foreach (TagLib.Id3v2.UserTextInformationFrame itif in utif)
                    {
                        // Descriptions are lowercased before comparison, so "BralevanTrackId" and
                        // "bralevantrackid" both match.
                        if (itif.Description.ToLowerInvariant() == "bralevantrackid")
                        {
                            string[] s = itif.Text;
                            if (s != null && s.Length > 0 && !string.IsNullOrEmpty(s[0]) && long.TryParse(s[0], out long id)) { t[Track.Field.RemoteId] = id; }
                            if (++c == 4) { break; }
                        }

                        if (itif.Description.ToLowerInvariant() == "bralevanalbumid")
                        {
                            string[] s = itif.Text;
                            if (s != null && s.Length > 0 && !string.IsNullOrEmpty(s[0]) && long.TryParse(s[0], out long id)) { album[Album.Field.RemoteId] = id; }
                            if (++c == 4) { break; }
                        }

                        if (itif.Description.ToLowerInvariant() == "bralevanalbumurl")
                        {
                            string[] s = itif.Text;
                            if (s != null && s.Length > 0 && !string.IsNullOrEmpty(s[0])) { t[Track.Field.StoreUrl] = s[0]; }
                            if (++c == 4) { break; }
                        }

                        if (itif.Description.ToLowerInvariant() == "amg album id")
                        {
                            string[] s = itif.Text;
                            if (s != null && s.Length > 0 && !string.IsNullOrEmpty(s[0])) { album.Tag.Add("amgalbumid", s[0]); }

                            if (++c == 4) { break; }
                        }
                    }
                }


                System.IO.FileInfo fn = new System.IO.FileInfo(sFile);
                // Strips the extension from the name, so "03 Song.mp3" gives "03 Song".
                string filename_without_extension = fn.Name.Substring(0, fn.Name.Length - fn.Extension.Length);

                // For example, "03 Song" in folder "Album" under "Artist" gives "03 Song Album
                // Artist". The parent part is left off when the folder is a root.
                string album_name_firstguess = filename_without_extension + " " + fn.Directory.Name;
                if (fn.Directory.Parent != null) { album_name_firstguess += " " + fn.Directory.Parent.Name; }

                album[Album.Field.Title] = string.IsNullOrEmpty(tag.Album) ? album_name_firstguess : tag.Album;
                t[Track.Field.Title] = string.IsNullOrEmpty(tag.Title) ? filename_without_extension : tag.Title;

                // A track number in the tag is preferred. Otherwise the first standalone run of
                // one to three digits in the file name is used, so "03 Song" gives 3, while "1234
                // Song" yields no sequence.
                if (f.Tag.Track > 0) { t[Track.Field.Sequence] = f.Tag.Track; }
                else
                {
                    System.Text.RegularExpressions.MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(filename_without_extension, @"\b(\d{1,3})\b");
                    if (mc.Count > 0)
                    {
                        System.Text.RegularExpressions.Match m = mc[0];
                        if (m.Groups.Count > 1)
                        {
                            t[Track.Field.Sequence] = long.Parse(m.Groups[1].Value);
                        }
                    }
                }
                if (!string.IsNullOrEmpty(tag.Copyright)) { album[Album.Field.ProductCopy] = tag.Copyright; }
                if (!string.IsNullOrEmpty(tag.Lyrics)) { t[Track.Field.Lyrics] = tag.Lyrics; }
                // A year of zero means the tag has no year.
                if (tag.Year > 0) { t[Track.Field.RecordingYear] = tag.Year; }
                if (f.Properties.AudioSampleRate > 0) { t[Track.Field.SampleRate] = f.Properties.AudioSampleRate; }
                if (tag.TrackCount > 0) { t[Track.Field.TrackCount] = tag.TrackCount; }
                if (tag.Disc > 0) { t[Track.Field.DiscNumber] = tag.Disc; }
                // The type is set even when the file has no tags, as long as nothing above has
                // thrown.
                t[Track.Field.Type] = fileType;

                // Only the first album artist is kept, unlike the joined performer and composer
                // lists used for the work and track.
                if (!string.IsNullOrEmpty(tag.FirstAlbumArtist)) { album[Album.Field.Artist] = tag.FirstAlbumArtist; }
                if (tag.DiscCount > 0) { album[Album.Field.DiscCount] = tag.DiscCount; }
                if (tag.TrackCount > 0) { album[Album.Field.TrackCount] = tag.TrackCount; }

                // The album is attached last, so its presence on the track means every step above
                // completed.
                t.Proxies.Add(album);
            }
            catch (Exception e) {
                // The exception is printed and the method returns normally, so callers cannot tell
                // a failed read from a file with few tags.
                Console.WriteLine(e.Message + "\r\n" + e.StackTrace);
            }

        }

        /// <summary>
        /// Derives the file type from the FilePath extension and delegates to getFileInfo.
        /// </summary>
        public static void getTrackInfo(ref Proxy<Bralevan.Player.Data.Define.Track.Field> t) {
            // Extension includes the leading dot, for example ".flac", and is empty when the name
            // has none. This line runs outside getFileInfo's try, so an exception from FileInfo,
            // for example on an empty path, reaches the caller.
            string fileType = new System.IO.FileInfo(t.ValueString(Track.Field.FilePath)).Extension;
            Audio.getFileInfo(ref t, fileType);
        }
    }
}

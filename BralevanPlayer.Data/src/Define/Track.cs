/*
 * Describes the track table to the shared DbEditable machinery, covering its columns, labels,
 * types, nullability, defaults, indices and foreign keys to works and albums. A read returns one
 * proxy per track row joined to its work and album. A separate query lists tracks that carry a
 * rating. Deleting tracks is done in two steps. The first removes playlist items that point at the
 * tracks and keeps the tracks' work and album ids. The second uses those ids to delete any work or
 * album that no longer has a track.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace Bralevan.Player.Data.Define
{
    public class Track : DbEditable<Track.Field>
	{
		#region Fields

		public enum Field : byte
		{
			Id,
			RemoteId,
			WorkId,
			AlbumId,
			ISRC,
			Title,
			Type,
			Bitrate,
			SampleRate,
			Channels,
			Duration,
			Length,
			Comments,
			Sequence,
			DiscNumber,
			TrackCount,
			FilePath,
			Artist,
			Composer,
			Conductor,
			Ensemble,
			Soloist,
			RecordingYear,
			RecordingVenue,
			Label,
			Country,
			Publisher,
			Instruments,
			Genre,
			Lyrics,
			RatingPerformance,
			RatingQuality,
			Created,
			Modified,

			IsEditedTitle,
			IsEditedArtist,
			IsEditedComposer,
			IsEditedConductor,
			IsEditedEnsemble,
			IsEditedSoloist,
			IsEditedRecordingYear,
			IsEditedRecordingVenue,
			IsEditedCountry,
			IsEditedInstruments,
			IsEditedGenre,

            StoreUrl
		}

		#endregion

		#region IDb Members

		public Track() {}
		public Track(SQLiteConnection conn) : base(conn)
		{
		}

		/// <summary>
		/// Three separate single-column, non-unique indices, on AlbumId, WorkId and RemoteId, serve
		/// lookups by parent and by remote id.
		/// </summary>
		public override IList<IList<Field>> IndicesNonUnique()
		{
			var a = new List<Field>[] {
				new List<Field>(new Field[] { Field.AlbumId }),
				new List<Field>(new Field[] { Field.WorkId }),
				new List<Field>(new Field[] { Field.RemoteId })
			};
			return new List<IList<Field>>(a);
		}

		public override IList<Track.Field> PrimaryKey()
		{
			return new List<Field>(new Field[] { Field.Id });
		}

		public override IList<Track.Field> DefaultSort()
		{
			// Tracks sort by disc first and then by position on the disc.
			return new List<Field>(new Field[] { Field.DiscNumber, Field.Sequence });
		}

		/// <summary>
		/// Each key is a list of track columns and each value the matching list of referenced
		/// columns: WorkId refers to Work.Id and AlbumId refers to Album.Id.
		/// </summary>
		public override IDictionary<IList<Track.Field>, IList<object>>
			ForeignKey()
		{
			var dict = new Dictionary<IList<Field>, IList<object>>();
			dict.Add(
				new List<Field>(new Field[] { Field.WorkId }),
				new List<object>(new object[] { Work.Field.Id })
				);
			dict.Add(
				new List<Field>(new Field[] { Field.AlbumId }),
				new List<object>(new object[] { Album.Field.Id })
				);
			return dict;
		}

		/// <summary>
		/// Unlike the album table, a track must have both a WorkId and an AlbumId, as well as its
		/// key, stamps and all eleven IsEdited flags.
		/// </summary>
		public override bool IsNullable(Track.Field e)
		{
			switch (e)
			{
				case Field.Id:
				case Field.WorkId:
				case Field.AlbumId:
				case Field.Created:
				case Field.Modified:
				case Field.IsEditedTitle:
				case Field.IsEditedArtist:
				case Field.IsEditedComposer:
				case Field.IsEditedConductor:
				case Field.IsEditedEnsemble:
				case Field.IsEditedSoloist:
				case Field.IsEditedRecordingYear:
				case Field.IsEditedRecordingVenue:
				case Field.IsEditedCountry:
				case Field.IsEditedInstruments:
				case Field.IsEditedGenre:
					return false;
				default:
					return true;
			}
		}

		public override string Label(Track.Field e)
		{
			switch (e)
			{
				case Field.Id:				return "Id";
				case Field.RemoteId:		return "Remote Id";
				case Field.WorkId:			return "Work Id";
				case Field.AlbumId:			return "Album Id";
				case Field.Bitrate:			return "Bitrate";
				case Field.SampleRate:		return "Sample rate";
				case Field.Channels:		return "Channels";
				case Field.Sequence:		return "Track number";
				case Field.RatingPerformance:	return "Performance rating";
				case Field.RatingQuality:	return "Quality rating";
				case Field.Length:			return "Length";
				case Field.TrackCount:		return "Track count";
				case Field.DiscNumber:		return "Disc number";
				case Field.ISRC:			return "ISRC";
				case Field.Title:			return "Title";
				case Field.Type:			return "Type";
				case Field.Duration:		return "Duration";
				case Field.Comments:		return "Comments";
				case Field.FilePath:		return "File path";
				case Field.Artist:			return "Artist";
				case Field.Composer:		return "Composer";
				case Field.Conductor:		return "Conductor";
				case Field.Ensemble:		return "Ensemble";
				case Field.Soloist:			return "Soloist";
				case Field.RecordingYear:	return "Recording year";
				case Field.RecordingVenue:	return "Recording venue";
				case Field.Label:			return "Label";
				case Field.Country:			return "Country";
				case Field.Publisher:		return "Publisher";
				case Field.Instruments:		return "Instruments";
				case Field.Genre:			return "Genre";
				case Field.Lyrics:			return "Lyrics";
				case Field.Created:			return "Record creation date";
				case Field.Modified:		return "Last modified date";
				case Field.IsEditedTitle:	return "Locally edited title?";
				case Field.IsEditedArtist:	return "Locally edited artist?";
				case Field.IsEditedComposer:return "Locally edited composer?";
				case Field.IsEditedConductor:return "Locally edited conductor?";
				case Field.IsEditedEnsemble:return "Locally edited ensemble?";
				case Field.IsEditedSoloist:	return "Locally edited soloist?";
				case Field.IsEditedRecordingYear: return "Locally edited recording year?";
				case Field.IsEditedRecordingVenue: return "Locally edited recording venue?";
				case Field.IsEditedCountry:	return "Locally edited country?";
				case Field.IsEditedInstruments:	return "Locally edited instruments?";
				case Field.IsEditedGenre:	return "Locally edited genre?";
				case Field.StoreUrl:		return "Store URL";
				default:
					throw new System.NotImplementedException(ERROR_NOTYPE);
			}
		}

		/// <summary>
		/// Duration, RecordingYear and the stamps are stored as text, while Length and the counts
		/// are integers.
		/// </summary>
		public override DataType Type(Track.Field e)
		{
			switch (e) {
				case Field.Id:				
				case Field.RemoteId:		
				case Field.WorkId:			
				case Field.AlbumId:			
				case Field.Bitrate:			
				case Field.SampleRate:		
				case Field.Channels:		
				case Field.Length:			
				case Field.Sequence:		
				case Field.DiscNumber:		
				case Field.TrackCount:		
				case Field.RatingPerformance:	
				case Field.RatingQuality:	
					return DataType.Integer;
					
				case Field.ISRC:			
				case Field.Title:			
				case Field.Type:			
				case Field.Duration:		
				case Field.Comments:		
				case Field.FilePath:		
				case Field.Artist:			
				case Field.Composer:		
				case Field.Conductor:		
				case Field.Ensemble:		
				case Field.Soloist:			
				case Field.RecordingYear:	
				case Field.RecordingVenue:	
				case Field.Label:			
				case Field.Country:			
				case Field.Publisher:		
				case Field.Instruments:		
				case Field.Genre:			
				case Field.Lyrics:			
				case Field.Created:			
				case Field.Modified:
				case Field.StoreUrl:
					return DataType.Text;

				case Field.IsEditedTitle:
				case Field.IsEditedArtist:
				case Field.IsEditedComposer:
				case Field.IsEditedConductor:
				case Field.IsEditedEnsemble:
				case Field.IsEditedSoloist:
				case Field.IsEditedRecordingYear:
				case Field.IsEditedRecordingVenue:
				case Field.IsEditedCountry:
				case Field.IsEditedInstruments:
				case Field.IsEditedGenre:
					return DataType.Boolean;

				default: throw new System.NotImplementedException(ERROR_NOTYPE);
			}
		}

		/// <summary>
		/// Supplies DEFAULT_STAMP for both stamps and 0 for each of the eleven IsEdited flags, the
		/// NOT NULL columns callers need not set.
		/// </summary>
		public override IDictionary<Track.Field, object> DefaultValue()
		{
			var dict = new Dictionary<Track.Field, object>();
			dict.Add(Field.Created, DEFAULT_STAMP);
			dict.Add(Field.Modified, DEFAULT_STAMP);

			dict.Add(Field.IsEditedArtist, 0);
			dict.Add(Field.IsEditedComposer, 0);
			dict.Add(Field.IsEditedConductor, 0);
			dict.Add(Field.IsEditedCountry, 0);
			dict.Add(Field.IsEditedEnsemble, 0);
			dict.Add(Field.IsEditedGenre, 0);
			dict.Add(Field.IsEditedInstruments, 0);
			dict.Add(Field.IsEditedRecordingVenue, 0);
			dict.Add(Field.IsEditedRecordingYear, 0);
			dict.Add(Field.IsEditedSoloist, 0);
			dict.Add(Field.IsEditedTitle, 0);
			
			return dict;
		}

		#endregion

		/// <summary>
		/// Returns proxies filled with only RemoteId and the two ratings, for tracks where either
		/// rating is above 0; in SQL a null rating never passes its own test, so a track shows up
		/// only if the other rating is positive.
		/// </summary>
		public IList<Proxy<Track.Field>> Ratings()
		{
			using (var command = _conn.CreateCommand())
			{
			var sbCommand = new System.Text.StringBuilder(
				"SELECT " + Db.Select(Field.RemoteId, 
			                          Field.RatingPerformance, Field.RatingQuality));
			sbCommand.Append(this.From() + "WHERE ");
			sbCommand.Append(Db.Alias(Field.RatingPerformance) + ">0 OR ");
			sbCommand.Append(Db.Alias(Field.RatingQuality) + ">0 ");
			command.CommandText = sbCommand.ToString();

			using (var reader = command.ExecuteReader())
				{
					var list = new List<Proxy<Field>>();
					if (reader.HasRows)
						{
							var descriptor = Proxy.Descriptor(reader);
							while (reader.Read())
								{
									var proxy = CreateProxy();
									proxy.Populate(reader, descriptor);
									list.Add(proxy);
								}
						}
					return list;
				}
			}
		}

		#region GetInternal (IDb)

		/// <summary>
		/// Each result row is one track with its work and album left-joined. Every row gets its own
		/// new album and work proxies, so two tracks of one album carry separate album objects.
		/// </summary>
		protected override IList<Proxy<Track.Field>> GetInternal(
			string search,
			IDictionary<object, object> filter,
			string order, bool one)
		{
			SQLiteDataReader reader = null;
			using (SQLiteCommand command = _conn.CreateCommand())
			{
			var sbCommand = new System.Text.StringBuilder(
				"SELECT " + Db.Select(Db.SelectAll<Track.Field>(),
					              Db.SelectAll<Work.Field>(),
					              Db.SelectAll<Album.Field>()));
			sbCommand.Append(Db.From<Track.Field>());
			sbCommand.Append(Db.Join<Track.Field,Work.Field>(JoinType.Left,
				Track.Field.WorkId, Work.Field.Id));
			sbCommand.Append(Db.Join<Track.Field,Album.Field>(JoinType.Left,
				Track.Field.AlbumId, Album.Field.Id));
			// The track, work and album definitions are passed in because the joined rows carry
			// columns of all three tables.
			Db.ApplyFilter(command, sbCommand, filter, search, this, new Work(), new Album());
			if (!string.IsNullOrEmpty(order)) sbCommand.Append(order);
			// LIMIT 1 is used here because each joined row is exactly one track, unlike the album
			// query, where rows would split an album.
			if (one) sbCommand.Append(" LIMIT 1");
			command.CommandText = sbCommand.ToString();
			using (reader = command.ExecuteReader())
				{
					var list = new List<Proxy<Track.Field>>();
					if (reader.HasRows)
						{
							var descriptor = Proxy.Descriptor(reader);
							while (reader.Read())
								{
									var proxy = CreateProxy();
									proxy.Populate(reader, descriptor);
									var album = new Album().CreateProxy();
									album.Populate(reader, descriptor);
									proxy.Proxies.Add(album);
									var work = new Work().CreateProxy();
									work.Populate(reader, descriptor);
									proxy.Proxies.Add(work);
									list.Add(proxy);
								}
						}
					return list;
				}
			}
		}

		#endregion
		#region DeleteInternal (IDb)
		
		/// <summary>
		/// Reads Id, WorkId and AlbumId of the tracks matched by the filter before they are
		/// removed, and deletes playlist items that refer to those track ids in transaction t. The
		/// returned rows become fromBefore in AfterDelete, which still needs their parent ids once
		/// the track rows are gone.
		/// </summary>
		protected override List<Proxy> BeforeDelete(SQLiteCommand command, IDictionary<object, object> filter, SQLiteTransaction t)
		{
            var fromBefore = GetFields(new[] { Field.Id, Field.WorkId, Field.AlbumId }, filter, true, null);

            if (fromBefore.Count > 0) {
				var trackIds = Proxy<Track.Field>.ExtractProxyField<long>(fromBefore, Track.Field.Id);
                new PlaylistItem(_conn).Delete(PlaylistItem.Field.TrackId, trackIds, t);
            }

			return fromBefore.ConvertAll<Proxy>(Proxy.FromGeneric<Track.Field>);
		}

		/// <summary>
		/// Uses the parent ids saved by BeforeDelete to delete any work or album that has no track
		/// left.
		/// </summary>
		protected override void AfterDelete(SQLiteCommand command, 
						IDictionary<object, object> filter, SQLiteTransaction t, List<Proxy> fromBefore)
		{
			var tracks = fromBefore.ConvertAll<Proxy<Track.Field>>(Proxy.ToGeneric<Track.Field>);
			var workIds = Proxy<Track.Field>.ExtractProxyField<long>(tracks, Track.Field.WorkId);
			var albumIds = Proxy<Track.Field>.ExtractProxyField<long>(tracks, Track.Field.AlbumId);
			// Works and albums are handled alike. Each id starts as pointless, and it is crossed
			// off only if reloading by id brings back that parent with at least one track.
			if (workIds.Count > 0) {
				var works = new Work(_conn).Get(Work.Field.Id, workIds);
				var nowPointless = new List<long>(workIds);
				foreach (var work in works) {
					// The reload starts from tracks, so only works that still have a track come
					// back; they are kept and every other work is deleted.
					if (0 != work.SpecificProxies<Track.Field>().Count)
						nowPointless.RemoveAll(id => id == work.ValueLong(Work.Field.Id).Value);
				}
				// RemoveAll drops every copy of a kept id, so one id repeated because several
				// deleted tracks shared the parent is still cleared in full.
				if (nowPointless.Count > 0) 
					new Work(_conn).Delete(Work.Field.Id, nowPointless, t);
			}

			// For example, deleting the last track of album 5 and one of two tracks of album 6
			// gives albumIds [5, 6]. Album.Get returns only album 6, so nowPointless is [5] and
			// only album 5 is deleted.
			if (albumIds.Count > 0) {
				var albums = new Album(_conn).Get(Album.Field.Id, albumIds);
				var nowPointless = new List<long>(albumIds);
				foreach (var album in albums) {
					if (0 != album.SpecificProxies<Track.Field>().Count)
						nowPointless.RemoveAll(id => id == album.ValueLong(Album.Field.Id).Value);
				}
				if (nowPointless.Count > 0) 
					new Album(_conn).Delete(Album.Field.Id, nowPointless, t);
			}
		}

		/// <summary>
		/// Every value is accepted for every track field.
		/// </summary>
		public override bool Validate(Track.Field e, object value) { return true; }
		#endregion
		
	}
}

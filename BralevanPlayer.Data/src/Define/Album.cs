/*
 * Describes the album table to the shared DbEditable machinery, covering its columns, labels,
 * types, nullability, defaults, keys and sort, and how albums are read and deleted. Reading starts
 * from tracks and left-joins albums and works. The flat rows are then folded into one album proxy
 * per album id, which holds its works and tracks, each linked back to the others. Deleting albums
 * first removes the works and tracks that carry their ids, inside the caller's transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SQLite;

namespace Bralevan.Player.Data.Define
{
    public class Album : DbEditable<Album.Field>
	{
		#region Fields

		/// <summary>
		/// Column set of the album table; the four IsEdited flags at the end are non-nullable
		/// booleans that default to 0 (see IsNullable and DefaultValue).
		/// </summary>
		public enum Field : byte
		{
			Id,
			RemoteId,
			Title,
			TitleShort,
			Artist,
			Genre,
			Label,			// Sub-label, if any.
			LabelParent,	// Parent label, eg, Deca.
			Barcode,
			Catalogue,
			ProductCopy,
			DiscCount,
			IsCompilation,
			TrackCount,
			ReleaseDate,
			ImageUrl,
			RatingPerformance,
			RatingQuality,
			Created,
			Modified,

            IsEditedTitle,
            IsEditedTitleShort, 
            IsEditedArtist,
            IsEditedGenre
		}

		#endregion

		#region IDb Members

		public Album() {}
		public Album(SQLiteConnection conn) : base(conn)
		{
		}

		/// <summary>
		/// Takes the base set of editable fields and removes Artist and TitleShort from it, so
		/// those two columns are left out of the set returned for albums.
		/// </summary>
		public override Dictionary<Album.Field, Album.Field> EditableFields()
		{
			var fields = base.EditableFields();
			fields.Remove(Field.Artist);
			fields.Remove(Field.TitleShort);
			return fields;
		}

		/// <summary>
		/// Declares a single unique index on RemoteId alone; because RemoteId is nullable, SQLite
		/// still lets many albums have no remote id.
		/// </summary>
		public override System.Collections.Generic.IList<System.Collections.Generic.IList<Field>> IndicesUnique()
		{
			var a = new List<Field>[] {
				new List<Field>(new Field[] { Field.RemoteId })
			};
			return new List<IList<Field>>(a);
		}

		/// <summary>
		/// Only the key, the two time stamps and the four IsEdited flags are NOT NULL; every other
		/// column, RemoteId included, may be null.
		/// </summary>
		public override bool IsNullable(Album.Field e)
		{
			switch (e)
			{
				case Field.Id:
				case Field.Created:
				case Field.Modified:
                case Field.IsEditedTitle:
                case Field.IsEditedTitleShort:
                case Field.IsEditedArtist:
                case Field.IsEditedGenre:
					return false;
				default:
					return true;
			}
		}

		public override System.Collections.Generic.IList<Field> PrimaryKey()
		{
			return new List<Field>(new Field[] { Field.Id });
		}

		public override System.Collections.Generic.IList<Album.Field> DefaultSort()
		{
            // Sorts by title, with Id breaking ties between albums of equal title so their order
            // is fixed.
            return new List<Field>(new Field[] { Field.Title, Field.Id });
		}

		public override string Label(Album.Field e)
		{
			switch (e)
			{
				case Field.Id:				return "Id";
				case Field.RemoteId:		return "Remote Id";
				case Field.Title:			return "Title";
				case Field.TitleShort:		return "Short title";
				case Field.Artist:			return "Artist";
				case Field.Genre:			return "Genre";
				// The display names are swapped relative to the member names: Label shows as
				// "Sub-label" and LabelParent as "Label", as the enum notes describe.
				case Field.Label:			return "Sub-label";
				case Field.LabelParent:		return "Label";
				case Field.Barcode:			return "Barcode";
				case Field.Catalogue:		return "Catalogue number";
				case Field.ProductCopy:		return "Product copy";
				case Field.DiscCount:		return "Disc count";
				case Field.IsCompilation:	return "Compilation?";
				case Field.TrackCount:		return "Track count";
				case Field.ReleaseDate:		return "Release date";
				case Field.ImageUrl:		return "Image URL";
				case Field.RatingPerformance:	return "Performance rating";
				case Field.RatingQuality:	return "Quality rating";
				case Field.Created:			return "Record created date";
				case Field.Modified:		return "Last modified date";
				case Field.IsEditedTitle:   return "Locally edited title?";
				case Field.IsEditedTitleShort: return "Locally edited short title?";
				case Field.IsEditedArtist:  return "Locally edited artist?";
				case Field.IsEditedGenre:   return "Locally edited genre?";
				default:
			        throw new System.NotImplementedException(ERROR_NOTYPE);
			}
		}

		/// <summary>
		/// ReleaseDate and the two stamps are stored as text, while IsCompilation and the IsEdited
		/// flags are booleans.
		/// </summary>
		public override DataType Type(Album.Field e)
		{
			switch (e)
			{
				case Field.Id:				return DataType.Integer;
				case Field.RemoteId:		return DataType.Integer;
				case Field.Title:			return DataType.Text;		
				case Field.TitleShort:		return DataType.Text;		
				case Field.Artist:			return DataType.Text;		
				case Field.Genre:			return DataType.Text;		
				case Field.Label:			return DataType.Text;		
				case Field.LabelParent:		return DataType.Text;		
				case Field.Barcode:			return DataType.Text;		
				case Field.Catalogue:		return DataType.Text;		
				case Field.ProductCopy:		return DataType.Text;		
				case Field.DiscCount:		return DataType.Integer;		
				case Field.IsCompilation:	return DataType.Boolean;		
				case Field.TrackCount:		return DataType.Integer;		
				case Field.ReleaseDate:		return DataType.Text;		
				case Field.ImageUrl:		return DataType.Text;		
				case Field.RatingPerformance:	return DataType.Integer;		
				case Field.RatingQuality:	return DataType.Integer;		
				case Field.Created:			return DataType.Text;		
				case Field.Modified:		return DataType.Text;
				case Field.IsEditedTitle:   return DataType.Boolean;
				case Field.IsEditedTitleShort: return DataType.Boolean;
				case Field.IsEditedArtist:  return DataType.Boolean;
				case Field.IsEditedGenre:   return DataType.Boolean;
				default:
					throw new System.NotImplementedException(ERROR_NOTYPE);
			}
		}

		/// <summary>
		/// Supplies values for NOT NULL columns that callers need not set: DEFAULT_STAMP for both
		/// stamps and 0 for each IsEdited flag.
		/// </summary>
		public override IDictionary<Field, object> DefaultValue()
		{
			var dict = new Dictionary<Field, object>();
			dict.Add(Field.Created, DEFAULT_STAMP);
			dict.Add(Field.Modified, DEFAULT_STAMP);

            dict.Add(Field.IsEditedArtist, 0);
            dict.Add(Field.IsEditedGenre, 0);
            dict.Add(Field.IsEditedTitle, 0);
            dict.Add(Field.IsEditedTitleShort, 0);

			return dict;
		}
		
		#endregion

		#region GetInternal (IDb)

		/// <summary>
		/// Builds one query over tracks joined to albums and works, then groups the per-track rows
		/// into album proxies, each holding its works and tracks.
		/// </summary>
		protected override IList<Proxy<Album.Field>> GetInternal(
			string search,
			IDictionary<object, object> filter,
			string order, bool one)
		{
			SQLiteDataReader reader = null;
			using (SQLiteCommand command = _conn.CreateCommand())
			{
			StringBuilder sbCommand = new StringBuilder("SELECT " +
				Db.Select(Db.SelectAll<Track.Field>(),
				          Db.SelectAll<Work.Field>(),
				          Db.SelectAll<Field>()));
			// The query starts from Track, so an album with no tracks yields no row and is never
			// returned; Track.AfterDelete relies on this to spot albums left empty.
			sbCommand.Append(Db.From<Track.Field>());
			sbCommand.Append(Db.Join<Track.Field, Field>(JoinType.Left,
			                                             Track.Field.AlbumId, Album.Field.Id));
			sbCommand.Append(Db.Join<Track.Field,Work.Field>(JoinType.Left,
			                                                 Track.Field.WorkId, Work.Field.Id));
			
			// The album, track and work definitions are all passed in because each joined row
			// carries columns of all three tables.
			Db.ApplyFilter(command, sbCommand, filter, search, this, new Track(), new Work());
			
			// The disc number and track sequence are appended only after a caller-given order, so
			// tracks inside an album follow disc and position once the caller's keys tie.
			if (!string.IsNullOrEmpty(order))
				{
					sbCommand.Append(order);
					sbCommand.Append(", " + Db.Alias(Track.Field.DiscNumber));
					sbCommand.Append(", " + Db.Alias(Track.Field.Sequence));
				}

			// No LIMIT for "one": it would apply to joined rows, not albums, and cut the album's
			// tracks; the caller takes the first album.

			command.CommandText = sbCommand.ToString();

			try
				{
					reader = command.ExecuteReader();
					var list = new List<Proxy<Album.Field>>();
					if (reader.HasRows)
						{
							var descriptor = Proxy.Descriptor(reader);
							var works = new Dictionary<long, Proxy<Work.Field>>();

							var albums = new Dictionary<long, Proxy<Album.Field>>();

							// For example, rows (album 5, work 7, track 1), (5, 7, 2) and (5, 8,
							// 3) give one album holding works 7 and 8 and three tracks, with work
							// 7 holding tracks 1 and 2.
							while (reader.Read())
								{
									long albumId = (long)reader[Db.Alias(Album.Field.Id)];
									Proxy<Album.Field> album;
									if (albums.ContainsKey(albumId)) album = albums[albumId];
									else
										{
											album = CreateProxy();
											album.Populate(reader, descriptor);
											albums.Add(albumId, album);
										}
											
									long workId = (long)reader[Db.Alias(Work.Field.Id)];
									Proxy<Work.Field> work;
									// Works are keyed across the whole result, so a work seen
									// again on a later row is reused and is attached to an album
									// only on the row that first brought it in.
									if (works.ContainsKey(workId)) work = works[workId];
									else
										{
											work = new Work().CreateProxy();
											work.Populate(reader, descriptor);
											works.Add(workId, work);
											album.Proxies.Add(work);
										}
									
									// Every row creates exactly one new track, linked both ways
									// with its work and its album.
									var track = new Track().CreateProxy();
									track.Populate(reader, descriptor);
									track.Proxies.Add(work);
									track.Proxies.Add(album);
									album.Proxies.Add(track);
									work.Proxies.Add(track);
								}
							list.AddRange(albums.Values);
						}
					return list;
				}
			finally
				{
					// The reader is disposed even when execution or grouping throws.
					if (reader != null) reader.Dispose();
				}
			}
		}
		#endregion
		#region DeleteInternal (IDb)
		
		/// <summary>
		/// Finds the ids of the albums matched by the filter and deletes the works and tracks that
		/// point at them in transaction t; it returns null, so it hands no rows on to a later step.
		/// </summary>
		protected override List<Proxy> BeforeDelete(SQLiteCommand command, IDictionary<object, object> filter, SQLiteTransaction t)
		{
	   		IList<long?> ids = GetField<long>(Field.Id, filter);
    		if (ids.Count > 0)
    		{
    		    new Work(_conn).Delete(Work.Field.AlbumId, ids, t);
    		    new Track(_conn).Delete(Track.Field.AlbumId, ids, t);
    		}
    		
    		return null;
		}

		/// <summary>
		/// Every value is accepted for every album field.
		/// </summary>
		public override bool Validate(Album.Field e, object value) { return true; }
		#endregion
	}
}

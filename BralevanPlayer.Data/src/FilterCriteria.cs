/*
 * Turns an optional category and an optional period into a filter dictionary whose keys are field
 * enums from the Work and Track definitions.
 */
using System.Collections.Generic;

namespace Bralevan.Player.Data
{
    public class FilterCriteria
    {
        public string Category { get; set; }
        public string Period { get; set; }

        #region static methods
        public static IDictionary<object, object> ToDictionary( FilterCriteria c )
        {
            if ( c == null )
            {
                return null;
            }

            var filter = new Dictionary<object, object>();

            // A null or empty string adds no entry, so when neither is set the dictionary holds
            // only the FilePath entry.
            if ( !string.IsNullOrEmpty( c.Category ) )
            {
                filter.Add( Define.Work.Field.Genre, c.Category );
            }
            if ( !string.IsNullOrEmpty( c.Period ) )
            {
                filter.Add( Define.Work.Field.Period, c.Period );
            }

            // Added every time: the FilePath entry carries an ExtendedValue with type Null and
            // operation Not, in place of a plain value.
            filter.Add( Define.Track.Field.FilePath, new ExtendedValue( ExtendedValueType.Null, ExtendedValueOperation.Not ) );

            return filter;
        }
        #endregion

        public IDictionary<object, object> ToDictionary( )
        {
            return FilterCriteria.ToDictionary( this );
        }
    }
}

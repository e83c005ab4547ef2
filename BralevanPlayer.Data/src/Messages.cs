/*
 * Holds label prefixes for totals; each ends with '= ' so a count can be appended directly. The
 * strings are static, so no instance is needed to use them.
 */
namespace Bralevan.Player.Data
{
    public class Messages
    {
        public Messages() { }

        #region Constants

        #region Frame strings

        public static string strTotalFilteredWorks = "Total filtered works = ";
        public static string strTotalNumberOfTracks = "Tracks available in work = ";
        public static string strTotalSearchedAlbums = "Total searched albums = ";
        public static string strTotalSearchedWorks = "Total searched works = ";
        public static string strTotalWorks = "Total works = ";

        #endregion
        #endregion
    }
}

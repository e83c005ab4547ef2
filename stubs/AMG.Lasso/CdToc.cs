// Stand-in for the AMG Lasso recognition library, which looks music up on its maker's server.
using System;
using CdRom;

namespace AMG.Lasso
{
    /// <summary>A disc's table of contents: the start sector of each track, lead-in included,
    /// and last the lead-out.</summary>
    public class CdToc
    {
        internal readonly int[] Sectors;

        private CdToc(int[] sectors)
        {
            Sectors = sectors;
        }

        /// <summary>Reads the table of contents of the disc in a drive, named by its letter
        /// ("D", "D:" or "D:\").</summary>
        public static CdToc Generate(string drive)
        {
            if (String.IsNullOrEmpty(drive) || Char.ToUpperInvariant(drive[0]) != CdRomDevice.DriveLetter)
                throw new ArgumentException("There is no CD drive " + drive + ".", "drive");
            if (!CdRomDevice.HasDisc)
                throw new InvalidOperationException("There is no disc in drive " + drive + ".");
            return new CdToc(CdRomDevice.TableOfContents());
        }
    }
}

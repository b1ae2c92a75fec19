/*
 * Reads the image directory of an .ico file once, keeping each image's size and colour depth, then
 * picks one entry for a display type. findIcon scans the entries, keeping the best index so far
 * and asking Better whether a candidate beats it. The chosen size is then loaded by Icon from the
 * same path, so the file must still exist when findIcon runs.
 */
using System.Drawing;
using System.IO;

namespace ToolFramework
{
    /// <summary>
    /// An .ico file holding several images; findIcon picks the image for a display: the largest
    /// one (IsLargeDisplay), the 32x32 one with the most colours (LargeColor32Bit) or the one
    /// with the most colours (bit32).
    /// </summary>
    public class MultiIcon
    {
        public enum displayType
        {
            IsLargeDisplay,
            LargeColor32Bit,
            bit32
        }

        private readonly string m_strPath;
        private readonly int[,] m_arrEntries; // width, height, bits per pixel of each image

        public MultiIcon(string strPath)
        {
            m_strPath = strPath;
            using (BinaryReader objReader = new BinaryReader(File.OpenRead(strPath)))
            {
                objReader.ReadUInt16(); // reserved
                objReader.ReadUInt16(); // type (1 = icon)
                // The 6-byte header is followed by one 16-byte entry per image. The reads below
                // consume exactly 1+1+1+1+2+2+4+4 bytes in that order, so dropping any read would
                // shift every later entry.
                int nCount = objReader.ReadUInt16();
                m_arrEntries = new int[nCount, 3];
                for (int i = 0; i < nCount; i++)
                {
                    int nWidth = objReader.ReadByte();
                    int nHeight = objReader.ReadByte();
                    objReader.ReadByte(); // colour count
                    objReader.ReadByte(); // reserved
                    objReader.ReadUInt16(); // planes
                    int nBits = objReader.ReadUInt16();
                    objReader.ReadUInt32(); // size
                    objReader.ReadUInt32(); // offset
                    // A stored width or height of 0 means 256 pixels, since the byte only holds 0
                    // to 255.
                    m_arrEntries[i, 0] = nWidth == 0 ? 256 : nWidth;
                    m_arrEntries[i, 1] = nHeight == 0 ? 256 : nHeight;
                    m_arrEntries[i, 2] = nBits;
                }
            }
        }

        public Icon findIcon(displayType enmDisplayType)
        {
            int nBest = -1;
            for (int i = 0; i < m_arrEntries.GetLength(0); i++)
            {
                // The first entry is taken unconditionally. A later one replaces it only when
                // strictly better, so ties keep the earlier entry.
                if (nBest < 0 || Better(enmDisplayType, i, nBest))
                {
                    nBest = i;
                }
            }
            // With no entries at all, the icon is loaded without a requested size.
            if (nBest < 0)
            {
                return new Icon(m_strPath);
            }
            return new Icon(m_strPath, new Size(m_arrEntries[nBest, 0], m_arrEntries[nBest, 1]));
        }

        private bool Better(displayType enmDisplayType, int i, int nBest)
        {
            switch (enmDisplayType)
            {
                case displayType.IsLargeDisplay:
                    return m_arrEntries[i, 0] > m_arrEntries[nBest, 0]
                        || (m_arrEntries[i, 0] == m_arrEntries[nBest, 0] && m_arrEntries[i, 2] > m_arrEntries[nBest, 2]);
                case displayType.LargeColor32Bit:
                    bool bIs32 = m_arrEntries[i, 0] == 32;
                    bool bBestIs32 = m_arrEntries[nBest, 0] == 32;
                    // Being 32 pixels wide outranks colour depth, so a 32x32 4-bit entry beats a
                    // 48x48 32-bit one. Among entries on the same side of that test, more bits per
                    // pixel wins.
                    if (bIs32 != bBestIs32)
                    {
                        return bIs32;
                    }
                    return m_arrEntries[i, 2] > m_arrEntries[nBest, 2];
                default:
                    return m_arrEntries[i, 2] > m_arrEntries[nBest, 2]
                        || (m_arrEntries[i, 2] == m_arrEntries[nBest, 2] && m_arrEntries[i, 0] > m_arrEntries[nBest, 0]);
            }
        }
    }
}

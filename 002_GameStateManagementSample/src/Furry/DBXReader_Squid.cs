/*
 * Loads every row of a binary squid data file into Rows. After one leading Int32, rows are read
 * back to back until a read throws, which is the only way out of the loop, and Rows is then cut to
 * the number of complete rows. Each row is a level number, a tag and a point count, followed by an
 * (x, y, tag) Int32 triple per point.
 */
using System;

using Microsoft.Xna.Framework;

namespace Furry
{
    public class DBXReader_Squid
    {

        /// <summary>
        /// The capacity is 1000. An overflowing row throws on the store, and that throw is caught
        /// as if the stream had ended.
        /// </summary>
        public DBXRow_Squid[] Rows = new DBXRow_Squid[1000];

        public DBXReader_Squid(string pFolderPath)
        {
            int xRead = 0;
            try
            {
                // Create an instance of StreamReader to read from a file.
                // The using statement also closes the StreamReader.
                using (System.IO.BinaryReader sr = new System.IO.BinaryReader(TitleContainer.OpenStream(XNAGame.Inst.Content.RootDirectory + "\\LevelData\\DBX_Squid.dbx")))
                {
                    int columnCount = sr.ReadInt32();

                    try
                    {
                        while (true)
                        {
                            // A row truncated by the end of the stream throws before this
                            // assignment, so xRead counts only whole rows.
                            Rows[xRead] = new DBXRow_Squid(sr, columnCount);
                            xRead++;
                        }
                    }
                    catch { }
                    sr.Close();
                }
            }
            catch
            { }
            // If the file cannot be opened, Rows ends up with length 0.
            System.Array.Resize(ref Rows, xRead);
        }
    }
    public struct DBXRow_Squid
    {
        public const string FILENAME = "DBX_Squid.dbx";
        public int levelNumber;
        public int giTag;
        public int pointCount;
        public GamePoint[] points;
        public DBXRow_Squid(System.IO.BinaryReader pBinR, int pC)
        {
            levelNumber = pBinR.ReadInt32();
            giTag = pBinR.ReadInt32();
            pointCount = pBinR.ReadInt32();
            points = new GamePoint[pointCount];
            for (int i = 0; i < pointCount; i++)
            {
                int pointX = pBinR.ReadInt32();
                int pointY = pBinR.ReadInt32();
                int tag = pBinR.ReadInt32();
                points[i] = new GamePoint(new Point(pointX, pointY), tag);
            }
        }
        public static int ExpectedColumnCount
        {
            get
            {
                return 4;
            }
        }
    }
}

/*
 * Loads every row of a binary level data file into Rows. The constructor opens the file and reads
 * one leading Int32. It then builds DBXRow_Furry values one after another until a read throws,
 * which is the only way the loop ends. Finally it trims Rows to the number of complete rows. Each
 * row is three Int32s (level number, tag, point count) followed by three Int32s per point.
 */
using System;

using Microsoft.Xna.Framework;

namespace Furry
{
    public class DBXReader_Furry
    {

        /// <summary>
        /// The capacity is 1000. Storing a 1001st row throws, and that throw is caught like the end
        /// of the stream, so at most 1000 rows are kept.
        /// </summary>
        public DBXRow_Furry[] Rows = new DBXRow_Furry[1000];

        public DBXReader_Furry(string pFolderPath)
        {
            int xRead = 0;
            try
            {
                // Create an instance of StreamReader to read from a file.
                // The using statement also closes the StreamReader.
                using (System.IO.BinaryReader sr = new System.IO.BinaryReader(TitleContainer.OpenStream(XNAGame.Inst.Content.RootDirectory + "\\LevelData\\DBX_Furry.dbx")))
                {
                    int columnCount = sr.ReadInt32();

                    try
                    {
                        while (true)
                        {
                            // A row cut short by the end of the stream throws inside the
                            // constructor before this store, so xRead counts only complete rows.
                            Rows[xRead] = new DBXRow_Furry(sr, columnCount);
                            xRead++;
                        }
                    }
                    catch { }
                    sr.Close();
                }
            }
            catch
            { }
            // If the file cannot be opened, xRead stays 0 and Rows ends up empty.
            Array.Resize(ref Rows, xRead);
        }
    }
    public struct DBXRow_Furry
    {
        public const string FILENAME = "DBX_Furry.dbx";
        public int levelNumber;
        public int giTag;
        public int pointCount;
        public GamePoint[] points;
        public DBXRow_Furry(System.IO.BinaryReader pBinR, int pC)
        {
            levelNumber = pBinR.ReadInt32();
            giTag = pBinR.ReadInt32();
            pointCount = pBinR.ReadInt32();
            // Example: a row with pointCount 2 spans 3 + 2 × 3 = 9 Int32s, which is 36 bytes.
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

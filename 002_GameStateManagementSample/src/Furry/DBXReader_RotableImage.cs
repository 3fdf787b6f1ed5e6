/*
 * Loads every row of a binary rotatable-image data file into Rows. The constructor reads one
 * leading Int32, then constructs rows back to back until a read throws, which is the only exit
 * from the loop. It then shrinks Rows to the number of complete rows. Each row holds four Int32s
 * (level number, tag, image selection, point count) and then three Int32s (x, y, tag) per point.
 */
using System;

using Microsoft.Xna.Framework;

namespace Furry
{
    public class DBXReader_RotableImage
    {

        /// <summary>
        /// The capacity is 10000. A further row fails on the array store, and that failure is
        /// caught exactly like the end of the stream.
        /// </summary>
        public DBXRow_RotableImage[] Rows = new DBXRow_RotableImage[10000];

        public DBXReader_RotableImage(string pFolderPath)
        {
            int xRead = 0;
            try
            {
                // Create an instance of StreamReader to read from a file.
                // The using statement also closes the StreamReader.
                using (System.IO.BinaryReader sr = new System.IO.BinaryReader(TitleContainer.OpenStream(XNAGame.Inst.Content.RootDirectory + "\\LevelData\\DBX_RotableImage.dbx")))
                {
                    int columnCount = sr.ReadInt32();

                    try
                    {
                        while (true)
                        {
                            // A partly read row throws before it is assigned, so it is neither
                            // stored nor counted.
                            Rows[xRead] = new DBXRow_RotableImage(sr, columnCount);
                            xRead++;
                        }
                    }
                    catch { }
                    sr.Close();
                }
            }
            catch
            { }
            // If opening the file fails, xRead is still 0 and Rows becomes empty.
            System.Array.Resize(ref Rows, xRead);
        }
    }
    public struct DBXRow_RotableImage
    {
        public const string FILENAME = "DBX_RotableImage.dbx";
        public int levelNumber;
        public int giTag;
        public int rotableImageSelection;
        public int pointCount;
        public GamePoint[] points;
        public DBXRow_RotableImage(System.IO.BinaryReader pBinR, int pC)
        {
            levelNumber = pBinR.ReadInt32();
            giTag = pBinR.ReadInt32();
            rotableImageSelection = pBinR.ReadInt32();
            // Example: pointCount 2 makes the row 4 + 2 × 3 = 10 Int32s, which is 40 bytes.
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
                return 5;
            }
        }
    }
}

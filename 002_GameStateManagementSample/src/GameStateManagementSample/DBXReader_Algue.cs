/*
 * Loads the DBX_Algue.dbx level table into Rows: an int32 header, then rows read one after another
 * until a read throws, after which Rows is trimmed to the rows completed. Each row holds a level
 * number, a tag, a point count and that many (x, y, tag) int32 triples turned into GamePoints.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;

namespace GameStateManagementSample
{
    public class DBXReader_Algue
    {
        public DBXRow_Algue[] Rows = new DBXRow_Algue[5000];

        public DBXReader_Algue(string pFolderPath)
        {
            int i = 0;
            try
            {
                BinaryReader binR = new BinaryReader(TitleContainer.OpenStream(XNAGame.Inst.Content.RootDirectory + "\\LevelData\\DBX_Algue.dbx"));
                int columnCount = binR.ReadInt32();
                try
                {
                    // End of stream ends the loop by exception; a half-read final row is dropped,
                    // and more than 5000 rows stop at the array bound the same way.
                    while (true)
                    {
                        Rows[i] = new DBXRow_Algue(binR, columnCount);
                        i++;
                    }
                }
                catch { }
                binR.Close();
            }
            catch { }

            Array.Resize(ref Rows, i);
        }
    }

    public struct DBXRow_Algue
    {
        public const string FILENAME = "DBX_Algue.dbx";
        public int levelNumber;
        public int giTag;
        public int pointCount;
        public GamePoint[] points;

        public DBXRow_Algue(BinaryReader pBinR, int pC)
        {
            this.levelNumber = pBinR.ReadInt32();
            this.giTag = pBinR.ReadInt32();
            this.pointCount = pBinR.ReadInt32();
            points = new GamePoint[pointCount];
            for (int i = 0; i < pointCount; i++)
            {
                int x = pBinR.ReadInt32();
                int y = pBinR.ReadInt32();
                int z = pBinR.ReadInt32();
                points[i] = new GamePoint(new Point(x, y), z);
            }
        }

        public static int ExpectedColumnCount
        {
            get { return 4; }
        }
    }
}

/*
 * Loads DBX_Treasure.dbx into Rows with the same layout as the bubble table: an int32 header, then
 * rows of level number, tag, x, y and point tag, each five int32 values.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;

namespace GameStateManagementSample
{
    public class DBXReader_Treasure
    {
        public DBXRow_Treasure[] Rows = new DBXRow_Treasure[1000];

        public DBXReader_Treasure(string pFolderPath)
        {
            int i = 0;
            try
            {
                BinaryReader binR = new BinaryReader(TitleContainer.OpenStream(XNAGame.Inst.Content.RootDirectory + "\\LevelData\\DBX_Treasure.dbx"));
                int columnCount = binR.ReadInt32();
                try
                {
                    // Reading stops when a read throws, which drops a partly read last row, or
                    // when a 1001st row would pass the array's end.
                    while (true)
                    {
                        Rows[i] = new DBXRow_Treasure(binR, columnCount);
                        i++;
                    }
                }
                catch { }
                binR.Close();
            }
            catch { }

            // Trims Rows to the count of complete rows; an unopenable file leaves it empty.
            Array.Resize(ref Rows, i);
        }
    }

    public struct DBXRow_Treasure
    {
        public const string FILENAME = "DBX_Treasure.dbx";
        public int levelNumber;
        public int giTag;
        public GamePoint point;

        public DBXRow_Treasure(BinaryReader pBinR, int pC)
        {
            this.levelNumber = pBinR.ReadInt32();
            this.giTag = pBinR.ReadInt32();
            int i = pBinR.ReadInt32();
            int j = pBinR.ReadInt32();
            int k = pBinR.ReadInt32();
            point = new GamePoint(new Point(i, j), k);
        }

        public static int ExpectedColumnCount
        {
            get { return 3; }
        }
    }
}

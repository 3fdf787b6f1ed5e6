/*
 * Loads DBX_Bubble.dbx into Rows: an int32 header, then five-int32 rows of level number, tag, x, y
 * and point tag, read until a read throws and then trimmed to the rows completed.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;

namespace GameStateManagementSample
{
    public class DBXReader_Bubble
    {
        public DBXRow_Bubble[] Rows = new DBXRow_Bubble[1000];

        public DBXReader_Bubble(string pFolderPath)
        {
            int i = 0;
            try
            {
                BinaryReader binR = new BinaryReader(TitleContainer.OpenStream(XNAGame.Inst.Content.RootDirectory + "\\LevelData\\DBX_Bubble.dbx"));
                int columnCount = binR.ReadInt32();
                try
                {
                    // The loop ends only through an exception: end of stream, a partial row, which
                    // is dropped, or passing the 1000-row array.
                    while (true)
                    {
                        Rows[i] = new DBXRow_Bubble(binR, columnCount);
                        i++;
                    }
                }
                catch { }
                binR.Close();
            }
            catch { }

            // If the file cannot be opened, i stays 0 and Rows becomes empty.
            Array.Resize(ref Rows, i);
        }
    }

    public struct DBXRow_Bubble
    {
        public const string FILENAME = "DBX_Bubble.dbx";
        public int levelNumber;
        public int giTag;
        public GamePoint point;

        public DBXRow_Bubble(BinaryReader pBinR, int pC)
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

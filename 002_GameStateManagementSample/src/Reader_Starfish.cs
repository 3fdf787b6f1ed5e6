/*
 * Loads starfish rows from DBX_Starfish.dbx. A leading int is read first, then rows are built
 * until a read fails, and finally the array is trimmed to the rows read. Each row holds a level
 * number, a tag, a point count and that many (x, y, tag) int triples.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;

public class DBXReader_Starfish
{
    public DBXRow_Starfish[] Rows = new DBXRow_Starfish[1000];

    public DBXReader_Starfish(string pFolderPath)
    {
        int count = 0;
        try
        {
            var r = new BinaryReader(TitleContainer.OpenStream(XNAGame.Inst.Content.RootDirectory + "\\LevelData\\DBX_Starfish.dbx"));
            int c = r.ReadInt32();
            try
            {
                // The loop has no exit test: the end of the stream throws, the empty catch stops
                // reading, and a row cut off partway is not counted. A missing file yields an
                // empty array, and reading stops at 1000 rows.
                while (true)
                {
                    Rows[count] = new DBXRow_Starfish(r, c);
                    count++;
                }
            }
            catch
            {
            }
            r.Close();
        }
        catch { }

        Array.Resize(ref Rows, count);
    }
}

public struct DBXRow_Starfish
{
    public const string FILENAME = "DBX_Starfish.dbx";
    public int levelNumber;
    public int giTag;
    public int pointCount;
    public GamePoint[] points;

    public DBXRow_Starfish(System.IO.BinaryReader pBinR, int pC)
    {
        levelNumber = pBinR.ReadInt32();
        giTag = pBinR.ReadInt32();
        pointCount = pBinR.ReadInt32();
        points = new GamePoint[pointCount];
        for (int i = 0; i < pointCount; i++)
        {
            int x = pBinR.ReadInt32();
            int y = pBinR.ReadInt32();
            int tag = pBinR.ReadInt32();
            points[i] = new GamePoint(new Point(x, y), tag);
        }
    }

    public static int ExpectedColumnCount { get { return 4; } }
}

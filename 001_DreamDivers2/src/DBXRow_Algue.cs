/*
 * Decodes one Algue row from a binary stream: a level number, a tag and a point count, then that
 * many x, y and tile-index triples, all as Int32 values.
 */
using Microsoft.Xna.Framework;
using System.IO;

public struct DBXRow_Algue
{
    public const string FILENAME = "DBX_Algue.dbx";

    public int levelNumber;
    public int giTag;
    public int pointCount;
    public GamePoint[] points;

    public DBXRow_Algue(System.IO.BinaryReader pBinR, int pC)
    {
        levelNumber = pBinR.ReadInt32();
        giTag = pBinR.ReadInt32();
        pointCount = pBinR.ReadInt32();
        // A negative count makes the array allocation throw, and the reader loop catches that and
        // treats it as the end of the data.
        points = new GamePoint[pointCount];
        for (int i = 0; i < pointCount; i++)
        {
            int x = pBinR.ReadInt32();
            int y = pBinR.ReadInt32();
            int tileIndex = pBinR.ReadInt32();

            points[i] = new GamePoint(new Point(x, y), tileIndex);

        }
    }
    public static int ExpectedColumnCount
    {
        get { return 4; }
    }

}

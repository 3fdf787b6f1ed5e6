/*
 * Reads one Medusa row as Int32 values: levelNumber, giTag, pointCount, then an x, y, r triple for
 * each point. For example, pointCount 2 takes 3 + 6 = 9 values, or 36 bytes.
 */
using System.IO;
using Microsoft.Xna.Framework;

public struct DBXRow_Medusa
{
    public const string FILENAME = "DBX_Medusa.dbx";
    public int levelNumber;
    public int giTag;
    public int pointCount;
    public GamePoint[] points;

    public DBXRow_Medusa(BinaryReader pBinR, int pC)
    {
        levelNumber = pBinR.ReadInt32();
        this.giTag = pBinR.ReadInt32();
        pointCount = pBinR.ReadInt32();
        points = new GamePoint[pointCount];
        // Each point's radius r is read after its x and y.
        for (int i = 0; i < pointCount; i++)
        {
            int x = pBinR.ReadInt32();
            int y = pBinR.ReadInt32();
            int r = pBinR.ReadInt32();
            points[i] = new GamePoint(new Point(x, y), r);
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

/*
 * Reads one octopus row as five Int32 values in this order: levelNumber, giTag, x, y, r, which is
 * 20 bytes per row.
 */
using System.IO;
using Microsoft.Xna.Framework;

public struct DBXRow_Octopus
{
    public const string FILENAME = "DBX_Octopus.dbx";
    public int levelNumber;
    public int giTag;

    public GamePoint point;

    public DBXRow_Octopus(BinaryReader pBinR, int pC)
    {
        levelNumber = pBinR.ReadInt32();

        this.giTag = pBinR.ReadInt32();

        int x = pBinR.ReadInt32();
        int y = pBinR.ReadInt32();
        int r = pBinR.ReadInt32();

        // x and y become the point's position and r its radius.
        point = new GamePoint(new Point(x, y), r);
    }

    public static int ExpectedColumnCount
    {
        get
        {
            return 3;
        }
    }
}

/*
 * Decodes one treasure record from five consecutive little-endian 32-bit integers: level number,
 * item tag, x, y and game item tag. The last three become the row's GamePoint.
 */
using System.IO;
using Microsoft.Xna.Framework;

public struct DBXRow_Treasure
{
    public int levelNumber;
    public int giTag;
    public GamePoint point;

    public const string FILENAME = "DBX_Treasure.dbx";

    public DBXRow_Treasure(BinaryReader pBinR, int pC)
    {
        levelNumber = (int)pBinR.ReadInt32();
        giTag = (int)pBinR.ReadInt32();

        int x = (int)pBinR.ReadInt32();
        int y = (int)pBinR.ReadInt32();

        int gameItemTag = (int)pBinR.ReadInt32();
        point = new GamePoint(new Point(x, y), gameItemTag);

    }

    public static int ExpectedColumnCount
    {
        get
        {
            return 3;
        }
    }
}

/*
 * Holds one small-bubble row decoded from five consecutive int32 values, the last three becoming a
 * GamePoint.
 */
using System.IO;
using Microsoft.Xna.Framework;

public struct DBXRow_SmallBubble
{
    public const string FILENAME = "DBX_SmallBubble.dbx";
    public int levelNumber;
    public int giTag;
    public GamePoint point;

    public DBXRow_SmallBubble(BinaryReader pBinR, int pC)
    {
        levelNumber = pBinR.ReadInt32();
        giTag = pBinR.ReadInt32();
        int x = pBinR.ReadInt32();
        int y = pBinR.ReadInt32();
        // The fifth value is passed unchanged to GamePoint as its dieOnTouch argument.
        int dieOnTouch = pBinR.ReadInt32();

        point = new GamePoint(new Point(x, y), dieOnTouch);
    }

    public static int ExpectedColumnCount
    {
        get { return 3; }
    }

    
}

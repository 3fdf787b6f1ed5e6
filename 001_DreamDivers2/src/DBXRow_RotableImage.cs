/*
 * Decodes one RotableImage row from a binary stream: a level number, a tag and an image selection,
 * then a layer string, then a point count followed by x, y and tile-index Int32 triples.
 */
using System;
using Microsoft.Xna.Framework;
using System.IO;

public struct DBXRow_RotableImage
{
    public const string FILENAME = "DBX_RotableImage_Game.dbx";

    public int levelNumber;
    public int giTag;
    public int rotableImageSelection;
    public bool drawLayer1, drawLayer2, drawLayer3, drawLayer4, drawLayer5, drawLayer6, drawLayer7, drawLayer8, drawLayer9, drawLayer0;
    public int pointCount;
    public GamePoint[] points;

    public DBXRow_RotableImage(System.IO.BinaryReader pBinR, int pC)
    {
        levelNumber = pBinR.ReadInt32();
        giTag = pBinR.ReadInt32();
        rotableImageSelection = pBinR.ReadInt32();
        // The layers come as one length-prefixed string read with BinaryReader.ReadString. Each
        // digit present turns on its flag, e.g. "13" sets only drawLayer1 and drawLayer3. The
        // order of the digits and any repeats have no effect, and other characters are ignored.
        string layers = pBinR.ReadString();
        drawLayer1 = layers.Contains("1");
        drawLayer2 = layers.Contains("2");
        drawLayer3 = layers.Contains("3");
        drawLayer4 = layers.Contains("4");
        drawLayer5 = layers.Contains("5");
        drawLayer6 = layers.Contains("6");
        drawLayer7 = layers.Contains("7");
        drawLayer8 = layers.Contains("8");
        drawLayer9 = layers.Contains("9");
        drawLayer0 = layers.Contains("0");
        // The point list has the same layout as in the Algue rows, and a negative count throws,
        // which the reader takes as the end of the data.
        pointCount = pBinR.ReadInt32();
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
        get { return 6; }
    }
}

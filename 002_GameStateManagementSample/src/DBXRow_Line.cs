/*
 * Reads line rows from DBX_Line.dbx, each a level number, a tag, a point count and that many
 * points. Rows have varying length, so the count written before the points is what keeps the
 * stream aligned for the next row. Rows are read until a read throws, at most 1000 are kept, and
 * Rows is trimmed to the number read.
 */
using System;
using Microsoft.Xna.Framework;
using System.IO;

public class DBXReader_Line
{
    public DBXRow_Line[] Rows = new DBXRow_Line[1000];

    public DBXReader_Line(string pFolderPath)
    {
        int i = 0;

        try
        {
            BinaryReader binR = new BinaryReader(TitleContainer.OpenStream(XNAGame.Inst.Content.RootDirectory + "\\LevelData\\" + DBXRow_Line.FILENAME));

            int columnCountRead = binR.ReadInt32();

            try
            {
                while (true)
                {
                    Rows[i] = new DBXRow_Line(binR, columnCountRead);
                    i++;
                }
            }
            catch
            {
            }

            binR.Close();
        }
        catch
        {
        }

        Array.Resize(ref Rows, i);
    }
}
public struct DBXRow_Line
{
    public const string FILENAME = "DBX_Line.dbx";

    #region Colonnes

    public int levelNumber;
    public int giTag; // 0: ligne simple. 1 : bouclée
    public int pointCount;

    public GamePoint[] points;
    #endregion


    public DBXRow_Line(BinaryReader pBinR, int pC)
    {
        levelNumber = pBinR.ReadInt32();
        giTag = pBinR.ReadInt32();
        pointCount = pBinR.ReadInt32();

        // pointCount sizes the array, so a zero count gives an empty array; each point then takes
        // 12 bytes: x, y and an item index.
        points = new GamePoint[pointCount];
        for (int i = 0; i < pointCount; i++)
        {
            int pX = pBinR.ReadInt32();
            int pY = pBinR.ReadInt32();
            int itemIndex = pBinR.ReadInt32();

            // The item index becomes the GamePoint's second constructor argument.
            points[i] = new GamePoint(new Point(pX, pY), itemIndex);
        }
    }

    /// <summary>Nombre de colonnes attendues</summary>
    /// <remarks>Permet une compatibilité avec d'anciennes versions de fichier</remarks>
    public static int ExpectedColumnCount
    {
        get { return 4; }
    }
}

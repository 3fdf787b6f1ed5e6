/*
 * Loads coral rows from DBX_Corail.dbx. After a leading int, rows are read until a read fails, and
 * then the array is trimmed to the rows read. Each row holds a level number, a tag, a point count
 * and that many (x, y, tag) int triples.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;

public class DBXReader_Corail
{
    public DBXRow_Corail[] Rows = new DBXRow_Corail[10000];

    public DBXReader_Corail(string pFolderPath)
    {
        int count = 0;
        try
        {
            var r = new BinaryReader(TitleContainer.OpenStream(XNAGame.Inst.Content.RootDirectory + "\\LevelData\\DBX_Corail.dbx"));
            int c = r.ReadInt32();
            try
            {
                // The loop has no exit test: the end of the stream throws, the catch ends the
                // loop, and a partly read row is not counted. A missing file leaves zero rows, and
                // more than 10000 rows stop at 10000.
                while (true)
                {
                    Rows[count] = new DBXRow_Corail(r, c);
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

public struct DBXRow_Corail
{
    public const string FILENAME = "DBX_Corail.dbx";
    public int levelNumber;
    public int giTag;
    public int pointCount;
    public GamePoint[] points;

    public DBXRow_Corail(System.IO.BinaryReader pBinR, int pC)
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

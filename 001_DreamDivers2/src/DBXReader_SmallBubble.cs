/*
 * Reads small-bubble rows from a binary level-data file into a 1000-slot array, then shrinks the
 * array to the number of rows read. After one leading integer, rows are read back to back until a
 * read throws, normally at the end of the stream. Every exception is swallowed, so a missing file
 * gives an empty array, and more than 1000 rows stop at 1000.
 */
using System;
using System.IO;


public class DBXReader_SmallBubble
{
    public DBXRow_SmallBubble[] Rows = new DBXRow_SmallBubble[1000];

    public DBXReader_SmallBubble(string pFolderPath)
    {
        int numRow = 0;
        try
        {
            var stream = Microsoft.Xna.Framework.TitleContainer.OpenStream(XNAGame.Inst.Content.RootDirectory + "\\LevelData\\" + DBXRow_SmallBubble.FILENAME);
            BinaryReader reader = new BinaryReader(stream);
            int c = reader.ReadInt32();
            try
            {
                while (true)
                {
                    Rows[numRow] = new DBXRow_SmallBubble(reader, c);
                    numRow++;
                }
            }
            catch
            {

            }
            reader.Close();
        }
        catch { }
        Array.Resize(ref Rows, numRow);
    }
}





public struct DBXRow_SmallBubble
{
    public const string FILENAME = "DBX_SmallBubble.dbx";
    public int levelNumber;
    public int giTag;
    public GamePoint point;

    public DBXRow_SmallBubble(BinaryReader pBinR, int pC) //must give the column number
    {
        // Each row is five consecutive 32-bit integers: level number, tag, x, y and point tag.
        levelNumber = pBinR.ReadInt32();
        giTag = pBinR.ReadInt32();
        int px = pBinR.ReadInt32();
        int py = pBinR.ReadInt32();
        int tag = pBinR.ReadInt32();
        point = new GamePoint(new Microsoft.Xna.Framework.Point(px, py), tag);
    }

    public static int ExpectedColumnCount
    {
        get { return 3; }
    }
}

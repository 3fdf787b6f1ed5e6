/*
 * Reads the rows of DBX_LineGame.dbx in LevelData into Rows, each row a level number, a giTag and
 * a point list stored as Int32 values. A failed open leaves Rows empty; otherwise reading stops at
 * the first exception, normally the end of the stream, and Rows is trimmed.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;

//-------------------   READ  -------------------
public class DBXReader_Line {
    public DBXRow_Line[] Rows = new DBXRow_Line[1000];

    public DBXReader_Line(string pFolderPath) {
        int rowCount = 0;
        try {
            BinaryReader lBinR = new BinaryReader(TitleContainer.OpenStream(XNAGame.Inst.Content.RootDirectory + "\\LevelData" + "\\" + DBXRow_Line.FILENAME));
            int lFileColumnCount = lBinR.ReadInt32();
            try {
                while (true) {// reads rows until the end of the file
                    this.Rows[rowCount] = new DBXRow_Line(lBinR, lFileColumnCount);
                    rowCount++;
                } } catch {
            }
            // Reached only when the header Int32 was read, since the inner catch swallows every
            // row-reading error.
            lBinR.Close();
        }
        catch {
        }
        Array.Resize(ref this.Rows, rowCount);//-- cut array's size
    }
}
public struct DBXRow_Line {
    public const string FILENAME = "DBX_LineGame.dbx";
    public int levelNumber;
    public int giTag;
    public int pointCount;
    public GamePoint[] points;
    
    public DBXRow_Line(BinaryReader pBinR, int pC) {
        this.levelNumber = pBinR.ReadInt32();
        this.giTag = pBinR.ReadInt32();
        // pointCount sizes points; zero gives an empty array and the row ends after 12 bytes.
        this.pointCount = pBinR.ReadInt32();
        this.points = new GamePoint[this.pointCount];
        for (int i = 0; i < this.pointCount; i++)
        {
            int x = pBinR.ReadInt32();
            int y = pBinR.ReadInt32();
            int idx = pBinR.ReadInt32();
            this.points[i] = new GamePoint(new Point(x, y), idx);
        }
    }
    public static int ExpectedColumnCount { get { return 4; } }
} // end struct

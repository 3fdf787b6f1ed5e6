/*
 * Reads DBX_Shark.dbx from the LevelData folder into Rows with the same layout as the Corail
 * reader: one Int32 header, then per row levelNumber, giTag, pointCount and pointCount (x, y, idx)
 * Int32 triples. The loop runs until an exception, and Rows is then trimmed to the rows read.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;

//-------------------   READ  -------------------
public class DBXReader_Shark {
    /// <summary>
    /// Room for 1000 rows; a 1001st row throws on assignment, which ends reading with the first
    /// 1000 kept.
    /// </summary>
    public DBXRow_Shark[] Rows = new DBXRow_Shark[1000];

    public DBXReader_Shark(string pFolderPath) {
        int rowCount = 0;
        try {
            BinaryReader lBinR = new BinaryReader(TitleContainer.OpenStream(XNAGame.Inst.Content.RootDirectory + "\\LevelData" + "\\" + DBXRow_Shark.FILENAME));
            int lFileColumnCount = lBinR.ReadInt32();
            try {
                while (true) {// reads rows until the end of the file
                    this.Rows[rowCount] = new DBXRow_Shark(lBinR, lFileColumnCount);
                    rowCount++;
                } } catch {
            }
            lBinR.Close();
        }
        catch {
        }
        Array.Resize(ref this.Rows, rowCount);//-- cut array's size
    }
}
public struct DBXRow_Shark {
    public const string FILENAME = "DBX_Shark.dbx";
    public int levelNumber;
    public int giTag;
    public int pointCount;
    public GamePoint[] points;
    
    public DBXRow_Shark(BinaryReader pBinR, int pC) {
        this.levelNumber = pBinR.ReadInt32();
        this.giTag = pBinR.ReadInt32();
        this.pointCount = pBinR.ReadInt32();
        // Example: pointCount 3 makes the row 12 + 3 × 12 = 48 bytes long.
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

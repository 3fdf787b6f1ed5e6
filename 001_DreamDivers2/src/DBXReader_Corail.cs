/*
 * Loads every row of DBX_Corail.dbx from the LevelData folder under the content root into Rows.
 * After one leading Int32, each row holds levelNumber, giTag and pointCount, then pointCount
 * triples of x, y and idx, all Int32. Rows is filled until any exception ends the loop, then cut
 * to the count read; if opening fails, Rows ends empty.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;

//-------------------   READ  -------------------
public class DBXReader_Corail {
    public DBXRow_Corail[] Rows = new DBXRow_Corail[10000];

    public DBXReader_Corail(string pFolderPath) {
        int rowCount = 0;
        try {
            BinaryReader lBinR = new BinaryReader(TitleContainer.OpenStream(XNAGame.Inst.Content.RootDirectory + "\\LevelData" + "\\" + DBXRow_Corail.FILENAME));
            int lFileColumnCount = lBinR.ReadInt32();
            try {
                while (true) {// reads rows until the end of the file
                    // rowCount rises only after a whole row is read, so a row cut short at the end
                    // of the file is dropped.
                    this.Rows[rowCount] = new DBXRow_Corail(lBinR, lFileColumnCount);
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
public struct DBXRow_Corail {
    public const string FILENAME = "DBX_Corail.dbx";
    public int levelNumber;
    public int giTag;
    public int pointCount;
    public GamePoint[] points;
    
    public DBXRow_Corail(BinaryReader pBinR, int pC) {
        this.levelNumber = pBinR.ReadInt32();
        this.giTag = pBinR.ReadInt32();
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

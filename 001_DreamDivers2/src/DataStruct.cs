/*
 * Loads per-level lists of tagged points from a binary level file and also defines two small value
 * pairs: a vector with an index, and a grid point with a tag. DBXReader_Medusa opens the file and
 * reads a leading integer column count. It then builds DBXRow_Medusa rows back to back until a
 * read throws, and trims the array to the rows that were fully read. Each row reads its own header
 * and then its point list straight from the shared BinaryReader.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using System.Xml.Serialization;

public struct Vector2Idx {
    public Vector2 V;
    public int idx;

    public Vector2Idx(float pX, float pY, int pIdx) {
        V = new Vector2(pX, pY);
        idx = pIdx;
    }
}


//---------------- BEGIN DBXClass_LevelMedusa ----------------//


public struct GamePoint {
    public Point point;
    public int tag;

    public GamePoint(Point point, int tag) {
        this.point = point;
        this.tag = tag;
    }
}



public class DBXReader_Medusa {
    /// <summary>
    /// The loop below writes by index, so a file with more than 1000 rows throws at Rows[1000]; the
    /// inner catch then ends loading quietly and only the first 1000 rows are kept.
    /// </summary>
    public DBXRow_Medusa[] Rows = new DBXRow_Medusa[1000];   // If load fails, maybe your row count is over this value

    public DBXReader_Medusa(string pFolderPath) {
        int count = 0;   // Count of rows actually loaded from file

        // If opening the stream or reading the column count throws, the outer catch leaves count
        // at 0, so Rows is resized to an empty array.
        try {
            System.IO.BinaryReader binR = new System.IO.BinaryReader(TitleContainer.OpenStream(XNAGame.Inst.Content.RootDirectory + "\\LevelData\\DBX_Medusa.dbx"));

            int columnCount = binR.ReadInt32();

            try {
                // The loop has no exit test: it ends when a row constructor throws (typically at
                // end of stream) or the index passes the array length. A row that throws partway
                // through is never stored or counted, because the assignment and count++ only run
                // after the constructor returns.
                while (true) {
                    Rows[count] = new DBXRow_Medusa(binR, columnCount);
                    count++;
                }
            } catch { }

            binR.Close();
        } catch { }

        // Keep only the rows that were actually loaded.
        System.Array.Resize(ref Rows, count);
    }
}

public struct DBXRow_Medusa {
    public const string FILENAME = "DBX_Medusa.dbx";

    public int levelNumber;
    public int giTag;
    public int pointCount;
    public GamePoint[] points;

    /// <summary>
    /// Reads the level number, tag and point count, then an x, y, tag triple per point, all as
    /// 32-bit ints. For example, pointCount 2 consumes 3 + 6 = 9 ints, which is 36 bytes.
    /// </summary>
    public DBXRow_Medusa(System.IO.BinaryReader pBinR, int pC) {
        levelNumber = pBinR.ReadInt32();
        giTag = pBinR.ReadInt32();
        pointCount = pBinR.ReadInt32();
        points = new GamePoint[pointCount];
        for (int i = 0; i < pointCount; i++) {
            int x = pBinR.ReadInt32();
            int y = pBinR.ReadInt32();
            int tag = pBinR.ReadInt32();
            points[i] = new GamePoint(new Point(x, y), tag);
        }
    }

    public static int ExpectedColumnCount { get { return 4; } }
}

//----------------- END DBXClass_LevelMedusa -----------------//

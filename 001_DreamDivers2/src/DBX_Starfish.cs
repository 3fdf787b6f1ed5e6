/*
 * Loads starfish rows from LevelData\DBX_Starfish.dbx under the content root. After an Int32
 * header, each row is built from the same BinaryReader in file order until a read throws. The rows
 * land in a 1000-slot array that is then shrunk to the number actually read.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;


public class DBXReader_Starfish
{
    /* Remarque
    La différence de ce fichier de DBX*.cs avec les autres viens du fait qu'à la sauvegarde on écrit pas un array avec le nombre exact d'entrées.
    */

    public DBXRow_Starfish[] Rows = new DBXRow_Starfish[1000];

    public DBXReader_Starfish(string pFolderPath)
    {
        // J only advances after a row is fully built, so a row cut short by end of file is
        // discarded, and a failed open leaves J at 0 and Rows empty.
        int J = 0;
        try
        {
            System.IO.BinaryReader fI = new System.IO.BinaryReader(TitleContainer.OpenStream(XNAGame.Inst.Content.RootDirectory + "\\LevelData\\DBX_Starfish.dbx"));
            int Columns = fI.ReadInt32();

            try
            {
                for (; ; )
                {
                    Rows[J] = new DBXRow_Starfish(fI, Columns);
                    J++;
                }
            }
            catch
            {
            }
            fI.Close();
        }
        catch (Exception e)
        {
        }
        System.Array.Resize<DBXRow_Starfish>(ref Rows, J);
    }
}

public struct DBXRow_Starfish
{
    public const string FILENAME = "DBX_Starfish.dbx";

    public int levelNumber;
    public int giTag;
    public int pointCount;
    public GamePoint[] points;

    public DBXRow_Starfish(System.IO.BinaryReader pBinR, int pC)
    {
        levelNumber = pBinR.ReadInt32();
        giTag = pBinR.ReadInt32();
        // Each point is an x, y, rotation triple of Int32s, so a row with 1 point is 12 + 12 = 24
        // bytes.
        pointCount = pBinR.ReadInt32();
        points = new GamePoint[pointCount];
        for (int i = 0; i < pointCount; i++)
        {
            int pointX = pBinR.ReadInt32();
            int pointY = pBinR.ReadInt32();
            int pointRotation = pBinR.ReadInt32();
            points[i] = new GamePoint(new Point(pointX, pointY), pointRotation);
        }
    }

    public static int ExpectedColumnCount
    {
        get
        {
            return 4;
        }
    }
}

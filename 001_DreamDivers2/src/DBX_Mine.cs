/*
 * Loads mine rows from LevelData\DBX_Mine.dbx under the content root. After an Int32 header,
 * fixed-size rows are read in order from one BinaryReader until a read throws. They are kept in a
 * 1000-slot array that is then trimmed to the number read.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;


public class DBXReader_Mine
{
    /* Remarque
    La différence de ce fichier de DBX*.cs avec les autres viens du fait qu'à la sauvegarde on écrit pas un array avec le nombre exact d'entrées.
    */

    public DBXRow_Mine[] Rows = new DBXRow_Mine[1000];

    public DBXReader_Mine(string pFolderPath)
    {
        int J = 0;
        try
        {
            System.IO.BinaryReader fI = new System.IO.BinaryReader(TitleContainer.OpenStream(XNAGame.Inst.Content.RootDirectory + "\\LevelData\\DBX_Mine.dbx"));
            int Columns = fI.ReadInt32();

            try
            {
                for (; ; )
                {
                    Rows[J] = new DBXRow_Mine(fI, Columns);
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
        // J counts only fully built rows, so a truncated final row is dropped; if the open fails,
        // J is 0 and Rows becomes an empty array rather than null.
        System.Array.Resize<DBXRow_Mine>(ref Rows, J);
    }
}

public struct DBXRow_Mine
{
    public const string FILENAME = "DBX_Mine.dbx";

    public int levelNumber;
    public int giTag;
    public GamePoint point;

    /// <summary>
    /// Each row is exactly five Int32s, 20 bytes: level, giTag, x, y, rotation.
    /// </summary>
    public DBXRow_Mine(System.IO.BinaryReader pBinR, int pC)
    {
        levelNumber = pBinR.ReadInt32();
        giTag = pBinR.ReadInt32();
        int pointX = pBinR.ReadInt32();
        int pointY = pBinR.ReadInt32();
        int pointRotation = pBinR.ReadInt32();
        point = new GamePoint(new Point(pointX, pointY), pointRotation);
    }

    public static int ExpectedColumnCount
    {
        get
        {
            return 3;
        }
    }
}

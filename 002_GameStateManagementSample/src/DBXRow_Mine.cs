/*
 * Reads mine rows from DBX_Mine.dbx under LevelData; each row is five ints: a level number, a tag,
 * and one point's x, y and item index. Rows are read until a read throws, at most 1000 are kept,
 * and Rows is trimmed to the number read, or left empty if the file cannot be opened.
 */
using System;
using Microsoft.Xna.Framework;
using System.IO;

public class DBXReader_Mine
{
    public DBXRow_Mine[] Rows = new DBXRow_Mine[1000];

    public DBXReader_Mine(string pFolderPath)
    {
        int i = 0;

        try
        {
            BinaryReader binR = new BinaryReader(TitleContainer.OpenStream(XNAGame.Inst.Content.RootDirectory + "\\LevelData\\" + DBXRow_Mine.FILENAME));

            int columnCountRead = binR.ReadInt32();

            try
            {
                while (true)
                {
                    // Each row is a fixed 20 bytes, so a trailing partial row is the only one lost
                    // at end of file.
                    Rows[i] = new DBXRow_Mine(binR, columnCountRead);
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
public struct DBXRow_Mine
{
    public const string FILENAME = "DBX_Mine.dbx";

    #region Colonnes

    public int levelNumber;
    public int giTag;
    public GamePoint point;

    #endregion

    public DBXRow_Mine(BinaryReader pBinR, int pC)
    {
        levelNumber = pBinR.ReadInt32();
        giTag = pBinR.ReadInt32();
        int pX = pBinR.ReadInt32();
        int pY = pBinR.ReadInt32();
        int itemIndex = pBinR.ReadInt32();           

        // Packs the three trailing ints into the single GamePoint the mine is placed at.
        point = new GamePoint(
                new Point(pX, pY), itemIndex);
      

         
    }

    /// <summary>Nombre de colonnes attendues</summary>
    /// <remarks>Permet une compatibilité avec d'anciennes versions de fichier</remarks>
    public static int ExpectedColumnCount
    {
        get { return 3; }
    }
}

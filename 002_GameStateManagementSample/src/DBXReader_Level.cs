/*
 * Reads level rows, each a width, a depth and two dive positions, from DBX_Level.dbx under the
 * content root's LevelData folder. A leading int column count is read first and handed to each
 * row, then rows are read until a read throws. At most 1000 rows are kept and Rows is trimmed to
 * the number read, or left empty if the file fails to open.
 */
using System;
using Microsoft.Xna.Framework;
using System.IO;

public class DBXReader_Level
{
    public DBXRow_Level[] Rows = new DBXRow_Level[1000];

    public DBXReader_Level(string pFolderPath)
    {
        int i = 0;

        try
        {
            BinaryReader binR = new BinaryReader(TitleContainer.OpenStream(XNAGame.Inst.Content.RootDirectory + "\\LevelData\\" + DBXRow_Level.FILENAME));

            int columnCountRead = binR.ReadInt32();

            try
            {
                // Stops at end of stream; a partially read row is not counted.
                while (true)
                {
                    Rows[i] = new DBXRow_Level(binR, columnCountRead);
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
public class DBXWriter_Level
{
    public DBXWriter_Level()
    {
    }
}
public struct DBXRow_Level
{
    public const string FILENAME = "DBX_Level.dbx";

    #region Colonnes

    public float width;
    public float depth;
    public int diveStartX;
    public int divePreviewY;

    #endregion

    public DBXRow_Level(BinaryReader pBinR, int pC)
    {
        // Two floats then two ints, in this order, 16 bytes per row.
        width = pBinR.ReadSingle();
        depth = pBinR.ReadSingle();
        diveStartX = pBinR.ReadInt32();
        divePreviewY = pBinR.ReadInt32();
    }

    /// <summary>Nombre de colonnes attendues</summary>
    /// <remarks>Permet une compatibilité avec d'anciennes versions de fichier</remarks>
    public static int ExpectedColumnCount
    {
        get { return 2; }
    }
}

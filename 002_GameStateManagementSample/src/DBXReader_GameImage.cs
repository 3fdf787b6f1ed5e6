/*
 * Stores image-definition rows in a binary .dbx file and reads them back into an array. The writer
 * is used in order: its constructor creates the file and writes a column-count header, WriteLine
 * appends one row per image, and Save closes the file. The reader opens the same file name under
 * the content root's LevelData folder, reads the header, then builds rows until a read throws, so
 * the file carries no row count. The field order in WriteLine must match the order the row
 * constructor reads.
 */
using System;
using Microsoft.Xna.Framework;
using System.IO;

public class DBXReader_GameImage
{
    /// <summary>
    /// Starts with room for 1000 rows; the constructor trims it to the number actually read.
    /// </summary>
    public DBXRow_GameImage[] Rows = new DBXRow_GameImage[1000];

    public DBXReader_GameImage(string pFolderPath)
    {
        int i = 0;

        try
        {
            BinaryReader binR = new BinaryReader(TitleContainer.OpenStream(XNAGame.Inst.Content.RootDirectory + "\\LevelData\\" + DBXRow_GameImage.FILENAME));

            int columnCountRead = binR.ReadInt32();

            try
            {
                // Ends on the first exception, normally end of stream. A row cut off midway is
                // dropped because i only grows after a complete row, and trying to store a 1001st
                // row also throws, so at most 1000 rows are kept.
                while (true)
                {
                    Rows[i] = new DBXRow_GameImage(binR, columnCountRead);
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

        // Trims to the i complete rows; if the file could not be opened, i stays 0 and Rows ends
        // up empty.
        Array.Resize(ref Rows, i);
    }
}
public class DBXWriter_GameImage
{
    private BinaryWriter m_binW;

    public DBXWriter_GameImage(string pFolderPath)
    {
        m_binW = new BinaryWriter(File.Create(System.IO.Path.Combine(pFolderPath, DBXRow_GameImage.FILENAME)));
        // Header int that the reader takes back as its column count before the first row.
        m_binW.Write(DBXRow_GameImage.ExpectedColumnCount);
    }

    public void Save()
    {
        // Closing flushes the writer and releases the file.
        m_binW.Close();
    }

    /// <summary>
    /// Writes the eight fields that DBXRow_GameImage reads, width and height last.
    /// </summary>
    public void WriteLine(string imageName, string tileSetName, int xOnTileset, int yOnTileset, int xRotCenter, int yRotCenter, int width, int height)
    {
        m_binW.Write(imageName);
        m_binW.Write(tileSetName);
        m_binW.Write(xOnTileset);
        m_binW.Write(yOnTileset);
        m_binW.Write(xRotCenter);
        m_binW.Write(yRotCenter);
        m_binW.Write(width);
        m_binW.Write(height);
    }
}
public struct DBXRow_GameImage
{
    public const string FILENAME = "DBX_GameImage.dbx";

    #region Colonnes

    public string imageName;
    public string tilesetName;
    public int xOnTileset;
    public int yOnTileset;
    public int xRotCenter;
    public int yRotCenter;
    public int width;
    public int height;

    #endregion

    public DBXRow_GameImage(BinaryReader pBinR, int pC)
    {
        imageName = pBinR.ReadString();
        tilesetName = pBinR.ReadString();
        xOnTileset = pBinR.ReadInt32();
        yOnTileset = pBinR.ReadInt32();
        xRotCenter = pBinR.ReadInt32();
        yRotCenter = pBinR.ReadInt32();
        width = pBinR.ReadInt32();
        height = pBinR.ReadInt32();
    }

    /// <summary>Nombre de colonnes attendues</summary>
    /// <remarks>Permet une compatibilité avec d'anciennes versions de fichier</remarks>
    public static int ExpectedColumnCount
    {
        get { return 4; }
    }
}

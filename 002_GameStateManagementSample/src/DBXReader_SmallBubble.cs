/*
 * Loads small-bubble rows from a binary level file holding one int32 column count followed by
 * rows.
 */
using System;
using System.IO;

/// <summary>
/// Classe chargée de lire le fichier DBX_SmallBubble.dbx.
/// </summary>
public class DBXReader_SmallBubble
{

    public DBXRow_SmallBubble[] Rows = new DBXRow_SmallBubble[1000];

    public DBXReader_SmallBubble(string pFolderPath)
    {

        int lLineCount = 0;

        try
        {

            BinaryReader binR = new BinaryReader(Microsoft.Xna.Framework.TitleContainer.OpenStream(XNAGame.Inst.Content.RootDirectory +  "\\LevelData\\DBX_SmallBubble.dbx"));
            int columnCount = binR.ReadInt32();

            try
            {
                // Reading ends at the first exception, such as end of stream or passing the 1000
                // slots.
                while (true)
                {
                    Rows[lLineCount] = new DBXRow_SmallBubble(binR, columnCount);
                    lLineCount++;
                }
            }
            catch //Plus rien à lire
            {
            }

            binR.Close();
        }
        catch
        {
        }
        // Trims the array to the rows read, so it is empty if the file could not be opened.
        Array.Resize(ref Rows, lLineCount);
    }
}

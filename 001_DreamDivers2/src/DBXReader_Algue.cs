/*
 * Reads Algue rows from a binary file into an array and trims the array to the number of rows
 * actually read.
 */
using System.IO;

public class DBXReader_Algue
{
    public DBXRow_Algue[] Rows = new DBXRow_Algue[5000];
    public DBXReader_Algue(string pFolderPath)
    {
        int nextIndex = 0;

        try
        {
            BinaryReader binR = new BinaryReader(Microsoft.Xna.Framework.TitleContainer.OpenStream(XNAGame.Inst.Content.RootDirectory + @"\LevelData\" + DBXRow_Algue.FILENAME));
            int nbCol = binR.ReadInt32();

            try
            {
                // Reading ends at the first exception, normally end of stream. A row that fails
                // partway, or a 5001st row, is not stored.
                while (true)
                {
                    Rows[nextIndex] = new DBXRow_Algue(binR, nbCol);
                    nextIndex++;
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

        // If the file cannot be opened, nextIndex stays 0 and Rows ends up empty.
        System.Array.Resize(ref Rows, (int)nextIndex);
    }
}

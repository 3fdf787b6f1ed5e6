/*
 * Reads RotableImage rows from a binary file into an array and trims the array to the number of
 * rows actually read.
 */
using System.IO;

public class DBXReader_RotableImage
{
    public DBXRow_RotableImage[] Rows = new DBXRow_RotableImage[100000];
    public DBXReader_RotableImage(string pFolderPath)
    {
        int nextIndex = 0;

        try
        {
            BinaryReader binR = new BinaryReader(Microsoft.Xna.Framework.TitleContainer.OpenStream(XNAGame.Inst.Content.RootDirectory+@"\LevelData\" + DBXRow_RotableImage.FILENAME));
            int nbCol = binR.ReadInt32();

            try
            {
                // Reading ends at the first exception, normally end of stream. A row that fails
                // partway, or a row beyond the capacity of 100000, is not stored.
                while (true)
                {
                    Rows[nextIndex] = new DBXRow_RotableImage(binR, nbCol);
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

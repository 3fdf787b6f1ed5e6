/*
 * Loads all octopus rows from DBX_Octopus.dbx in LevelData under the content root. One Int32
 * header comes first, then rows are read until any exception ends the loop. Rows is then resized
 * to the number read, or to zero if the stream cannot be opened.
 */
using System.IO;

public class DBXReader_Octopus
{
    public DBXRow_Octopus[] Rows = new DBXRow_Octopus[1000];

    public DBXReader_Octopus(string pFolderPath)
    {
        int i = 0;
        try
        {
            BinaryReader br = new BinaryReader(Microsoft.Xna.Framework.TitleContainer.OpenStream(XNAGame.Inst.Content.RootDirectory + "\\LevelData\\" + "DBX_Octopus.dbx"));
            int expectedColumnCount = br.ReadInt32();
            try
            {
                while (true)
                {
                    // When the stream ends partway through a row, the constructor throws and i is
                    // not incremented, so that row is dropped.
                    Rows[i] = new DBXRow_Octopus(br, expectedColumnCount);
                    i++;
                }
            }
            catch
            {
            }
            br.Close();
        }
        catch
        {
        }
        System.Array.Resize(ref this.Rows, i);
    }
}

/*
 * Reads every Medusa row from DBX_Medusa.dbx under the content root's LevelData folder into Rows.
 * A leading Int32 header is read first, then rows until reading fails. Rows is trimmed to the
 * count read, or to zero if the file cannot be opened.
 */
using System.IO;

public class DBXReader_Medusa
{
    public DBXRow_Medusa[] Rows = new DBXRow_Medusa[1000];

    public DBXReader_Medusa(string pFolderPath)
    {
        int i = 0;
        try
        {
            BinaryReader br = new BinaryReader(Microsoft.Xna.Framework.TitleContainer.OpenStream(XNAGame.Inst.Content.RootDirectory + "\\LevelData\\" + "DBX_Medusa.dbx"));
            int expectedColumnCount = br.ReadInt32();
            try
            {
                while (true)
                {
                    // A row cut off by the end of the stream throws before Rows[i] is assigned, so
                    // i does not count it.
                    Rows[i] = new DBXRow_Medusa(br, expectedColumnCount);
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

/*
 * Loads every bubble row from DBX_Bubble.dbx under the content root's LevelData folder into Rows,
 * trimmed to the number read; when the file can't be opened or read, Rows ends up empty.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class DBXReader_Bubble
{
    public DBXRow_Bubble[] Rows = new DBXRow_Bubble[1000];

    public DBXReader_Bubble(string pFolderPath)
    {
        int l_I = 0;
        try
        {
            BinaryReader binR = new BinaryReader(TitleContainer.OpenStream(XNAGame.Inst.Content.RootDirectory + "\\LevelData\\" + "DBX_Bubble.dbx"));
            int pHeaderSize = (int)binR.ReadInt32();
            try
            {
                // Rows are read until any exception, usually end of stream; a row cut off mid-read
                // is dropped because l_I is incremented only after its constructor returns, and a
                // 1001st row stops the loop too.
                while (true)
                {
                    Rows[l_I] = new DBXRow_Bubble(binR, pHeaderSize);
                    l_I++;
                }
            }
            catch
            { }
            binR.Close();
        }
        catch
        { }
        Array.Resize<DBXRow_Bubble>(ref Rows, l_I);
    }
}

/*
 * Loads every image row from DBX_GameImage.dbx under the content root into Rows, one header
 * integer first and then rows until reading fails. Rows is then trimmed to the number actually
 * read.
 */
using System;
using System.IO;

namespace DreamDivers_2
{
	public class DBXReader_GameImage
	{
		public DBXRow_GameImage[] Rows = new DBXRow_GameImage[1000];

		public DBXReader_GameImage(string pFolderPath)
		{
			int i = 0;
			try
			{
				BinaryReader binR = new BinaryReader(Microsoft.Xna.Framework.TitleContainer.OpenStream(XNAGame.Inst.Content.RootDirectory + "\\LevelData\\DBX_GameImage.dbx"));
				int headerC = binR.ReadInt32();
				try
				{
					// The loop ends on the first exception: end of stream, a malformed row, or a
					// 1001st row overflowing the 1000-slot array. All rows read before that point
					// are kept.
					while (true)
					{
						Rows[i] = new DBXRow_GameImage(binR, headerC);
						i++;
					}
				}
				catch {

				}
				binR.Close();
			}
			catch { }
			// If the file cannot be opened, i is still 0 and Rows ends up as an empty array.
			Array.Resize<DBXRow_GameImage>(ref Rows, i);
		}
	}
}

/*
 * Holds one image entry: its name, its tileset, the pixel position on that tileset, a rotation
 * centre and a size. The constructor reads the fields from a binary stream in the same order
 * DBXWriter_GameImage writes them.
 */
using System.IO;


namespace DreamDivers_2
{
	// C'est litéralement une image.
	public struct DBXRow_GameImage
	{
		public const string FILENAME = "DBX_GameImage.dbx";


		public string imageName;
		public string tilesetName;
		public int xOnTileset;
		public int yOnTileset;
		public int xRotCenter;
		public int yRotCenter;
		public int width;
		public int height;
		public DBXRow_GameImage(BinaryReader pBinR, int pC)
		{
			// The reads must stay in this order, two strings and then six Int32 values, or every
			// later field and row is misread.
			imageName = pBinR.ReadString();
			tilesetName = pBinR.ReadString();
			xOnTileset = pBinR.ReadInt32();
			yOnTileset = pBinR.ReadInt32();
			xRotCenter = pBinR.ReadInt32();
			yRotCenter = pBinR.ReadInt32();
			width = pBinR.ReadInt32();
			height = pBinR.ReadInt32();
		}

		public static int ExpectedColumnCount { get { return 4; } }

	}
}

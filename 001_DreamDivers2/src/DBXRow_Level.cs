using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#if IOS || ANDROID
using BraneTra.External.Services.Ouya;
#endif

public struct DBXRow_Level {
	public const string FILENAME = "DBX_Level.dbx";

	public float width;
	public float depth;
	public int diveStartX;
	public int divePreviewY;
	public int diverX;

	public DBXRow_Level(System.IO.BinaryReader pBinR, int pC) {
		width = pBinR.ReadSingle();
		depth = pBinR.ReadSingle();
		diveStartX = pBinR.ReadInt32();
		divePreviewY = pBinR.ReadInt32();
		diverX = pBinR.ReadInt32();
	}

	public static int ExpectedColumnCount {
		get {
			return 2;
		}
	}
}

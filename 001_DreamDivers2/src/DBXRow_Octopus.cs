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

public struct DBXRow_Octopus {
	public const string FILENAME = "DBX_Octopus.dbx";

	public int levelNumber;
	public int giTag;
	public GamePoint point;

	public DBXRow_Octopus(System.IO.BinaryReader pBinR, int pC) {
		levelNumber = pBinR.ReadInt32();
		giTag = pBinR.ReadInt32();
        int x = pBinR.ReadInt32();
        int y = pBinR.ReadInt32();
        int spawnTime = pBinR.ReadInt32();
        point = new GamePoint(new Point(x, y), spawnTime);
	}

	public static int ExpectedColumnCount {
		get {
			return 3;
		}
	}
}

using System;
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

public class DBXReader_Octopus {
	public DBXRow_Octopus[] Rows = new DBXRow_Octopus[1000];

	public DBXReader_Octopus(string pFolderPath) {
		int j = 0;
		try {
			System.IO.BinaryReader aBinR = new System.IO.BinaryReader(TitleContainer.OpenStream(XNAGame.Inst.Content.RootDirectory + @"\LevelData\DBX_Octopus.dbx"));
			int aC = aBinR.ReadInt32();
			try {
				while (true) {
					Rows[j] = new DBXRow_Octopus(aBinR, aC);
					j = j + 1;
				}
			} catch {
			}
			aBinR.Close();
		} catch {
		}
		Array.Resize(ref Rows, j);
	}

}

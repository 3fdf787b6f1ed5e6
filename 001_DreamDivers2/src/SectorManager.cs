/*
 * Buckets game items into a grid of 1280 × 720 sectors, with separate lists for update, collision
 * and each of ten draw layers. Each item goes into the sector of its first point and the eight
 * sectors around it, so a caller looking at one sector also sees items from its neighbours.
 * Indices are shifted by one, and the grid has an extra column and row on each side, so that
 * neighbour lists exist for items on the map's edges. Registration only adds, so calling
 * RegisterGI twice lists an item twice.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using System.Collections.Generic;
#pragma warning disable 1591

public class SectorManager
{
	public int m_sectorXCount;
	public int m_sectorYCount;
	public List<GameItem>[,] Collide;
	public List<GameItem>[,] Update;
	public List<GameItem>[,] Draw1;
	public List<GameItem>[,] Draw2;
	public List<GameItem>[,] Draw3;
	public List<GameItem>[,] Draw4;
	public List<GameItem>[,] Draw5;
	public List<GameItem>[,] Draw6;
	public List<GameItem>[,] Draw7;
	public List<GameItem>[,] Draw8;
	public List<GameItem>[,] Draw9;
	public List<GameItem>[,] Draw10;

	public SectorManager(int sectorXCount, int sectorYCount, List<GameItem> lstGameItems)
	{
		m_sectorXCount = sectorXCount;
		m_sectorYCount = sectorYCount;
		// Each dimension gets count + 2, so indices 0 through count + 1 are valid.
		Collide = new List<GameItem>[sectorXCount + 2, sectorYCount + 2];
		Update = new List<GameItem>[sectorXCount + 2, sectorYCount + 2];
		Draw1 = new List<GameItem>[sectorXCount + 2, sectorYCount + 2];
		Draw2 = new List<GameItem>[sectorXCount + 2, sectorYCount + 2];
		Draw3 = new List<GameItem>[sectorXCount + 2, sectorYCount + 2];
		Draw4 = new List<GameItem>[sectorXCount + 2, sectorYCount + 2];
		Draw5 = new List<GameItem>[sectorXCount + 2, sectorYCount + 2];
		Draw6 = new List<GameItem>[sectorXCount + 2, sectorYCount + 2];
		Draw7 = new List<GameItem>[sectorXCount + 2, sectorYCount + 2];
		Draw8 = new List<GameItem>[sectorXCount + 2, sectorYCount + 2];
		Draw9 = new List<GameItem>[sectorXCount + 2, sectorYCount + 2];
		Draw10 = new List<GameItem>[sectorXCount + 2, sectorYCount + 2];
		for (int xx = 0; xx <= sectorXCount + 1; xx++)
		{
			for (int yy = 0; yy <= sectorYCount + 1; yy++)
			{
				Collide[xx, yy] = new List<GameItem>();
				Update[xx, yy] = new List<GameItem>();
				Draw1[xx, yy] = new List<GameItem>();
				Draw2[xx, yy] = new List<GameItem>();
				Draw3[xx, yy] = new List<GameItem>();
				Draw4[xx, yy] = new List<GameItem>();
				Draw5[xx, yy] = new List<GameItem>();
				Draw6[xx, yy] = new List<GameItem>();
				Draw7[xx, yy] = new List<GameItem>();
				Draw8[xx, yy] = new List<GameItem>();
				Draw9[xx, yy] = new List<GameItem>();
				Draw10[xx, yy] = new List<GameItem>();
			}
		}

		foreach (GameItem gi in lstGameItems)
		{
			RegisterGI(gi);
		}
	}

	public void RegisterGI(GameItem gi)
	{
		if (gi.IsInEverySector)
		{
			// These loops cover indices 0 through m_sectorXCount and 0 through m_sectorYCount,
			// inclusive.
			for (int xx = 0; xx <= m_sectorXCount; xx++)
			{
				for (int yy = 0; yy <= m_sectorYCount; yy++)
				{
					RegisterGIInSector(gi, xx, yy);
				}
			}
		}
		else
		{
			// Items without points are registered nowhere, so this manager neither updates,
			// collides nor draws them.
			if (gi.points.Count > 0)
			{
				// For example, a point at (1300, 100) gives sector (2, 1), so the item lands in x
				// 1 to 3 and y 0 to 2. A point at (0, 0) gives (1, 1) and fills 0 to 2. Integer
				// division truncates toward zero, so small negative coordinates also fall in
				// sector 1.
				int sectorX = 1 + gi.points[0].point.X / 1280;
				int sectorY = 1 + gi.points[0].point.Y / 720;
				RegisterGIInSector(gi, sectorX - 1, sectorY - 1);
				RegisterGIInSector(gi, sectorX, sectorY - 1);
				RegisterGIInSector(gi, sectorX + 1, sectorY - 1);
				RegisterGIInSector(gi, sectorX - 1, sectorY);
				RegisterGIInSector(gi, sectorX, sectorY);
				RegisterGIInSector(gi, sectorX + 1, sectorY);
				RegisterGIInSector(gi, sectorX - 1, sectorY + 1);
				RegisterGIInSector(gi, sectorX, sectorY + 1);
				RegisterGIInSector(gi, sectorX + 1, sectorY + 1);
			}
		}
	}

	private void RegisterGIInSector(GameItem gi, int sectorX, int sectorY)
	{
		// Every registered item goes into the update list; the other lists depend on its flags.
		Update[sectorX, sectorY].Add(gi);

		if (gi.canCollide)
			Collide[sectorX, sectorY].Add(gi);

		if (gi.canDraw1)
			Draw1[sectorX, sectorY].Add(gi);

		if (gi.canDraw2)
			Draw2[sectorX, sectorY].Add(gi);

		if (gi.canDraw3)
			Draw3[sectorX, sectorY].Add(gi);

		if (gi.canDraw4)
			Draw4[sectorX, sectorY].Add(gi);

		if (gi.canDraw5)
			Draw5[sectorX, sectorY].Add(gi);

		if (gi.canDraw6)
			Draw6[sectorX, sectorY].Add(gi);

		if (gi.canDraw7)
			Draw7[sectorX, sectorY].Add(gi);

		if (gi.canDraw8)
			Draw8[sectorX, sectorY].Add(gi);

		if (gi.canDraw9)
			Draw9[sectorX, sectorY].Add(gi);

		if (gi.canDraw10)
			Draw10[sectorX, sectorY].Add(gi);
	}
}

#pragma warning restore 1591

/*
 * A collectible treasure built from one level data row, drawn only in layer 4 and registered for
 * collision as a circle of radius 35. Its home is the row's point, and Update bobs the drawn
 * position up and down around it. Touching the swimmer with body or hands reports a win for the
 * current level with this treasure's index. The world sprite and the minimap icon both switch to
 * the grey variant once saved data marks this level and index as found.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

#pragma warning disable 1591

public class GameItem_Treasure : GameItem
{
	private int count;
	private Vector2 pos;

	private GameImage giTreasure;
	private GameImage giTreasureGris;
	
	public int treasureIndex;

	private DBXRow_Treasure m_row;

	private GameItem_Treasure(DBXRow_Treasure row)
		: base()
	{
		m_row = row;

		canDraw1 = false;
		canDraw2 = false;
		canDraw3 = false;
		canDraw4 = true;
		canDraw5 = false;
		canDraw6 = false;
		canDraw7 = false;
		canDraw8 = false;
		canDraw9 = false;
		canDraw10 = false;

		canCollide = true;
	}

	/// <summary>
	/// Rebuilds from the same row rather than copying fields, so the bob counter restarts at zero
	/// and only treasureIndex is carried over.
	/// </summary>
	public override GameItem[] Clone()
	{
		GameItem[] ret = GameItem_Treasure.Load(m_row);
		((GameItem_Treasure)ret[0]).treasureIndex = treasureIndex;
		return ret;
	}

	public static GameItem[] Load(DBXRow_Treasure row)
	{
		GameItem_Treasure gi = new GameItem_Treasure(row);
		gi.tag = row.giTag;
		gi.points.Add(row.point);
		gi.giTreasure = XNAGame.Inst.GameData.tilesets["char"]["tresorEtoile"];
		gi.giTreasureGris = XNAGame.Inst.GameData.tilesets["char"]["tresorEtoileGris"];
		gi.pos.X = (gi.points[0].point.X);
		gi.pos.Y = (gi.points[0].point.Y);
		return GameItem.OneToArray(gi);
	}

	public override GameItemType ItemType()
	{
		return GameItemType.Treasure;
	}

	public override void registerForCollision(CollisionManager collisionManager)
	{
		// The circle copies pos at the time of the call, so later bobbing in Update does not move
		// it.
		collisionManager.AddGICercleCol(new Cercle(pos, 35), m_idxOf);
	}

	public override void HandleNageuseMainsCollision(CollisionManager collisionManager, int tag)
	{
		HandleNageuseCollision(collisionManager, tag);
	}

	public override void HandleNageuseCollision(CollisionManager collisionManager, int tag)
	{
		XNAGame.Inst.CurrentLevel.Win(XNAGame.Inst.CurrentLevel.levelDescription.level.levelNumber, treasureIndex);
	}

	public override void Update()
	{
		count++;
		// count / 5.0f gives a full sine cycle about every 31 updates (2π × 5), and the offset
		// stays within ±5 of the point's Y.
		pos.Y = points[0].point.Y + 5.0f * (float)System.Math.Sin(count / 5.0f);
	}

	public void DrawMiniMap(int xOffSet, int yOffSet)
	{
		// World coordinates shrink 16 times, so a treasure at X 1280 maps to 80 + xOffSet.
		Vector2 pos2 = new Vector2((pos.X / 16) + xOffSet, (pos.Y / 16) + yOffSet);

		int minimap_TileX = (((int)pos.X) / 64);
		int minimap_TileY = (((int)pos.Y) / 64);
		if (XNAGame.Inst.GameData.SavedData.IsTreasureFound(m_row.levelNumber, treasureIndex) == true)
		{
			XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, pos2, giTreasureGris.srcRect, Color.White, 0, giTreasureGris.rotCenter, new Vector2(0.33f, 0.33f), SpriteEffects.None, 0);
		}
		else
		{
			XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, pos2, giTreasure.srcRect, Color.White, 0, giTreasure.rotCenter, new Vector2(0.33f, 0.33f), SpriteEffects.None, 0);
		}
	}

	public override void Draw4(CameraInfo cameraInfo)
	{
		// Converts world position to screen position relative to the camera viewport's top-left
		// corner.
		Vector2 drawPos = new Vector2(pos.X - cameraInfo.Viewport.Left, pos.Y - cameraInfo.Viewport.Top);

		if (XNAGame.Inst.GameData.SavedData.IsTreasureFound(m_row.levelNumber, treasureIndex) == true)
		{
			XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, drawPos, giTreasureGris.srcRect, Color.White, 0, giTreasureGris.rotCenter, new Vector2(1.0f, 1.0f), SpriteEffects.None, 0);
		}
		else
		{
			XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, drawPos, giTreasure.srcRect, Color.White, 0, giTreasure.rotCenter, new Vector2(1.0f, 1.0f), SpriteEffects.None, 0);
		}
	}
}

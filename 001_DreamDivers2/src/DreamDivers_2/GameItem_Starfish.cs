/*
 * Places a rotating starfish obstacle taken from a DBXRow_Starfish row. Its position and starting
 * angle come from the row's first point. Update turns it by 0.02 per call, in a direction set by
 * its tag, and Draw4 renders it only in layer 4 at that angle. For collision it registers 31
 * circles whose offsets are computed once from pixel positions on the art and then rotated by the
 * current angle around the item's position. Any contact with the diver or the diver's feet makes
 * the level lose with an obstacle death.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace DreamDivers_2
{
	public class GameItem_Starfish : GameItem
	{
		private const float SPEED = 2f;
		DBXRow_Starfish m_row;
		public GameImage m_gi;
		private Vector2 m_pos;
		private float m_currentRot;

		private static Vector3[] getColision_RotDistRadius()
		{
		#region HUEG RAW
			// Each entry stores a circle as (angle, distance, radius) relative to the first
			// circle, so registerForCollision can rotate it with the sprite.
			Vector3[] ret = new Vector3[1 + 15 + 15];
			float rad, rot, dist;
			int i = -1;
			getRot(354, 391, 91, out rad, out rot, out dist);		ret[++i] = new Vector3(rot, dist, rad);
			getRot(456, 352, 36, out rad, out rot, out dist);		ret[++i] = new Vector3(rot, dist, rad);
			getRot(510, 339, 28, out rad, out rot, out dist);		ret[++i] = new Vector3(rot, dist, rad);
			getRot(555, 328, 28, out rad, out rot, out dist);		ret[++i] = new Vector3(rot, dist, rad);
			getRot(603, 314, 23, out rad, out rot, out dist);		ret[++i] = new Vector3(rot, dist, rad); 
			getRot(644, 308, 23, out rad, out rot, out dist);		ret[++i] = new Vector3(rot, dist, rad);
			getRot(689, 293, 23, out rad, out rot, out dist);		ret[++i] = new Vector3(rot, dist, rad);
			getRot(349, 275, 37, out rad, out rot, out dist);		ret[++i] = new Vector3(rot, dist, rad);
			getRot(351, 215, 28, out rad, out rot, out dist);		ret[++i] = new Vector3(rot, dist, rad);
			getRot(350, 160, 25, out rad, out rot, out dist);		ret[++i] = new Vector3(rot, dist, rad);
			getRot(351, 111, 26, out rad, out rot, out dist);		ret[++i] = new Vector3(rot, dist, rad);
			getRot(351, 67, 22, out rad, out rot, out dist);		ret[++i] = new Vector3(rot, dist, rad);
			getRot(351, 31, 18, out rad, out rot, out dist);		ret[++i] = new Vector3(rot, dist, rad);
			getRot(243, 343, 36, out rad, out rot, out dist);		ret[++i] = new Vector3(rot, dist, rad);
			getRot(188, 320, 31, out rad, out rot, out dist);		ret[++i] = new Vector3(rot, dist, rad);
			getRot(137, 304, 24, out rad, out rot, out dist);		ret[++i] = new Vector3(rot, dist, rad);
			getRot(96, 287, 25, out rad, out rot, out dist);		ret[++i] = new Vector3(rot, dist, rad);
			getRot(55, 273, 23, out rad, out rot, out dist);		ret[++i] = new Vector3(rot, dist, rad);
			getRot(26, 263, 22, out rad, out rot, out dist);		ret[++i] = new Vector3(rot, dist, rad);
			getRot(280, 484, 32, out rad, out rot, out dist);		ret[++i] = new Vector3(rot, dist, rad);
			getRot(245, 529, 30, out rad, out rot, out dist);		ret[++i] = new Vector3(rot, dist, rad);
			getRot(213, 572, 27, out rad, out rot, out dist);		ret[++i] = new Vector3(rot, dist, rad);
			getRot(182, 610, 27, out rad, out rot, out dist);		ret[++i] = new Vector3(rot, dist, rad);
			getRot(157, 640, 24, out rad, out rot, out dist);		ret[++i] = new Vector3(rot, dist, rad);
			getRot(134, 666, 21, out rad, out rot, out dist);		ret[++i] = new Vector3(rot, dist, rad);
			getRot(419, 491, 35, out rad, out rot, out dist);		ret[++i] = new Vector3(rot, dist, rad);
			getRot(453, 536, 30, out rad, out rot, out dist);		ret[++i] = new Vector3(rot, dist, rad);
			getRot(485, 576, 27, out rad, out rot, out dist);		ret[++i] = new Vector3(rot, dist, rad);
			getRot(515, 615, 27, out rad, out rot, out dist);		ret[++i] = new Vector3(rot, dist, rad);
			getRot(540, 649, 23, out rad, out rot, out dist);		ret[++i] = new Vector3(rot, dist, rad);
			getRot(558, 678, 17, out rad, out rot, out dist);		ret[++i] = new Vector3(rot, dist, rad);
		#endregion
			return ret;
		}
		private static void getRot(int x, int y, int inRadius, out float radius, out float rot, out float dist)
		{
			// Offsets are taken from (354, 391), the first circle's pixel centre, so that circle
			// gets distance 0 and stays on m_pos whatever the rotation.
			float centerX = x - 354; // Row 1 pixel X position
			float centerY = y - 391; // Row 1 pixel Y position

			radius = inRadius;
			dist = (float)Math.Sqrt(centerX * centerX + centerY * centerY);
			rot = MathH.DistanceToRadiant(centerX, centerY);
		}

		/// <summary>
		/// Built once in the static initializer and shared by every starfish instance.
		/// </summary>
		static Vector3[] colVecs = getColision_RotDistRadius();

		private GameItem_Starfish(DBXRow_Starfish row):base()
		{
			m_row = row;
			tag = row.giTag;
			m_pos = new Vector2(row.points[0].point.X, row.points[0].point.Y);
			// The first point's tag is read as a percentage of a full turn: a tag of 25 gives 0.25
			// × 2 × MathH.PI, which is MathH.PI / 2.
			m_currentRot = row.points[0].tag / 100f * MathH.PI * 2f;


			// Because of this flag the item is not tied to one sector. It is also drawn only by
			// Draw4.
			IsInEverySector = true;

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

		public override GameItem[] Clone()
		{
			GameItem_Starfish gi = new GameItem_Starfish(m_row);
			gi.tag = this.tag;
			// The clone is rebuilt from the same row, so it starts again at the row's initial
			// angle rather than this instance's current one.
			gi.points.AddRange(this.points);
			return GameItem.OneToArray(gi);
		}

		public static GameItem[] Load(DBXRow_Starfish row)
		{
			return GameItem.OneToArray(new GameItem_Starfish(row));
		}

		public override GameItemType ItemType()
		{
			return GameItemType.Starfish;
		}

		public override void registerForCollision(CollisionManager collisionManager)
		{
			foreach (var v in colVecs)
			{

				// Each circle centre is m_pos plus distance × (cos, sin) of the current rotation
				// plus the stored angle. The circles are tagged with m_idxOf, the index that
				// Level.InitSectors assigns.
				collisionManager.AddGICercleCol(
					new Cercle(
						new Vector2(m_pos.X + (v.Y * (float)Math.Cos(m_currentRot + v.X)), m_pos.Y + (v.Y * (float)Math.Sin(m_currentRot + v.X))),
						v.Z), m_idxOf);
			}
		}

		public override void HandleNageusePiedsCollision(CollisionManager collisionManager, int tag) { HandleNageuseCollision(collisionManager, tag); }
		public override void HandleNageuseCollision(CollisionManager collisionManager, int tag)
		{
			XNAGame.Inst.CurrentLevel.Lose(DeathMockScreen.DeathType.Obstacle);
		}

		public override void Update()
		{
			// A tag of 0 spins one way and any other tag spins the other way, at 0.02 per Update
			// call.
			if (tag == 0)
				m_currentRot += 0.02f;
			else
				m_currentRot -= 0.02f;
		}

		public override void Draw4(CameraInfo cameraInfo)
		{

			// The world position becomes a screen position by subtracting the viewport's top-left
			// corner. The sprite is drawn at scale 1 and rotated about m_gi.rotCenter.
			Vector2 position = new Vector2(m_pos.X - cameraInfo.Viewport.Left, m_pos.Y - cameraInfo.Viewport.Top);

			XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, position, m_gi.srcRect, Color.White, m_currentRot, m_gi.rotCenter, new Vector2(1.0f, 1.0f), SpriteEffects.None, 0.0f);
		}

	}
}

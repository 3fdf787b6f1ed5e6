/*
 * Holds one level: its items, its collision lines, its treasures and its size, where each unit of
 * Width is 1280 pixels and each unit of Depth is 720. InitSectors numbers the items and builds the
 * sector grid. Clone makes an independent copy for play. ComputeNageuseMove clips the diver's
 * intended move against the line segments, sliding along them or stopping on deadly ones.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
namespace DreamDivers_2
{
	public class Level
	{
		public int levelNumber;
		public List<GameItem> gameItems;
		public List<GameItem_Line> lines = new List<GameItem_Line>();

		public GameItem_Treasure[] treasures = new GameItem_Treasure[5];

		public float Width;
		public float Depth;
		public int DiveStartX;
		public int DivePreviewY;
		public int DiverX;

		public string texName_GirlDiving;
		public string texName_GirlStarFound;

		public SectorManager sectors;
		public int TreasureReq;


		public Level(int pLevelNumber, List<GameItem> pGameItems, float pWidth, float pDepth, int pDiveStartX, int pDivePreviewY, int pDiverX)
		{
			levelNumber = pLevelNumber;
			gameItems = pGameItems;
			Width = pWidth;
			Depth = pDepth;
			DiveStartX = pDiveStartX;
			DivePreviewY = pDivePreviewY;
			DiverX = pDiverX;
		}

		public void InitSectors()
		{
			// The list index becomes each item's m_idxOf, which items use as their id when
			// registering collision shapes, so the list must not be reordered after this call.
			for (int i = 0; i < gameItems.Count; i++)
			{
				gameItems[i].m_idxOf = i;
			}
			// The grid is the size rounded up plus 2 on each axis: a Width of 3.5 gives ceil(5.5)
			// = 6.
			int pW = (int)Math.Ceiling((float)Width + 2.0f);
			int pH = (int)Math.Ceiling((float)Depth + 2.0f);
			sectors = new SectorManager(pW, pH, gameItems);
			initTreasureArray();
		}

		/// <summary>
		/// Treasures fill the five slots in list order. A level with more than five treasures
		/// throws IndexOutOfRangeException here.
		/// </summary>
		public void initTreasureArray()
		{
			int treasureCount = 0;
			foreach (GameItem gi in this.gameItems)
			{
				if (gi is GameItem_Treasure)
				{
					treasures[treasureCount] = (GameItem_Treasure)gi;
					treasureCount++;
				}
			}
		}

		/// <summary>
		/// Each item's Clone may return several items, and all of them are added. The treasure
		/// array is rebuilt from the copies so it does not point at this level's items. The copy
		/// has no sectors until InitSectors is called on it.
		/// </summary>
		public Level Clone()
		{
			List<GameItem> items = new List<GameItem>();
			foreach (GameItem gi in this.gameItems)
			{
				items.AddRange(gi.Clone());
			}
			Level ret = new Level(levelNumber, items, Width, Depth, DiveStartX, DivePreviewY, DiverX);
			ret.TreasureReq = TreasureReq;
			ret.texName_GirlDiving = texName_GirlDiving;
			ret.texName_GirlStarFound = texName_GirlStarFound;
			foreach (GameItem_Line line in lines)
			{
				ret.lines.AddRange((GameItem_Line[])line.Clone());
			}
			ret.initTreasureArray();

			return ret;
		}
		public override string ToString()
		{
			return levelNumber.ToString();
		}

		/// <summary>
		/// This gives pixel sizes: a Width of 2.5 gives Right = 3200, and the mask width is then
		/// 3200 / 8 = 400.
		/// </summary>
		public int Right { get { return (int)(this.Width * 1280f); } }
		public int Bottom { get { return (int)(this.Depth * 720f); } }
		public int TexLevelMaskWidth { get { return this.Right / 8; } }
		public int TexLevelMaskHeight { get { return this.Bottom / 8; } }



		// NAGEUSE
		public Vector2 ComputeNageuseMove(Vector2 currentPos, Vector2 desiredPos, ref bool isDead)
		{
			return ComputeNageuseMoveCore(currentPos, desiredPos, 0, ref isDead);
		}

		/// <summary>
		/// This caps how many times the slide can redirect in one move. Once it is reached the
		/// diver stays at currentPos.
		/// </summary>
		const int MAX_RECURSIONS = 40;
		private Vector2 ComputeNageuseMoveCore(Vector2 currentPos, Vector2 desiredPos, int recursionCount, ref bool isDead)
		{
			if (recursionCount >= MAX_RECURSIONS)
				return currentPos;

			// Si on ira dans une ligne selon notre désir, alors, ramène nous un peu.
			int index = -1;
			int ptIndex = -1;
			float closest = float.MaxValue;
			Vector2 closestT = Vector2.Zero;

			Vector2 desiredMove = new Vector2(desiredPos.X - currentPos.X, desiredPos.Y - currentPos.Y);
			//Si je me déplace en ligne droite selon mon désir, quelles lignes vais-je rencontrer?
			float desiredRad = MathH.DistanceToRadiant(desiredMove.X, desiredMove.Y);

			// This scans every segment of every line for the crossing of the path
			// currentPos→desiredPos that lies closest to currentPos, and keeps its line and
			// segment index.
			for (int i = 0; i < lines.Count; i++)
			{
				for (int j = 0; j < lines[i].m_linePoints.Length - 1; j++)
				{
					// A Vector2.Zero result is treated as no crossing.
					Vector2 t = MathH.Intersects(currentPos, desiredPos, lines[i].m_linePoints[j], lines[i].m_linePoints[j + 1]);
					if (t != Vector2.Zero)
					{
						Vector2 dist = new Vector2(currentPos.X - t.X, currentPos.Y - t.Y);
						if (dist.Length() < closest)
						{
							closestT = new Vector2(t.X, t.Y);
							closest = dist.Length();
							index = i;
							ptIndex = j;
						}
					}
				}
			}
			// Si oui:

			if (index != -1)
			{

				// Si la ligne est mortelle: stop sur l'intersection
				if (lines[index].points[ptIndex].tag == 3 || lines[index].points[ptIndex].tag == 4 || lines[index].points[ptIndex].tag == 5)
				{
					// Tags 3, 4 and 5 on the crossed segment's starting point mark it as deadly.
					// The diver stops exactly at the crossing and isDead is set.
					isDead = true;
					return closestT;
				}

				// Calculons le chemin qu'on va prendre:
				Vector2 lineRorx = new Vector2(lines[index].m_linePoints[ptIndex + 1].X - lines[index].m_linePoints[ptIndex].X,
					lines[index].m_linePoints[ptIndex + 1].Y - lines[index].m_linePoints[ptIndex].Y);
				float lineRad = MathH.DistanceToRadiant(lineRorx.X, lineRorx.Y);
				Vector2 nageuseRorx = new Vector2(currentPos.X - closestT.X, currentPos.Y - closestT.Y);
				float nageuseRad = MathH.DistanceToRadiant(nageuseRorx.X, nageuseRorx.Y);

				// This adds MathH.PI until the approach angle is at least the line angle, so the
				// differences tested below are not negative.
				while (nageuseRad < lineRad)
				{
					nageuseRad += MathH.PI;
				}

				Vector2 newPos = Vector2.Zero;
				bool gdt = false;


				// ON DECALE LE POINT D'INTERSECTION DU DECALAGE DE LA NAGEUSE
				// Ca nous donne New Pos

				float newRotX = (float)Math.Cos(lineRad + MathH.PI * .5f);
				// Cos and sin of the two normals give unit offsets on either side of the segment.
				// newPos is the crossing pushed one unit toward whichever side is nearer
				// currentPos, so the diver stays off the line.
				float newRotY = (float)Math.Sin(lineRad + MathH.PI * .5f);
				float ngsRotX = (float)Math.Cos(lineRad - MathH.PI * .5f);
				float ngsRotY = (float)Math.Sin(lineRad - MathH.PI * .5f);
				float rotX; float rotY;

				Vector2 distRot = new Vector2(currentPos.X - (closestT.X + newRotX), currentPos.Y - (closestT.Y + newRotY));
				Vector2 distRot2 = new Vector2(currentPos.X - (closestT.X + ngsRotX), currentPos.Y - (closestT.Y + ngsRotY));
				bool usem2;
				if (distRot.Length() < distRot2.Length())
				{
					rotX = newRotX;
					rotY = newRotY;
					usem2 = false;
				}
				else
				{
					rotX = ngsRotX;
					rotY = ngsRotY;
					usem2 = true;
				}
				newPos = new Vector2(closestT.X + rotX, closestT.Y + rotY);

				if (nageuseRad - lineRad < MathH.PI)
				{
					if (nageuseRad - lineRad < MathH.PI * .5f)
					{
						gdt = false;
					}
					else
					{
						gdt = true;
					}
				}
				else if (nageuseRad - lineRad > Math.PI) // 180
				{
					if (nageuseRad - lineRad < MathH.PI * 1.5f) // 270
					{
						gdt = true;
					}
					else
					{
						gdt = false;
					}
				}
				else
				{
					// This is reached only when the angle difference is neither below MathH.PI nor
					// above Math.PI, and it cancels the move.
					return currentPos;
				}
				if (usem2)
				{
					gdt = !gdt;
				}

				Vector2 distNewPos = new Vector2(newPos.X - currentPos.X, newPos.Y - currentPos.Y);
				float distNewPosL = distNewPos.Length();
				// The travel left after reaching newPos: a 10-unit desired move with newPos 1 unit
				// away leaves 9.
				float totalGoal = desiredMove.Length() - distNewPosL;

				// Et qu'on trace une ligne du New Pos a UN POINT DE LIGNE. Selon le gdt, choisir les deux points à droite ou gauche
				Vector2 toGoal = Vector2.Zero;
				Vector2 dist1 = new Vector2(lines[index].m_linePoints[ptIndex + 1].X + rotX - newPos.X,
					lines[index].m_linePoints[ptIndex + 1].Y + rotY - newPos.Y);
				Vector2 dist2 = new Vector2(lines[index].m_linePoints[ptIndex].X + rotX - newPos.X, 
					lines[index].m_linePoints[ptIndex].Y + rotY - newPos.Y);
				float dist1R = MathH.DistanceToRadiant(dist1.X, dist1.Y);
				float dist2R = MathH.DistanceToRadiant(dist2.X, dist2.Y);
				// This slides toward the segment's start point, shifted by the same offset, when
				// that direction is within MathH.PI / 2 of the desired direction. Otherwise it
				// slides toward the end point.
				float differenceD1 = MathH.radDifference(desiredRad, dist2R);
				if (differenceD1 < MathH.PI * .5f)
				{
					toGoal = dist2;
				}
				else
				{
					toGoal = dist1;
				}

				// Si resteraimpossible d'arriver

				float factor2;
				// The remaining travel fits along the segment, so only part of toGoal is used:
				// with totalGoal 3 and a toGoal length of 12, the factor is 0.25, giving 3 units
				// of sliding.
				if (toGoal.Length() >= totalGoal)
				{
					factor2 = (float)totalGoal / (float)toGoal.Length();
					return new Vector2((newPos.X + toGoal.X * factor2), (newPos.Y + toGoal.Y * factor2));
				}
				else
				{
					// Past the segment's end, the leftover travel is aimed from that end along the
					// original approach direction. With totalGoal 9 and a toGoal length of 4, that
					// leaves 5 units.
					float goalLeft = totalGoal - toGoal.Length();
					Vector2 colDist = new Vector2(newPos.X + toGoal.X, newPos.Y + toGoal.Y);
					Vector2 reverseDist = new Vector2(-(nageuseRorx.X), -(nageuseRorx.Y));
					reverseDist.Normalize();
					reverseDist = Vector2.Multiply(reverseDist, goalLeft);
					Vector2 result = new Vector2(colDist.X + reverseDist.X, colDist.Y + reverseDist.Y);

					Vector2 resultDist = new Vector2(result.X - colDist.X, result.Y - colDist.Y);
					Vector2 reqDist = new Vector2(desiredPos.X - currentPos.X, desiredPos.Y - currentPos.Y);
					// This recurses from the segment end toward the new target only while the
					// leftover is shorter than the originally requested move. That shrinking step,
					// together with MAX_RECURSIONS, bounds the recursion.
					if (resultDist.Length() < reqDist.Length())
					{
						return ComputeNageuseMoveCore(colDist, result, recursionCount + 1, ref isDead);
					}
					else
					{
						return colDist;
					}
				}
			}
			else
			{
				// With no crossing, the diver reaches desiredPos unchanged.
				return desiredPos;
			}
			// Si non, consérver la même direction mais déplacer correspondemment.
		}

	}
}

/*
 * Holds one level's items, its size in screen units, its wall lines and its treasures. The
 * constructor builds a grid of sector lists, one per screen-sized cell plus a border ring. It
 * files each item into its own cell and the eight around it, or into all interior cells when the
 * item is flagged for every sector. Clone deep-copies items and lines through their own Clone
 * methods. ComputeNageuseMove resolves a swimmer's move against the line segments. It stops at the
 * nearest crossing, marks death on a deadly segment, and otherwise slides along the segment,
 * recursing at most 40 times.
 */
using System;

using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace Furry
{
    public class Level
    {

        /// <summary>
        /// Width and Depth count screens, not pixels; Right and Bottom convert them.
        /// </summary>
        public Level(int pLevelNumber, List<GameItem> pGameItems, float pWidth
            , float pDepth, int pDiveStartX, int pDivePreviewY
            )
        {
            levelNumber = pLevelNumber;
            gameItems = pGameItems;
            Width = pWidth;
            Depth = pDepth;
            DiveStartX = pDiveStartX;
            DivePreviewY = pDivePreviewY;

            // Partial screens round up. Example: Width 2.5 gives 3 sector columns, and the array
            // is 5 wide, indices 0 to 4.
            sectorXCount = (int)Math.Ceiling(pWidth);
            sectorYCount = (int)Math.Ceiling(pDepth);
            this.m_sectors = new System.Collections.Generic.List<GameItem>[sectorXCount + 2, sectorYCount + 2];

            int iS, jS;
            for (iS = 0; iS <= sectorXCount + 1; iS++)
            {
                for (jS = 0; jS <= sectorYCount + 1; jS++)
                {
                    m_sectors[iS, jS] = new System.Collections.Generic.List<GameItem>();
                }
            }
            int iSB, iSE, jSB, jSE;

            foreach (GameItem item in gameItems)
            {
                if (item.IsInEverySector == true)
                {
                    // These loops run from 0 to sectorXCount and sectorYCount inclusive.
                    for (iSB = 0; iSB <= sectorXCount; iSB++)
                    {
                        for (iSE = 0; iSE <= sectorYCount; iSE++)
                        {
                            m_sectors[iSB, iSE].Add(item);
                        }
                    }
                }
                else
                {
                    if (item.points.Count > 0)
                    {
                        // The +1 shift keeps a neighbour index of 0 for items in the first screen.
                        // Example: X = 1.5 × ScrResX gives iSection 2, filling columns 1 to 3.
                        // Points must lie inside the level so that iSection + 1 stays within the
                        // array.
                        int iSection = 1 + item.points[0].point.X / Globals.ScrResX;
                        int jSection = 1 + item.points[0].point.Y / Globals.ScrResY;

                        m_sectors[iSection - 1, jSection - 1].Add(item);
                        m_sectors[iSection - 0, jSection - 1].Add(item);
                        m_sectors[iSection + 1, jSection - 1].Add(item);

                        m_sectors[iSection - 1, jSection - 0].Add(item);
                        m_sectors[iSection - 0, jSection - 0].Add(item);
                        m_sectors[iSection + 1, jSection - 0].Add(item);

                        m_sectors[iSection - 1, jSection + 1].Add(item);
                        m_sectors[iSection - 0, jSection + 1].Add(item);
                        m_sectors[iSection + 1, jSection + 1].Add(item);
                    }
                }
            }
            // The constructor fills treasures only after every item is in place.
            initTreasureArray();
        }

        /// <summary>
        /// Copies treasures into slots in gameItems order. A sixth treasure would overflow the
        /// five-slot array, and unused slots stay null.
        /// </summary>
        public void initTreasureArray()
        {
            int iTreasure = 0;
            foreach (GameItem gi in gameItems)
            {
                if (gi is GameItem_Treasure)
                {
                    treasures[iTreasure] = (GameItem_Treasure)gi;
                    iTreasure++;
                }
            }
        }

        /// <summary>
        /// Lines live apart from gameItems and are cloned separately. The array cast succeeds only
        /// if each line's Clone returns an actual GameItem_Line[].
        /// </summary>
        public Level Clone()
        {
            List<GameItem> gameItems = new List<GameItem>();
            foreach (GameItem gi in this.gameItems)
            {
                gameItems.AddRange(gi.Clone());
            }
            Level retVal = new Level(levelNumber, gameItems, this.Width, this.Depth, this.DiveStartX, this.DivePreviewY);
            retVal.TreasureReq = this.TreasureReq;
            retVal.texName_GirlDiving = this.texName_GirlDiving;
            retVal.texName_GirlStarFound = this.texName_GirlStarFound;
            foreach (GameItem_Line gil in this.lines)
            {
                retVal.lines.AddRange((GameItem_Line[])gil.Clone());
            }
            retVal.initTreasureArray();
            return retVal;
        }


        public override string ToString()
        {
            return this.levelNumber.ToString();
        }

        public int levelNumber;

        public List<GameItem> gameItems;

        public float Width;
        public float Depth;
        public int DiveStartX;
        public int DivePreviewY;

        public string texName_GirlDiving;
        public string texName_GirlStarFound;

        public List<GameItem_Line> lines = new List<GameItem_Line>();


        public int Right
        {
            get
            {
                // Pixel width of the level. Example: Width 2.5 gives 2.5 × ScrResX, truncated to
                // an int.
                return (int)(Width * Globals.ScrResX);
            }
        }
        public int Bottom
        {
            get
            {
                return (int)(Depth * Globals.ScrResY);
            }
        }


        public int TexLevelMaskWidth
        {
            get
            {
                // Integer division, so a partial clip cell at the edge is dropped.
                return Right / RocksAbstractionManager.CLIP_SIZE;
            }
        }
        public int TexLevelMaskHeight
        {
            get
            {
                return Bottom / RocksAbstractionManager.CLIP_SIZE;
            }
        }

        /// <summary>
        /// Indexed [column, row] with a one-cell border on every side, as set up in the
        /// constructor.
        /// </summary>
        public List<GameItem>[,] m_sectors;
        int sectorXCount;
        int sectorYCount;

        public GameItem_Treasure[] treasures = new GameItem_Treasure[5];
        public int TreasureReq;


        public Vector2 ComputeNageuseMove(Vector2 currentPos, Vector2 desiredPos, ref bool isDead)
        {
            // Starts the recursion at depth 0. isDead is only ever set to true here, so the caller
            // must start it as false.
            return ComputeNageuseMoveCore(currentPos, desiredPos, 0, ref isDead);
        }
        Vector2 ComputeNageuseMoveCore(Vector2 currentPos, Vector2 desiredPos, int recursionCount, ref bool isDead)
        {
            // At the depth cap the swimmer stays at currentPos for this step.
            if (recursionCount >= 40)
            {
                return currentPos;
            }
            int lineIndex = -1;
            int linePointIndex = -1;
            float nearestDist = float.MaxValue;
            Vector2 nearest = Vector2.Zero;

            // threshold is the full intended move vector. Its length is the distance budget shared
            // with the sliding steps below.
            Vector2 threshold = new Vector2(desiredPos.X - currentPos.X, desiredPos.Y - currentPos.Y);
            float thresholdAngle = MathH.DistanceToRadiant(threshold.X, threshold.Y);    //radiant
            for (int i = 0; i < this.lines.Count; i++)
            {
                for (int j = 0; j < this.lines[i].m_linePoints.Length - 1; j++)
                {
                    Vector2 currentResult = MathH.Intersects(currentPos, desiredPos, this.lines[i].m_linePoints[j], this.lines[i].m_linePoints[j + 1]);
                    // Intersects returning Vector2.Zero is taken as no crossing. Among the real
                    // crossings, the one closest to currentPos wins.
                    if (currentResult != Vector2.Zero)
                    {
                        Vector2 currentThreshhold = new Vector2(currentPos.X - currentResult.X, currentPos.Y - currentResult.Y);
                        if (currentThreshhold.Length() < nearestDist)
                        {
                            nearestDist = currentThreshhold.Length();
                            lineIndex = i;
                            linePointIndex = j;
                            nearest = new Vector2(currentResult.X, currentResult.Y);
                        }
                    }
                }
            }
            if (lineIndex != -1)
            {
                // The tag of the segment's starting point decides the outcome. Tag 3 kills the
                // swimmer at the contact point.
                if (this.lines[lineIndex].points[linePointIndex].tag == 3)
                {
                    isDead = true;
                    return nearest;
                }
                Vector2 vlin = new Vector2(lines[lineIndex].m_linePoints[linePointIndex + 1].X - lines[lineIndex].m_linePoints[linePointIndex].X, lines[lineIndex].m_linePoints[linePointIndex + 1].Y - lines[lineIndex].m_linePoints[linePointIndex].Y);
                float linAngle = MathH.DistanceToRadiant(vlin.X, vlin.Y);//radiant
                Vector2 refVect = new Vector2(currentPos.X - nearest.X, currentPos.Y - nearest.Y);
                float curAngle = MathH.DistanceToRadiant(refVect.X, refVect.Y);
                // Adds PI until curAngle is at least linAngle, so the difference tested below is
                // not negative.
                while (curAngle < linAngle)
                {
                    curAngle += MathH.PI;
                }
                Vector2 newPos = Vector2.Zero;
                bool flipClockwise = false;

                float xLocal;
                float yLocal;
                // These are the two unit normals of the segment, one on each side.
                xLocal = (float)Math.Cos(linAngle + MathH.PI / 2.0f);
                yLocal = (float)Math.Sin(linAngle + MathH.PI / 2.0f);
                float xLocal2;
                float yLocal2;
                xLocal2 = (float)Math.Cos(linAngle - MathH.PI / 2.0f);
                yLocal2 = (float)Math.Sin(linAngle - MathH.PI / 2.0f);


                float xOffSet = 0.0f;
                float yOffSet = 0.0f;
                Vector2 testPos = new Vector2(currentPos.X - (nearest.X + xLocal), currentPos.Y - (nearest.Y + yLocal));
                Vector2 testPos2 = new Vector2(currentPos.X - (nearest.X + xLocal2), currentPos.Y - (nearest.Y + yLocal2));
                bool tourne = false;
                // Picks the normal on the side the swimmer came from. newPos is the contact point
                // pushed one unit back off the line, and tourne records which side was chosen.
                if (testPos.Length() < testPos2.Length())
                {
                    xOffSet = xLocal;
                    yOffSet = yLocal;
                    tourne = false;
                }
                else
                {
                    xOffSet = xLocal2;
                    yOffSet = yLocal2;
                    tourne = true;
                }
                newPos = new Vector2(nearest.X + xOffSet, nearest.Y + yOffSet);



                if (curAngle - linAngle < MathH.PI)
                {
                    if (curAngle - linAngle < MathH.PI / 2.0f)
                    {
                        flipClockwise = false;
                    }
                    else
                    {
                        flipClockwise = true;
                    }
                }
                else if (curAngle - linAngle > Math.PI)
                {
                    if (curAngle - linAngle < MathH.PI * 1.5f)
                    {
                        flipClockwise = true;
                    }
                    else
                    {
                        flipClockwise = false;
                    }
                }
                else
                {
                    // A difference of exactly PI leaves the swimmer where it was.
                    return currentPos;
                }
                if (tourne == true)
                {
                    flipClockwise = !flipClockwise;
                }


                Vector2 refTest = new Vector2(currentPos.X - newPos.X, currentPos.Y - newPos.Y);
                float alreadyMoved = refTest.Length();

                // toMove is the part of the original move length not used reaching newPos.
                float toMove = threshold.Length() - alreadyMoved;
                Vector2 nextP = Vector2.Zero;
                // Vectors from newPos to the segment's end and start, both shifted by the same
                // normal so that sliding stays one unit off the line.
                Vector2 prt1 = new Vector2(lines[lineIndex].m_linePoints[linePointIndex + 1].X + xOffSet - newPos.X, lines[lineIndex].m_linePoints[linePointIndex + 1].Y + yOffSet - newPos.Y);
                Vector2 prt2 = new Vector2(lines[lineIndex].m_linePoints[linePointIndex].X + xOffSet - newPos.X, lines[lineIndex].m_linePoints[linePointIndex].Y + yOffSet - newPos.Y);

                float angleP1 = MathH.DistanceToRadiant(prt1.X, prt1.Y);
                float angleP2 = MathH.DistanceToRadiant(prt2.X, prt2.Y);

                // Slides toward the start if that direction is within a right angle of the move,
                // and otherwise toward the end.
                if (MathH.radDifference(thresholdAngle, angleP2) < MathH.PI / 2)
                {
                    nextP = prt2;
                }
                else
                {
                    nextP = prt1;
                }
                if (nextP.Length() >= toMove)
                {
                    // Stops partway along the slide. Example: nextP length 20 and toMove 5 give
                    // alpha 0.25, a quarter of the way to the endpoint.
                    float alpha = toMove / nextP.Length();
                    return new Vector2(newPos.X + nextP.X * alpha, newPos.Y + nextP.Y * alpha);
                }
                else
                {
                    // The slide runs past the endpoint. The leftover continues from that corner
                    // along the original approach direction (-refVect).
                    float reste = (toMove - nextP.Length());
                    Vector2 refPoint = new Vector2(newPos.X + nextP.X, newPos.Y + nextP.Y);
                    Vector2 newVector = new Vector2(-refVect.X, -refVect.Y);
                    newVector.Normalize();
                    newVector = Vector2.Multiply(newVector, reste);
                    Vector2 prt3 = new Vector2(refPoint.X + newVector.X, refPoint.Y + newVector.Y);
                    Vector2 pPrevGe = new Vector2(prt3.X - refPoint.X, prt3.Y - refPoint.Y);
                    Vector2 pPrevP = new Vector2(desiredPos.X - currentPos.X, desiredPos.Y - currentPos.Y);
                    // Recurses so the continued path is checked against the lines again. Example:
                    // move 30, toMove 29 and nextP 20 leave reste 9, and 9 < 30, so it recurses.
                    if (pPrevGe.Length() < pPrevP.Length())
                    {
                        return ComputeNageuseMoveCore(refPoint, prt3, recursionCount + 1, ref isDead);
                    }
                    return refPoint;
                }

                
            }
            
            // No segment was crossed, so the whole move is allowed.
            return desiredPos;
        }
    }
}

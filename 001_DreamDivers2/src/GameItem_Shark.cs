/*
 * Drives either a single shark or, when the item tag is 6, a school of four swimming side by side.
 * It waits until the swimmer meets a tag-specific trigger, then swims a looped path built from the
 * row's points at a ramping speed. Load turns the points into a there-and-back loop, builds one
 * polyline per shark offset sideways from the guide path, and stores the segment vectors. Update
 * advances one shared distance along the guide segments and places each shark at the same fraction
 * of its own segment. Each shark registers a large circle that switches it into an attack, closing
 * in on the swimmer, and a small one that ends the level.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

public class GameItem_Shark : GameItem
{
    /// <summary>
    /// Animation frames 0 to 4; drawCore ping-pongs through them while swimming and holds 0 or 4
    /// while attacking.
    /// </summary>
    public GameImage[] m_gis = new GameImage[5];
    int m_sharkCount = 1;
    /// <summary>
    /// Sideways offsets from the guide path for the four sharks of a tag-6 school, one per shark
    /// index.
    /// </summary>
    static float[] distSharks = new float[] { -100f, 100f, 300f, -300f };
    /// <summary>
    /// Update counter, advanced only once the shark is active; it ramps the speed and selects the
    /// animation frame.
    /// </summary>
    int m_count;
    /// <summary>
    /// m_pos2, m_paths2 and m_points2 hold, per shark, the current position, its segment vectors
    /// and its path points, indexed by shark first.
    /// </summary>
    Vector2[] m_pos2;
    Vector2[,] m_paths2;
    Vector2[,] m_points2;
    bool[] m_isKilling;
    /// <summary>
    /// Radius of the ring on which an attacking shark is kept around the swimmer; it starts at 160,
    /// the size of the trigger circle.
    /// </summary>
    float[] m_lastKillingDistance;

    /// <summary>
    /// Distance travelled along the current guide segment, shared by all sharks of the item.
    /// </summary>
    float m_posOnGuideSegment;
    int m_currentSegment;
    Vector2[] m_guidePaths;

    const float SPEED = 11.5f;
    bool m_isActive;

    DBXRow_Shark m_row;

    private GameItem_Shark(DBXRow_Shark row)
    {
        m_row = row;
        
        m_gis[0] = XNAGame.Inst.GameData.tilesets["char"]["Requin1"];
        m_gis[1] = XNAGame.Inst.GameData.tilesets["char"]["Requin2"];
        m_gis[2] = XNAGame.Inst.GameData.tilesets["char"]["Requin3"];
        m_gis[3] = XNAGame.Inst.GameData.tilesets["char"]["Requin4"];
        m_gis[4] = XNAGame.Inst.GameData.tilesets["char"]["Requin5"];

        IsInEverySector = true;

        canDraw1 = false;
        canDraw2 = false;
        canDraw3 = false;
        // Only layers 4 and 6 are drawn: idle sharks on 4, attacking ones on 6.
        canDraw4 = true;
        canDraw5 = false;
        canDraw6 = true;
        canDraw7 = false;
        canDraw8 = false;
        canDraw9 = false;
        canDraw10 = false;
        canCollide = true;

        m_posOnGuideSegment = 0f;
        m_currentSegment = 0;
    }

    public override GameItem[] Clone()
    {
        return GameItem_Shark.Load(m_row);
    }

    public static GameItem[] Load(DBXRow_Shark row)
    {
        GameItem_Shark res = new GameItem_Shark(row);

        res.tag = row.giTag;
        res.points.AddRange(row.points);

        // Appends the inner points in reverse so the path goes out and back. Example: points A, B,
        // C, D become A, B, C, D, C, B, and the wrap segment from B back to A closes the loop.
        for (int i = row.pointCount - 2; i >= 1; i--)
        {
            res.points.Add(res.points[i]);
        }

        // One vector per point: m_guidePaths[i] runs from point i to the next, and the last entry
        // runs from the final point back to point 0, so there are as many segments as points.
        res.m_guidePaths = new Vector2[res.points.Count];

        for (int i = 1; i < res.points.Count; i++)
        {
            res.m_guidePaths[i - 1] = new Vector2(
                res.points[i].point.X - res.points[i - 1].point.X,
                res.points[i].point.Y - res.points[i - 1].point.Y);
        }

        res.m_guidePaths[res.points.Count - 1] = new Vector2(
           res.points[0].point.X - res.points[res.points.Count - 1].point.X,
           res.points[0].point.Y - res.points[res.points.Count - 1].point.Y);
        
        // Tag 6 builds a school of four sharks, each on its own offset copy of the path; every
        // other tag uses a single shark on the guide path itself.
        if (res.tag == 6)
        {
            res.m_sharkCount = 4;
            res.m_pos2 = new Vector2[4];
            res.m_paths2 = new Vector2[4, res.m_guidePaths.Length];
            res.m_points2 = new Vector2[4, res.points.Count];
            res.m_isKilling = new bool[4];
            res.m_lastKillingDistance = new float[] { 160f, 160f, 160f, 160f };


            for (int j = 0; j < res.m_sharkCount; j++)
            {
                for (int i = 0; i < res.points.Count; i++)
                {
                    // Each point is pushed perpendicular to its outgoing segment. From the turn
                    // point onward the segments run backwards, so the offset's sign is flipped to
                    // keep each shark on the same side of the route on the way out and the way
                    // back.
                    if (i >= row.pointCount - 1)
                    {
                        res.m_points2[j, i] = res.getPosShark(new Vector2(
                            res.points[i].point.X,
                            res.points[i].point.Y),
                            i, distSharks[j]);
                    }
                    else
                    {
                        res.m_points2[j, i] = res.getPosShark(new Vector2(
                            res.points[i].point.X,
                            res.points[i].point.Y),
                            i, -distSharks[j]);
                    }
                }

                res.m_pos2[j] = res.m_points2[j, 0];
                res.m_isKilling[j] = false;

                // Segment vectors are recomputed from the offset points, so each shark's segments
                // have their own lengths. Update applies the guide segment's fraction to all of
                // them, which keeps the school abreast.
                for (int i = 1; i < res.points.Count; i++)
                {
                    res.m_paths2[j, i - 1] = new Vector2(
                        res.m_points2[j, i].X - res.m_points2[j, i - 1].X,
                        res.m_points2[j, i].Y - res.m_points2[j, i - 1].Y);
                }

                res.m_paths2[j, res.points.Count - 1] = new Vector2(
                   res.m_points2[j, 0].X - res.m_points2[j, res.points.Count - 1].X,
                   res.m_points2[j, 0].Y - res.m_points2[j, res.points.Count - 1].Y);
            }
        }
        else
        {
            res.m_sharkCount = 1;
            res.m_pos2 = new Vector2[1];
            res.m_paths2 = new Vector2[1, res.m_guidePaths.Length];
            res.m_points2 = new Vector2[1, res.points.Count];
            res.m_isKilling = new bool[1];
            res.m_lastKillingDistance = new float[] { 160f };


            // The single shark uses the guide points and segment vectors unchanged.
            res.m_pos2[0] = new Vector2(
                res.points[0].point.X,
                res.points[0].point.Y);

            for (int i = 0; i < res.m_guidePaths.Length; i++)
            {
                res.m_paths2[0, i] = res.m_guidePaths[i];
            }

            for (int i = 0; i < res.points.Count; i++)
            {
                res.m_points2[0, i] = new Vector2(
                        res.points[i].point.X,
                        res.points[i].point.Y);
            }

            res.m_isKilling[0] = false;
        }

        return GameItem.OneToArray(res);        
    }

    public override GameItemType ItemType()
    {
        return GameItemType.Shark;
    }



    /// <summary>
    /// Returns pos moved dist along the perpendicular of segment idxPath: the segment's angle plus
    /// a quarter turn. With y pointing down, that is to the right of the direction of travel for a
    /// positive dist.
    /// </summary>
    Vector2 getPosShark(Vector2 pos, int idxPath, float dist)
    {
        float angleRad = MathH.DistanceToRadiant(m_guidePaths[idxPath].X, m_guidePaths[idxPath].Y);
        angleRad += 0.5f * MathH.PI;

        return new Vector2(
            pos.X + dist * (float)(Math.Cos(angleRad)),
            pos.Y + dist * (float)(Math.Sin(angleRad)));
    }

    public override void registerForCollision(CollisionManager collisionManager)
    {
        // Each shark gets two circles: radius 160 with tag i, which starts its attack, and radius
        // 10 with tag i + m_sharkCount, which is the bite. Example: in a school of four, tags 0 to
        // 3 are trigger circles and 4 to 7 are bite circles.
        for (int i = 0; i < m_sharkCount; i++)
        {
            collisionManager.AddGICercleCol(new Cercle(m_pos2[i], 160f), m_idxOf, i);
            collisionManager.AddGICercleCol(new Cercle(m_pos2[i], 10f), m_idxOf, i + m_sharkCount);
        }
    }

    public override void HandleNageuseCollision(CollisionManager collisionManager, int tag)
    {
        // Bite tags end the level at once; trigger tags only mark that shark as attacking.
        if (tag >= m_sharkCount)
        {
            XNAGame.Inst.CurrentLevel.Lose(DeathMockScreen.DeathType.Shark);
            return;
        }

        m_isKilling[tag] = true;
    }

    bool isStartConditionMultiShark()
    {
        return false;
    }

    bool isStartConditionMultiShark_Core(Vector2 pos)
    {
        float dx = XNAGame.Inst.CurrentLevel.m_nageuse.Pos.X - pos.X;
        float dy = XNAGame.Inst.CurrentLevel.m_nageuse.Pos.Y - pos.Y;
        float dist = (float)(Math.Sqrt(dx * dx + dy * dy));

        return dist < 900f && dy > -100f;
    }

    public override void Update()
    {
        // While inactive, the group waits until any one shark meets the trigger for the item's
        // tag. The tests use dx and dy from the shark to the swimmer, with y growing downward.
        if (!m_isActive)
        {
            for (int i = 0; i < m_sharkCount; i++)
            {
                float dx = XNAGame.Inst.CurrentLevel.m_nageuse.Pos.X - m_pos2[i].X;
                float dy = XNAGame.Inst.CurrentLevel.m_nageuse.Pos.Y - m_pos2[i].Y;
                float dist = (float)(Math.Sqrt(dx * dx + dy * dy));
                float dx2 = (float)(Math.Abs(dx));

                // Tags pick the trigger. Tag 0: within 750 px. Tag 1: over 300 px below and within
                // 250 px sideways. Tag 2: over 200 px below and within 800 px sideways. Tag 3:
                // over 250 px to the right and not 100 px or more below. Tag 4: anywhere to the
                // right. Tag 5: within 750 px, over 200 px left and over 100 px above. Tag 6:
                // within 900 px and no more than 100 px above. Any other tag never activates.
                if (dist < 750f && tag == 0
                    || dy > 300f && dx2 < 250f && tag == 1
                    || dy > 200f && dx2 < 800f && tag == 2
                    || dy < 100f && dx > 250f && tag == 3
                    || dx > 0f && tag == 4
                    || dist < 750f && dx < -200f && dy < -100f && tag == 5
                    || tag == 6 && dist < 900f && dy > -100f
                    )
                {
                    m_isActive = true;
                }
            }
        }
        else
        {
            // Speed ramps with time active: each step is 0.23 px times the frame count, capped at
            // 50 frames, so 0.23 on the first update and 11.5 from the fiftieth on.
            ++m_count;
            float mm = m_count;
            if (mm > 50)
            {
                mm = 50;
            }
            m_posOnGuideSegment += 0.23f * mm;

            // Passing a segment end carries the overshoot into the next segment and wraps to
            // segment 0 after the last; at most one segment is crossed per update.
            if (m_posOnGuideSegment > m_guidePaths[m_currentSegment].Length())
            {
                m_posOnGuideSegment -= m_guidePaths[m_currentSegment].Length();
                m_currentSegment++;
                if (m_currentSegment >= m_guidePaths.Length)
                    m_currentSegment = 0;
            }
        }

        // Fraction of the current guide segment covered, applied to each shark's own segment
        // below. This also runs before activation, which keeps idle sharks at the start of segment
        // 0.
        float offsetFromSegmentStart = m_posOnGuideSegment / m_guidePaths[m_currentSegment].Length();

        for (int i = 0; i < m_sharkCount; i++)
        {
            // An attacking shark leaves the path: its ring radius shrinks by 15 percent per
            // update, and it is placed on that ring in the direction it already lies from the
            // swimmer. Example: 160, 136, 115.6, and below 50 after eight updates, when drawCore
            // switches frames.
            if (m_isKilling[i])
            {
                m_lastKillingDistance[i] *= 0.85f;

                float xx = XNAGame.Inst.CurrentLevel.m_nageuse.Pos.X - m_pos2[i].X;
                float yy = XNAGame.Inst.CurrentLevel.m_nageuse.Pos.Y - m_pos2[i].Y;

                // Skipped when the shark sits exactly on the swimmer, where no direction exists.
                if (xx != 0f || yy != 0f)
                {
                    float angl = MathH.DistanceToRadiant(-xx, -yy);

                    m_pos2[i].X = XNAGame.Inst.CurrentLevel.m_nageuse.Pos.X + m_lastKillingDistance[i] * (float)(Math.Cos(angl));
                    m_pos2[i].Y = XNAGame.Inst.CurrentLevel.m_nageuse.Pos.Y + m_lastKillingDistance[i] * (float)(Math.Sin(angl));
                }
            }
            else
            {
                m_pos2[i] = new Vector2(
                m_points2[i, m_currentSegment].X + offsetFromSegmentStart * m_paths2[i, m_currentSegment].X,
                m_points2[i, m_currentSegment].Y + offsetFromSegmentStart * m_paths2[i, m_currentSegment].Y);
            }
        }

    }

    /// <summary>
    /// Idle sharks draw in Draw4 and attacking ones in Draw6, so an attacking shark moves to a
    /// different layer from the rest of the school.
    /// </summary>
    public override void Draw4(CameraInfo cameraInfo)
    {
        for (int i = 0; i < m_sharkCount; i++)
        {
            if (m_isKilling[i] == false)
            {
                drawCore(cameraInfo, m_pos2[i], i);
            }
        }
    }

    public override void Draw6(CameraInfo cameraInfo)
    {
        for (int i = 0; i < m_sharkCount; i++)
        {
            if (m_isKilling[i] == true)
            {
                drawCore(cameraInfo, m_pos2[i], i);
            }
        }
    }

    void drawCore(CameraInfo cameraInfo, Vector2 pos, int idxShark)
    {
        Vector2 rescPos = new Vector2(
            pos.X - cameraInfo.Viewport.Left,
            pos.Y - cameraInfo.Viewport.Top);

        // Every 3 updates the frame steps through 0 to 7, mapped to 0, 1, 2, 3, 4, 3, 2, 1 so the
        // swim cycle plays forward and back. Example: m_count 17 gives 5, which is drawn as frame
        // 3.
        int idxImageToDraw = (m_count / 3) % 8;

        if (idxImageToDraw == 5)
            idxImageToDraw = 3;
        if (idxImageToDraw == 6)
            idxImageToDraw = 2;
        if (idxImageToDraw == 7)
            idxImageToDraw = 1;

        // An attacking shark holds frame 4 until its ring radius drops below 50, then shows frame
        // 0.
        if (m_isKilling[idxShark])
        {
            if (m_lastKillingDistance[idxShark] < 50f)
            {
                idxImageToDraw = 0;
            }
            else
            {
                idxImageToDraw = 4;
            }
        }

        Rectangle srcRect = m_gis[idxImageToDraw].srcRect;
        Vector2 rotCenter = m_gis[idxImageToDraw].rotCenter;

        // The heading comes from the shared guide segment, so all sharks of a school face the same
        // way; an attacking shark faces the swimmer instead.
        float angulus = MathH.DistanceToRadiant(m_guidePaths[m_currentSegment].X, m_guidePaths[m_currentSegment].Y);

        if (m_isKilling[idxShark])
        {
            float dx = XNAGame.Inst.CurrentLevel.m_nageuse.Pos.X - m_pos2[idxShark].X;
            float dy = XNAGame.Inst.CurrentLevel.m_nageuse.Pos.Y - m_pos2[idxShark].Y;
            angulus = MathH.DistanceToRadiant(dx, dy);
        }

        // Headings pointing left, between a quarter and three quarters of a turn, are drawn turned
        // half a turn and flipped vertically so the shark stays upright.
        if ((angulus % (MathH.PI * 2)) > 0.5f * MathH.PI && (angulus % (MathH.PI * 2)) < 1.5f * MathH.PI)
        {
            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex,
                rescPos,
                srcRect,
                Color.White,
                angulus + MathH.PI,
                rotCenter,
                new Vector2(1f, 1f), SpriteEffects.FlipVertically, 0f);
        }
        else
        {
            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex,
                rescPos,
                srcRect,
                Color.White,
                angulus,
                rotCenter,
                new Vector2(1f, 1f), SpriteEffects.None, 0f);
        }
    }
}

/*
 * Moves jellyfish along closed paths built from level-data points and makes the diver lose on
 * contact. Load makes one item, or, for tag 1, one item per point not tagged 1, each starting at
 * that point. Update advances a fixed distance along the current segment and interpolates the
 * position. registerForCollision places two circles from that position and heading. Draw4 draws an
 * animated frame rotated to the heading.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


public class GameItem_Medusa : GameItem
{
    //ajoute les coordonnées de la sprite pour les méduses

    private DBXRow_Medusa m_row;
    private const float SPEED = 2;

    private float m_posOnVector;
    private int m_currentVector;
    private int m_count;

    private Vector2 m_pos;


    private Vector2[] m_paths;


    /// <summary>
    /// Five animation frames, which Draw4 plays forward and then back.
    /// </summary>
    public GameImage[] m_gis = new GameImage[5];

    private GameItem_Medusa(DBXRow_Medusa row)
    {
        m_row = row;

        m_gis[0] = XNAGame.Inst.GameData.tilesets["char"]["meduse1"];
        m_gis[1] = XNAGame.Inst.GameData.tilesets["char"]["meduse2"];
        m_gis[2] = XNAGame.Inst.GameData.tilesets["char"]["meduse3"];
        m_gis[3] = XNAGame.Inst.GameData.tilesets["char"]["meduse4"];
        m_gis[4] = XNAGame.Inst.GameData.tilesets["char"]["meduse5"];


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

        m_posOnVector = 0;
        m_currentVector = 0;
    }

    public override GameItem[] Clone()
    {
        GameItem_Medusa i = new GameItem_Medusa(m_row);
        // The copy carries the counter, position, path vectors, tag and points. It restarts at the
        // start of the first segment because the constructor zeroes the progress fields.
        i.m_count = m_count;
        i.m_pos = m_pos;
        i.m_paths = m_paths;
        i.tag = tag;
        i.points.AddRange(points);
        return OneToArray(i);
    }

    public static GameItem[] Load(DBXRow_Medusa row)
    {
        int tag = row.giTag;
        if (tag == 1)
        {
            List<GameItem_Medusa> listItems = new List<GameItem_Medusa>();

            for (int start = row.pointCount - 1; start >= 0; start--)
            {
                // Each point not tagged 1 spawns a jellyfish whose point list is the path rotated
                // to start at that point. With points P0..P3 and start 2, the order is P2, P3, P0,
                // P1.
                if (row.points[start].tag == 1) continue;
                GameItem_Medusa i = new GameItem_Medusa(row);
                i.tag = tag;
                i.m_paths = new Vector2[row.points.Length];

                for (int countPoints = start; countPoints < start + row.points.Length; countPoints++)
                {
                    i.points.Add(row.points[countPoints % row.points.Length]);
                }

                for (int m = 1; m < i.points.Count; m++)
                {
                    i.m_paths[m - 1] = new Vector2(i.points[m].point.X - i.points[m - 1].point.X, i.points[m].point.Y - i.points[m - 1].point.Y);
                }
                // The last vector closes the loop from the final point back to the first, so the
                // path has as many segments as points.
                i.m_paths[i.points.Count - 1] = new Vector2(i.points[0].point.X - i.points[i.points.Count - 1].point.X, i.points[0].point.Y - i.points[i.points.Count - 1].point.Y);
                listItems.Add(i);
            }

            return listItems.ToArray();
        }
        else
        {
            GameItem_Medusa i = new GameItem_Medusa(row);
            i.tag = tag;
            i.points.AddRange(row.points);
            i.m_paths = new Vector2[i.points.Count];

            for (int m = 1; m < i.points.Count; m++)
            {
                i.m_paths[m - 1] = new Vector2(i.points[m].point.X - i.points[m - 1].point.X, i.points[m].point.Y - i.points[m - 1].point.Y);
            }
            // The untagged case keeps the points in file order but still closes the loop back to
            // the first point.
            i.m_paths[i.points.Count - 1] = new Vector2(i.points[0].point.X - i.points[i.points.Count - 1].point.X, i.points[0].point.Y - i.points[i.points.Count - 1].point.Y);
            return OneToArray(i);
        }
    }
    public override GameItemType ItemType()
    {
        return GameItemType.Medusa;
    }

    public override void registerForCollision(CollisionManager collisionManager)
    {
        collisionManager.AddGICercleCol(new Cercle(m_pos, 25), m_idxOf);
        // A second circle sits 50 units behind the body, opposite the heading; both circles have
        // radius 25.
        float teta = getRotRad() - MathH.PI;
        float distFromBody = 50;
        collisionManager.AddGICercleCol(new Cercle(new Vector2(m_pos.X + distFromBody * (float)Math.Cos(teta), m_pos.Y + distFromBody * (float)Math.Sin(teta)), 25), m_idxOf);
    }

    public override void HandleNageuseCollision(CollisionManager collisionManager, int tag)
    {
        XNAGame.Inst.CurrentLevel.Lose(DeathMockScreen.DeathType.Medusa);
    }

    public override void Update()
    {
        m_posOnVector += SPEED;
        m_count++;
        // Overshoot carries into the next segment. On a segment 50 long, position 49 plus 2 gives
        // 51, leaving 1 on the next segment; after the last segment, movement wraps to the first.
        if (m_posOnVector > m_paths[m_currentVector].Length())
        {
            m_posOnVector -= m_paths[m_currentVector].Length();
            m_currentVector++;
            if (m_currentVector >= m_paths.Length)
            {
                m_currentVector = 0;
            }
        }
        // The position is the segment's start point plus the covered fraction of the segment
        // vector.
        float procDone = m_posOnVector / m_paths[m_currentVector].Length();
        m_pos = new Vector2(
            points[m_currentVector].point.X + procDone * m_paths[m_currentVector].X,
            points[m_currentVector].point.Y + procDone * m_paths[m_currentVector].Y);
    }

    private float getRotRad()
    {
        // The heading is the angle MathH.DistanceToRadiant derives from the current segment
        // vector, which is used for both drawing and the trailing collision circle.
        return MathH.DistanceToRadiant(m_paths[m_currentVector].X, m_paths[m_currentVector].Y);
    }

    public override void Draw4(CameraInfo cameraInfo)
    {
        // Subtracting the viewport's top-left corner turns the world position into a screen
        // position.
        Vector2 destPos = new Vector2(m_pos.X - cameraInfo.Viewport.Left,
                                      m_pos.Y - cameraInfo.Viewport.Top);
        // The frame index steps every 3 updates through 0..7, with 5, 6 and 7 mapped to 3, 2 and
        // 1. This gives the sequence 0,1,2,3,4,3,2,1 over 24 updates.
        int numEq = ((m_count / 3) % 8);

        if (numEq == 5)
            numEq = 3;
        if (numEq == 6)
            numEq = 2;
        if (numEq == 7)
            numEq = 1;


        Rectangle srcRect = m_gis[numEq].srcRect;
        Vector2 rotCenter = m_gis[numEq].rotCenter;
        float rotRad = getRotRad();

        XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex,
                            destPos,
                            srcRect,
                            Color.White,
                            rotRad,
                            rotCenter,
                            new Vector2(1, 1), SpriteEffects.None, 0f);
    }
}

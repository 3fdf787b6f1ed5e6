using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// Jellyfish that moves at a constant speed along a closed loop of points; touching it loses the
/// level.
/// </summary>
public class GameItem_Medusa : GameItem
{
    private DBXRow_Medusa m_row;
    private const float SPEED = 2;

    private float m_posOnVector;
    private int m_currentVector;
    private int m_count;

    private Vector2 m_pos;

    private Vector2[] m_paths;

    public GameImage[] m_gis = new GameImage[5];

    private GameItem_Medusa(DBXRow_Medusa row)
    {
        m_row = row;

        // The five frames are indexed 0..4 by the ping-pong animation in Draw.
        for (int i = 0; i < 5; i++)
        {
            m_gis[i] = XNAGame.Inst.GameData.tilesets["char"]["meduse" + (i + 1)];
        }

        IsInEverySector = true;
    }

    public override GameItem[] Clone()
    {
        GameItem_Medusa i = new GameItem_Medusa(m_row);
        i.m_count = m_count;
        i.m_pos = m_pos;
        i.m_paths = m_paths;
        i.tag = tag;
        i.points.AddRange(points);
        return OneToArray(i);
    }

    /// <summary>
    /// With tag 1, one jellyfish starts at each point whose tag is not 1, so several share the
    /// loop; otherwise one starts at the first point.
    /// </summary>
    public static GameItem[] Load(DBXRow_Medusa row)
    {
        List<GameItem> listItems = new List<GameItem>();
        for (int start = row.pointCount - 1; start >= 0; start--)
        {
            if (row.giTag == 1 ? row.points[start].tag == 1 : start != 0) continue;
            GameItem_Medusa i = new GameItem_Medusa(row);
            i.tag = row.giTag;
            i.m_paths = new Vector2[row.points.Length];

            // Rotates the point list so it begins at start; for example with 4 points and start 2
            // the order is 2,3,0,1.
            for (int countPoints = start; countPoints < start + row.points.Length; countPoints++)
            {
                i.points.Add(row.points[countPoints % row.points.Length]);
            }
            // Segment m runs from point m to the next one, and the last closes the loop.
            for (int m = 0; m < i.points.Count; m++)
            {
                Point from = i.points[m].point, to = i.points[(m + 1) % i.points.Count].point;
                i.m_paths[m] = new Vector2(to.X - from.X, to.Y - from.Y);
            }
            listItems.Add(i);
        }
        return listItems.ToArray();
    }

    public override GameItemType ItemType()
    {
        return GameItemType.Medusa;
    }

    public override void registerForCollision(CollisionManager collisionManager)
    {
        // The body circle plus a second circle 50 units behind it, opposite the heading.
        collisionManager.AddGICercleCol(new Cercle(m_pos, 25));
        float teta = getRotRad() - MathH.PI;
        float distFromBody = 50;
        collisionManager.AddGICercleCol(new Cercle(new Vector2(m_pos.X + distFromBody * (float)Math.Cos(teta), m_pos.Y + distFromBody * (float)Math.Sin(teta)), 25));
    }

    public override void HandleNageuseCollision(CollisionManager collisionManager)
    {
        XNAGame.Inst.CurrentLevel.Lose();
    }

    public override void Update()
    {
        m_posOnVector += SPEED;
        m_count++;
        // Carries the overshoot onto the next segment so speed stays constant across corners.
        if (m_posOnVector > m_paths[m_currentVector].Length())
        {
            m_posOnVector -= m_paths[m_currentVector].Length();
            m_currentVector++;
            if (m_currentVector >= m_paths.Length)
            {
                m_currentVector = 0;
            }
        }
        float procDone = m_posOnVector / m_paths[m_currentVector].Length();
        m_pos = new Vector2(
            points[m_currentVector].point.X + procDone * m_paths[m_currentVector].X,
            points[m_currentVector].point.Y + procDone * m_paths[m_currentVector].Y);
    }

    private float getRotRad()
    {
        return MathH.DistanceToRadiant(m_paths[m_currentVector].X, m_paths[m_currentVector].Y);
    }

    public override void Draw(CameraInfo cameraInfo)
    {
        Vector2 destPos = new Vector2(m_pos.X - cameraInfo.Viewport.Left, m_pos.Y - cameraInfo.Viewport.Top);
        // Frames run 0,1,2,3,4,3,2,1, changing every 3 ticks.
        int numEq = (m_count / 3) % 8;
        if (numEq > 4)
            numEq = 8 - numEq;

        XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, destPos, m_gis[numEq].srcRect, Color.White,
                             getRotRad(), m_gis[numEq].rotCenter, new Vector2(1, 1), SpriteEffects.None, 0f);
    }
}

/*
 * A squid waits at the first point of its path until the swimmer lines up with it, then charges
 * along the path, fades out at the end, and makes the level lose on contact. Load builds edge
 * vectors and sets one direction flag from the first edge and the tag. Update runs three phases
 * (idle, moving and dying) and recomputes m_pos every tick. registerForCollision places its
 * circles around that position, and Draw picks the sprite by phase.
 */
using System;
using Microsoft.Xna.Framework;

public class GameItem_Squid : GameItem
{
    private const float SPEED = 14f;

    public GameImage[] m_gis = new GameImage[3];
    private int m_count;

    private float m_posOnVector;
    private int m_currentVector;
    private Vector2 m_pos;
    private Vector2[] m_paths;
    private bool m_isActive;
    private bool m_isDieing;
    private float m_alpha = 1;
    private bool m_goingLeft;
    private bool m_goingRight;
    private bool m_goingTop;
    private bool m_goingBottom;
    private DBXRow_Squid m_row;

    private GameItem_Squid(DBXRow_Squid row)
    {
        m_row = row;
        m_gis[0] = XNAGame.Inst.GameData.tilesets["char"]["squid1"];
        m_gis[1] = XNAGame.Inst.GameData.tilesets["char"]["squid2"];
        m_gis[2] = XNAGame.Inst.GameData.tilesets["char"]["squid3"];
        IsInEverySector = true;

        m_posOnVector = 0;
        m_currentVector = 0;
    }

    public override GameItem[] Clone()
    {
        return Load(m_row);
    }

    public static GameItem[] Load(DBXRow_Squid row)
    {
        var gi = new GameItem_Squid(row);

        gi.tag = row.giTag;

        gi.points.AddRange(row.points);
        // m_pos starts at the first point, so activation distance and collision circles are
        // measured from there before any movement.
        gi.m_pos = new Vector2(gi.points[0].point.X, gi.points[0].point.Y);

        gi.m_paths = new Vector2[gi.points.Count];

        for (int i = 1; i < gi.points.Count; i++)
        {
            gi.m_paths[i - 1] = new Vector2(gi.points[i].point.X - gi.points[i - 1].point.X, gi.points[i].point.Y - gi.points[i - 1].point.Y);
        }
        gi.m_paths[gi.points.Count - 1] = new Vector2(gi.points[0].point.X - gi.points[gi.points.Count - 1].point.X, gi.points[0].point.Y - gi.points[gi.points.Count - 1].point.Y);

        // Tag 0 sets a horizontal flag from the sign of the first edge's X, and tag 1 sets a
        // vertical one from its Y; with any other tag no flag is set and Update never activates
        // the squid.
        if (gi.m_paths[0].X >= 0 && gi.tag == 0)
        {
            gi.m_goingLeft = true;
        }
        if (gi.m_paths[0].X < 0 && gi.tag == 0)
        {
            gi.m_goingRight = true;
        }
        if (gi.m_paths[0].Y >= 0 && gi.tag == 1)
        {
            gi.m_goingBottom = true;
        }
        if (gi.m_paths[0].Y < 0 && gi.tag == 1)
        {
            gi.m_goingTop = true;
        }

        return GameItem.OneToArray(gi);
    }

    public override GameItemType ItemType()
    {
        return GameItemType.Squid;
    }

    public override void registerForCollision(CollisionManager collisionManager)
    {
        if (!m_isDieing)
        {
            // Three circles while not dying: radius 60 on the body, radius 50 centred 90 units
            // behind along the heading, and radius 25 centred 75 units ahead.
            collisionManager.AddGICercleCol(new Cercle(m_pos, 60));

            float rot = getRotRad();
            collisionManager.AddGICercleCol(new Cercle(new Vector2(m_pos.X - 90 * (float)Math.Cos(rot), m_pos.Y - 90 * (float)Math.Sin(rot)), 50));
            collisionManager.AddGICercleCol(new Cercle(new Vector2(m_pos.X + 75 * (float)Math.Cos(rot), m_pos.Y + 75 * (float)Math.Sin(rot)), 25));
        }
    }

    public override void HandleNageuseCollision(CollisionManager collisionManager)
    {
        XNAGame.Inst.CurrentLevel.Lose();
    }

    public override void HandleNageusePiedsCollision(CollisionManager collisionManager)
    {
        HandleNageuseCollision(collisionManager);
    }

    public override void Update()
    {
        if (!m_isActive)
        {
            float dx = XNAGame.Inst.CurrentLevel.m_nageuse.Pos.X - m_pos.X;
            float dy = XNAGame.Inst.CurrentLevel.m_nageuse.Pos.Y - m_pos.Y;
            float distance = (float)Math.Sqrt(dx * dx + dy * dy);

            // Example, tag 0 with m_goingLeft: a swimmer 1000 units toward +X and 50 units up
            // gives a distance of about 1001, under 1500, and |dy| of 50, under 80, so the squid
            // activates.
            if (((distance < 1500 && Math.Abs(dy) < 80 && tag == 0) ||
                (distance < 1500 && Math.Abs(dx) < 80 && tag == 1)) &&
                ((dx >= 0 && m_goingLeft) ||
                (dx <= 0 && m_goingRight) ||
                (dy >= 0 && m_goingBottom) ||
                (dy <= 0 && m_goingTop)))
            {
                m_isActive = true;
            }
        }
        else
        {
            if (m_isDieing)
            {
                // Alpha falls by 0.1 per tick from 1, so after about ten ticks the squid
                // disappears by clearing exists.
                m_alpha -= 0.1f;
                if (m_alpha < 0)
                {
                    m_alpha = 0;
                    exists = false;
                }
            }
            else
            {
                m_count++;
                // m_count is at least 1 here, so the factor is 1 and the squid moves SPEED, 14
                // units, each tick.
                float count = m_count;
                if (count > 1)
                {
                    count = 1;
                }
                m_posOnVector += SPEED * count;
                if (m_posOnVector > m_paths[m_currentVector].Length())
                {
                    m_posOnVector -= m_paths[m_currentVector].Length();
                    m_currentVector++;
                    // The closing edge back to the first point is never travelled: with three
                    // points, reaching edge index 2 steps back to edge 1, pins the squid at its
                    // end, points[2], and starts dying.
                    if (m_currentVector >= m_paths.Length - 1)
                    {
                        m_currentVector--;
                        m_posOnVector = m_paths[m_currentVector].Length();
                        m_isDieing = true;
                    }
                }
            }
        }
        // Recomputed in every phase, so collisions and Draw always use the point along the current
        // edge.
        float percentOnVector = m_posOnVector / m_paths[m_currentVector].Length();
        m_pos = new Vector2(points[m_currentVector].point.X + percentOnVector * m_paths[m_currentVector].X, points[m_currentVector].point.Y + percentOnVector * m_paths[m_currentVector].Y);
    }

    private float getRotRad()
    {
        float rot = MathH.DistanceToRadiant(m_paths[m_currentVector].X, m_paths[m_currentVector].Y);
        return rot;
    }

    public override void Draw(CameraInfo cameraInfo)
    {
        Vector2 pos = new Vector2(m_pos.X - cameraInfo.Viewport.Left, m_pos.Y - cameraInfo.Viewport.Top);

        int idx = 0;
        // Sprite 0 while idle, 1 while moving, 2 while dying.
        if (m_isDieing)
        {
            idx = 2;
        }
        else
        {
            if (m_isActive)
            {
                idx = 1;
            }
        }
        Rectangle sourceRectangle = m_gis[idx].srcRect;
        Vector2 origin = m_gis[idx].rotCenter;

        float rot = getRotRad();

        // Headings strictly between π/2 and 3π/2 point toward -X; adding π and flipping vertically
        // keeps the sprite upright there.
        if ((rot % (MathH.PI * 2)) > (MathH.PI / 2 * 1) && (rot % (MathH.PI * 2)) < (MathH.PI / 2 * 3))
        {
            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, pos, sourceRectangle, Color.FromNonPremultiplied(255, 255, 255, (int)(m_alpha * 255)), rot + MathH.PI, origin, new Vector2(1f, 1f), Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipVertically, 0);
        }
        else
        {
            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, pos, sourceRectangle, Color.FromNonPremultiplied(255, 255, 255, (int)(m_alpha * 255)), rot, origin, new Vector2(1f, 1f), Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0);
        }
    }
}

/*
 * Moves a furry sprite around a closed loop of level points in short bursts. Load copies the row's
 * points and builds one edge vector per point, with the last edge closing back to the first.
 * Update advances the distance along the current edge only inside randomly timed move windows.
 * Draw turns that distance into a position on the edge and rotates the sprite along it. Clone
 * rebuilds a fresh item from the stored row and alpha.
 */
using Microsoft.Xna.Framework;

public class GameItem_Furry : GameItem
{
    private const float SPEED = 1f;

    public GameImage[] m_gis = new GameImage[5];
    private int m_count;

    private float m_alpha;

    private float m_posOnVector;
    private int m_currentVector;
    private Vector2 m_pos;
    private Vector2[] m_paths;
    private DBXRow_Furry m_row;
    int countOfNextMove;
    int lengthOfNextMove;

    private GameItem_Furry(DBXRow_Furry row)
    {
        m_row = row;
        m_gis[0] = XNAGame.Inst.GameData.tilesets["char"]["furry"];
        // Random.Next excludes the upper bound, so the first move window opens 15 to 199 ticks
        // after creation and lasts 10 to 29 ticks.
        countOfNextMove = MathH.RandomInt(m_count + 15, m_count + 200);
        lengthOfNextMove = MathH.RandomInt(10, 30);

        m_posOnVector = 0;
        m_currentVector = 0;
    }

    public override GameItem[] Clone()
    {
        return Load(m_row, m_alpha);
    }

    public static GameItem[] Load(DBXRow_Furry row, float alpha)
    {
        var gi = new GameItem_Furry(row);

        gi.m_alpha = alpha;
        gi.tag = row.giTag;

        gi.points.AddRange(row.points);

        // m_paths[i] runs from points[i] to points[i + 1]; for points (0,0), (10,0), (10,10) the
        // edges are (10,0), (0,10) and (-10,-10).
        gi.m_paths = new Vector2[gi.points.Count];

        for (int i = 1; i < gi.points.Count; i++)
        {
            gi.m_paths[i - 1] = new Vector2(gi.points[i].point.X - gi.points[i - 1].point.X, gi.points[i].point.Y - gi.points[i - 1].point.Y);
        }
        gi.m_paths[gi.points.Count - 1] = new Vector2(gi.points[0].point.X - gi.points[gi.points.Count - 1].point.X, gi.points[0].point.Y - gi.points[gi.points.Count - 1].point.Y);

        return GameItem.OneToArray(gi);
    }

    public override GameItemType ItemType()
    {
        return GameItemType.Furry;
    }

    public override void registerForCollision(CollisionManager collisionManager)
    {
    }

    public override void HandleNageuseCollision(CollisionManager collisionManager)
    {
    }

    public override void Update()
    {
        m_count++;

        // Once the current window has passed, the next one opens 15 to 99 ticks later and lasts 20
        // to 59 ticks.
        if (m_count > countOfNextMove + lengthOfNextMove)
        {
            countOfNextMove = MathH.RandomInt(m_count + 15, m_count + 100);
            lengthOfNextMove = MathH.RandomInt(20, 60);
        }
        if (m_count >= countOfNextMove)
        {
            m_posOnVector += 1;
            // Speed is one unit per tick; the overflow carries into the next edge and the index
            // wraps to 0, so the loop repeats without end.
            if (m_posOnVector > m_paths[m_currentVector].Length())
            {
                m_posOnVector -= m_paths[m_currentVector].Length();
                m_currentVector++;
                if (m_currentVector >= m_paths.Length)
                {
                    m_currentVector = 0;
                }
            }
        }
    }

    public override void Draw(CameraInfo cameraInfo)
    {
        float percentOnVector = m_posOnVector / m_paths[m_currentVector].Length();

        Vector2 pos = new Vector2(points[m_currentVector].point.X + percentOnVector * m_paths[m_currentVector].X, points[m_currentVector].point.Y + percentOnVector * m_paths[m_currentVector].Y);
        Vector2 pos2 = new Vector2(pos.X - cameraInfo.Viewport.Left, pos.Y - cameraInfo.Viewport.Top);

        int idx = 0;
        Rectangle sourceRectangle = m_gis[idx].srcRect;
        Vector2 origin = m_gis[idx].rotCenter;
        float rot = MathH.DistanceToRadiant(m_paths[m_currentVector].X, m_paths[m_currentVector].Y);
        XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, pos2, sourceRectangle, Color.FromNonPremultiplied(255, 255, 255, (int)(m_alpha * 255)), rot, origin, new Vector2(1f, 1f), Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0);
    }
}

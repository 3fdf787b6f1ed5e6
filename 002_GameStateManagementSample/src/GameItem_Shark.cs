/*
 * Shark item that waits at its first point until the swimmer enters a tag-dependent trigger zone,
 * then loops along straight route segments with rising speed. Load builds the route and segment
 * vectors, Update advances along the current segment, and Draw derives the animation frame and
 * orientation from the same state. Touching the swimmer loses the level.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class GameItem_Shark : GameItem
{

    private const float SPEED = 11.5f;

    /// <summary>
    /// Compteur d'images
    /// </summary>
    private int m_count;

    /// <summary>
    /// Five frames, played as 0,1,2,3,4,3,2,1 by Draw.
    /// </summary>
    public GameImage[] m_gis = new GameImage[5];

    /// <summary>
    /// Position sur le vecteur (en nombre de pixels)
    /// </summary>
    private float m_posOnVector;

    private int m_currentVector;

    private Vector2 m_pos;

    /// <summary>
    /// m_paths[i] is the vector from points[i] to the next route point; the last one closes back to
    /// points[0].
    /// </summary>
    private Vector2[] m_paths;

    private bool m_isActive;


    private DBXRow_Shark m_row;

    private GameItem_Shark(DBXRow_Shark row) //Volontairement , on controlera la creation via les méthodes static
    {
        m_row = row;
        //Sprites
        m_gis[0] = XNAGame.Inst.GameData.tilesets["char"]["Requin1"];
        m_gis[1] = XNAGame.Inst.GameData.tilesets["char"]["Requin2"];
        m_gis[2] = XNAGame.Inst.GameData.tilesets["char"]["Requin3"];
        m_gis[3] = XNAGame.Inst.GameData.tilesets["char"]["Requin4"];
        m_gis[4] = XNAGame.Inst.GameData.tilesets["char"]["Requin5"];

        IsInEverySector = true;
        m_posOnVector = 0.0f;
        m_currentVector = 0;
    }

    public override GameItem[] Clone()
    {
        // Rebuilds from the stored row, so a clone starts inactive at the first point.
        return GameItem_Shark.Load(m_row);
    }

    /// <summary>
    /// Charger le requin
    /// </summary>
    public static GameItem[] Load(DBXRow_Shark row)
    {
        GameItem_Shark gs = new GameItem_Shark(row);
        gs.tag = row.giTag;
        gs.points.AddRange(row.points);
        // Appends points from index pointCount-2 down to 1 after the originals, so the route runs
        // back toward the start before looping.
        for (int i = row.pointCount - 2; i >= 1; i--)
        {
            gs.points.Add(gs.points[i]);
        }
        gs.m_paths = new Vector2[gs.points.Count];
        // Example: points A,B,C give route A,B,C,B and segments B−A, C−B, B−C, A−B.
        for (int i = 1; i < gs.points.Count; i++)
            gs.m_paths[i - 1] = new Vector2(gs.points[i].point.X - gs.points[i - 1].point.X, gs.points[i].point.Y - gs.points[i - 1].point.Y);
        gs.m_paths[gs.points.Count - 1] = new Vector2(gs.points[0].point.X - gs.points[gs.points.Count - 1].point.X, gs.points[0].point.Y - gs.points[gs.points.Count - 1].point.Y);
        return GameItem.OneToArray(gs);
    }

    public override GameItemType ItemType()
    {
        return GameItemType.Shark;
    }

    public override void registerForCollision(CollisionManager collisionManager)
    {
        collisionManager.AddGICercleCol(new Cercle(m_pos,160));
    }
    public override void HandleNageuseCollision(CollisionManager collisionManager)
    {
        XNAGame.Inst.CurrentLevel.Lose();
    }

    public override void Update()
    {
        if (!m_isActive)
        {
            m_pos = new Vector2(points[0].point.X, points[0].point.Y);
            float dx = XNAGame.Inst.CurrentLevel.m_nageuse.Pos.X - m_pos.X;
            float dy = XNAGame.Inst.CurrentLevel.m_nageuse.Pos.Y - m_pos.Y;
            float dist = (float)Math.Sqrt(dx * dx + dy * dy);
            float absDx = (float)Math.Abs(dx);
            // Tag 0 triggers within 700 px in any direction; tags 1 and 2 need the swimmer over
            // 300 or 200 px greater in Y and within 250 or 700 px in X. Nothing here resets
            // activation.
            if ((dist < 700 && tag == 0) || (dy > 300 && absDx < 250 && tag == 1) || (dy > 200 && absDx < 700 && tag == 2))
            {
                m_isActive = true;
            }
        }
        else
        {
            m_count++;
            float coeff = m_count;
            if (coeff > 50.0f)
                coeff = 50.0f;
            // The step grows by 0.23 px per active update and caps at 11.5 px after 50; the 10th
            // update moves 2.3 px.
            m_posOnVector += 0.23f * coeff;
            // At most one boundary is crossed per update; leftover distance carries over, wrapping
            // to segment 0.
            if (m_posOnVector > m_paths[m_currentVector].Length())
            {
                m_posOnVector -= m_paths[m_currentVector].Length();
                m_currentVector++;
                if (m_currentVector >= m_paths.Length)
                    m_currentVector = 0;
            }
        }
        // Interpolates along the current segment; while inactive this yields points[0].
        float coef = m_posOnVector / m_paths[m_currentVector].Length();
        m_pos = new Vector2(points[m_currentVector].point.X + coef * m_paths[m_currentVector].X, points[m_currentVector].point.Y + coef * m_paths[m_currentVector].Y);
    }

    public override void Draw(CameraInfo cameraInfo)
    {
        Vector2 posOnScreen = new Vector2(m_pos.X - cameraInfo.Viewport.Left, m_pos.Y - cameraInfo.Viewport.Top);
        // Each frame lasts 3 updates; m_count grows only while active, so an idle shark shows
        // frame 0.
        int i = m_count / 3 % 8;
        if (i == 5) i = 3;
        if (i == 6) i = 2;
        if (i == 7) i = 1;
        Rectangle r = m_gis[i].srcRect;
        Vector2 v = m_gis[i].rotCenter;
        
            float rotation = MathH.DistanceToRadiant(m_paths[m_currentVector].X,m_paths[m_currentVector].Y);
            // When the heading modulo 2π is between π/2 and 3π/2, the sprite gets an extra half
            // turn and a vertical flip.
            if (rotation % (MathH.PI * 2) > 0.5f * MathH.PI && rotation % (MathH.PI * 2) < 1.5f * MathH.PI)
            {
                XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, posOnScreen, r, Color.White, rotation + MathH.PI, v, new Vector2(1, 1), SpriteEffects.FlipVertically, 0);
            }
            else
                XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, posOnScreen, r, Color.White, rotation, v, new Vector2(1, 1), SpriteEffects.None, 0);
        
        
    }
}

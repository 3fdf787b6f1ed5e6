/*
 * Draws a grass border along a polyline read from a DBXRow_Line, optionally closed into a loop.
 * Load turns the row's points into corner positions (m_linePoints) and segment vectors (m_paths),
 * appending the first point again when the tag is 1 so the last segment returns to the start. Draw
 * then tiles border images along each segment, choosing the image by the tag of the segment's
 * starting point. The item registers no collision and has no per-frame update, and it is marked as
 * present in every sector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
public class GameItem_Line : GameItem
{
    /// <summary>
    /// Frame count
    /// </summary>
    private int m_count = 0;

    const float SPEED = 2f;

    /// <summary>
    /// La ligne reboucle
    /// </summary>
    public bool isLooping = false;

    /// <summary>
    /// Actuelle avancée sur la direction du vecteur
    /// </summary>
    private float m_posOnVector = 0;

    /// <summary>
    /// Indice du vecteur actuellement utilisé
    /// </summary>
    private int m_currentVector = 0;

    /// <summary>
    /// Position courrante du point
    /// </summary>
    private Vector2 m_pos = new Vector2();

    /// <summary>
    /// Position des points de la ligne
    /// </summary>
    public Vector2[] m_linePoints;

    /// <summary>
    /// Vecteurs sur les lignes
    /// </summary>
    public Vector2[] m_paths;

    /// <summary>
    /// Liste des bordures utilisées par point
    /// </summary>
    private GameImage[] giBorders = new GameImage[20];



    private GameItem_Line(DBXRow_Line row)
    {
        m_row = row;

        IsInEverySector = true;

        //chargement des images
        try
        {
            // An exception leaves the loop, so entries after the first missing name keep default
            // values.
            for (int i = 0; i < 20; i++)
                giBorders[i] = XNAGame.Inst.GameData.tilesets["char"]["grassBorder_" + i];
        }
        catch
        {
        }

        m_posOnVector = 0;
        m_currentVector = 0;
    }

    private DBXRow_Line m_row;

    public override GameItem[] Clone()
    {
        return Load(m_row);
    }

    //on charge les points et la tag.
    public static GameItem_Line[] Load(DBXRow_Line row)
    {
        GameItem_Line it = new GameItem_Line(row);
        it.tag = row.giTag;
        // Tag 1 gives a closed loop; any other value gives an open line.
        it.isLooping = (it.tag == 1) ? true : false;
        it.points.AddRange(row.points);

        if (it.isLooping)
        {
            // With n points, a loop gets n segments and n+1 corners, e.g. A,B,C becomes A,B,C,A
            // with segments AB, BC, CA; an open line gets n−1 segments, AB and BC.
            it.m_paths = new Vector2[it.points.Count];
            it.m_linePoints = new Vector2[it.points.Count + 1]; //On rajoute un point à la fin
            it.points.Add(it.points[0]);
        }
        else
        {
            it.m_paths = new Vector2[it.points.Count - 1];
            it.m_linePoints = new Vector2[it.points.Count];

        }

        for (int i = 0; i < it.m_linePoints.Length; i++)
        {
            it.m_linePoints[i] = new Vector2(it.points[i].point.X, it.points[i].point.Y);

            // The last corner has no following point, so it gets no segment.
            if (i != it.points.Count - 1)
            {
                it.m_paths[i] = new Vector2(
                    it.points[i + 1].point.X - it.points[i].point.X,
                    it.points[i + 1].point.Y - it.points[i].point.Y
                );
            }
        }

        return new GameItem_Line[] { it };
    }

    public override GameItemType ItemType()
    {
        return GameItemType.Line;
    }

    public override void registerForCollision(CollisionManager collisionManager)
    {
    }

    public override void HandleNageuseCollision(CollisionManager collisionManager)
    {
    }

    public override void Update()
    {
    }

    public override void Draw(CameraInfo cameraInfo)
    {
        // Segments are drawn from last to first.
        for (int i = m_paths.Length - 1; i >= 0; i--)
        {
            // The border index comes from the tag of the segment's starting point and must be
            // below 20.
            int border = points[i].tag;
            // The step between tiles is 16 px shorter than the image, so neighbouring tiles
            // overlap by 16 px.
            float griW = giBorders[border].srcRect.Width - 16;
            float griH = giBorders[border].srcRect.Height;
            float rot = MathH.DistanceToRadiant(m_paths[i].X, m_paths[i].Y);

            // Distance covered along the current segment; separate from the m_pos field.
            float m_pos = 0;
            float PathLength = m_paths[i].Length();
            while (m_pos < PathLength)
            {
                //on est le point d'après ?
                if (m_pos + griW + 16 >= PathLength)
                {
                    // For a segment 100 long and an image 48 wide: full tiles sit 68 and 36 from
                    // the start, then at m_pos 64 a piece min(36 + rotCenter.X, 48) wide is drawn
                    // at the start.
                    float finishRestW = PathLength - m_pos + (int)(giBorders[border].rotCenter.X + 0);

                    Vector2 posT = new Vector2(m_linePoints[i].X - cameraInfo.Viewport.X, m_linePoints[i].Y - cameraInfo.Viewport.Y);

                    Rectangle srcRect = new Rectangle(giBorders[border].srcRect.Left, giBorders[border].srcRect.Top, Math.Min((int)finishRestW, giBorders[border].srcRect.Width), giBorders[border].srcRect.Height);

                    XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, posT, srcRect, Color.White,
                              rot, giBorders[border].rotCenter, 1f, SpriteEffects.None, 0);
                }
                else
                {
                    // Full tiles are placed from the far end back toward the start, at distance
                    // rest along the segment direction.
                    float rest = PathLength - griW - m_pos;
                    Vector2 posT = new Vector2(m_linePoints[i].X + (-cameraInfo.Viewport.X + rest * (float)Math.Cos(rot)),
                                              m_linePoints[i].Y + (-cameraInfo.Viewport.Y + rest * (float)Math.Sin(rot)));

                    XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, posT, giBorders[border].srcRect, Color.White,
                                      rot, giBorders[border].rotCenter, 1f, SpriteEffects.None, 0);
                }
                m_pos += griW;
            }
        }
    }
}

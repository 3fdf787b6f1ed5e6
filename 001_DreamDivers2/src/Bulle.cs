/*
 * Bubbles share one BulleDescription holding the texture, scale, movement description and a fixed
 * sprite origin, and CreateBulle builds each Bulle from it. A Bulle asks that movement description
 * for its own pathing object when built, then on every Update replaces its position with whatever
 * the pathing returns. Cercle, IsVisible and Draw all read that position and a radius fixed at
 * construction.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// Description d'une bulle.
/// </summary>
public class BulleDescription
{
    /// <summary>
    /// Texture.
    /// </summary>
    public Texture2D tex;

    /// <summary>
    /// A quel facteur on agrandit/reduit.
    /// </summary>
    public float scaling;

    public IBullePathingDescription pathingDescription;

    public Vector2 rotCenter;

    public BulleDescription(Texture2D tex,float scaling,IBullePathingDescription pathingDescription)
    {
        this.tex = tex;
        this.scaling = scaling;
        this.pathingDescription = pathingDescription;
        this.rotCenter = new Vector2(52, 52);
    }

    public Bulle CreateBulle(Vector2 pos,float speedValue)
    {
        return new Bulle(this, pos, speedValue);
    }
}

/// <summary>
/// Bulle sur le sol.
/// </summary>
public class Bulle
{
    private BulleDescription m_bulleDescription;
    private Vector2 m_pos;
    private IBullePathing m_pathing;
    private float m_radius;
    public float m_speedValue;


    public Bulle(BulleDescription bulleDescription,Vector2 pos,float speedValue)
    {
        m_bulleDescription = bulleDescription;
        m_pos = pos;
        // Each bubble gets its own pathing object started at its spawn point, so bubbles sharing
        // one description move independently of each other.
        m_pathing = bulleDescription.pathingDescription.CreateBullePathing(pos);
        // The radius is half the texture height times the scale: a 104-pixel-high texture at
        // scaling 0.5 gives 104 / 2 * 0.5 = 26.
        m_radius = m_bulleDescription.tex.Height / 2f * bulleDescription.scaling;
        m_speedValue = speedValue;
    }


    public Cercle Cercle()
    {
        return new Cercle(m_pos, m_radius);
    }

    /// <summary>
    /// true si la bulle est actuellement visible ecran.
    /// </summary>
    public bool IsVisible(Rectangle viewport)
    {
        float bottomBulle = m_pos.Y + m_radius;
        float topBulle = m_pos.Y - m_radius;
        // Only the vertical extent is tested. With Y 100, radius 26 and a viewport from 120 to
        // 840, the bottom edge 126 is past 120 and the top edge 74 is above 840, so the bubble
        // counts as visible.
        return bottomBulle > viewport.Top && topBulle < viewport.Bottom;
    }

    /// <summary>
    /// Update.
    /// </summary>
    public void Update()
    {
        m_pos = m_pathing.Update();
    }

    /// <summary>
    /// Dessine la bulle.
    /// </summary>
    public void Draw(Rectangle viewport)
    {
        Vector2 sdp = new Vector2(m_pos.X - viewport.X, m_pos.Y - viewport.Y);
        XNAGame.Inst.sb.Draw(m_bulleDescription.tex, sdp, null, Color.White, 0f, m_bulleDescription.rotCenter, new Vector2(m_bulleDescription.scaling, m_bulleDescription.scaling), SpriteEffects.None, 0);
    }
}

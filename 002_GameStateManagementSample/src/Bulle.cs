/*
 * Moves one sprite whose position comes entirely from an IBullePathing built from its description
 * at construction, starting at the given position. Update copies the pathing's new position, Draw
 * renders the texture relative to the viewport origin, and Cercle and IsVisible use the same
 * position and radius.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

public class Bulle
{
    private BulleDescription m_bulleDescription;
    private Vector2 m_pos;
    private IBullePathing m_pathing;
    private float m_radius;

    public float m_speedValue;

    public Bulle(BulleDescription bulleDescription, Vector2 pos, float speedValue)
    {
        m_bulleDescription = bulleDescription;
        m_pos = pos;
        m_pathing = bulleDescription.pathingDescription.CreateBullePathing(pos);
        // Radius is half the texture height times the scale, e.g. height 64 at scaling 0.5 gives
        // 16.
        m_radius = m_bulleDescription.tex.Height / 2.0f * m_bulleDescription.scaling;
        m_speedValue = speedValue;
    }

    public Cercle Cercle()
    {
        return new Cercle(m_pos, m_radius);
    }

    public bool IsVisible(Rectangle viewport)
    {
        float up = m_pos.Y + m_radius;
        float down = m_pos.Y - m_radius;
        // Only the vertical extent is tested: the circle counts as visible while any part of it
        // overlaps the viewport in Y, whatever its X.
        return up > viewport.Top && down < viewport.Bottom;
    }

    public void Update()
    {
        m_pos = m_pathing.Update();
    }

    public void Draw(Rectangle viewport)
    {
        Vector2 posOnScreen = new Vector2(m_pos.X - viewport.X, m_pos.Y - viewport.Y);

        XNAGame.Inst.sb.Draw(m_bulleDescription.tex, posOnScreen, null, Color.White, 0.0f, m_bulleDescription.rotCenter, new Vector2(m_bulleDescription.scaling, m_bulleDescription.scaling), SpriteEffects.None, 0.0f);
    }

    

}

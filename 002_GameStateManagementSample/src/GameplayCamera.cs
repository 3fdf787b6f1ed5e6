using System;
using Microsoft.Xna.Framework;

/// <summary>
/// Camera that follows the swimmer within the level's bounds. It starts in diving mode, where the
/// view X stays fixed, and leaves that mode for good once the view top reaches Y = 0.
/// </summary>
public class GameplayCamera : ICamera
{
    LevelDescription m_levelDescription;

    Nageuse m_nageuse;

    Vector2 m_offSet;

    int m_fixedXWhileDiving;

    bool m_isStillDiving = true;

    public GameplayCamera(LevelDescription levelDescription, Nageuse nageuse)
    {
        m_levelDescription = levelDescription;
        m_nageuse = nageuse;
    }

    /// <summary>
    /// Places the view 140 pixels left of the dive start and one screen (720) above the level top.
    /// </summary>
    public void InitOffSet()
    {
        m_fixedXWhileDiving = m_levelDescription.level.DiveStartX - 140;
        m_offSet = new Vector2(m_fixedXWhileDiving - (m_nageuse.Pos.X - Globals.ScrResX / 2), -Globals.ScrResY - (m_nageuse.Pos.Y - Globals.ScrResY / 2));

        m_isStillDiving = true;
    }

    public CameraInfo getCameraInfo()
    {
        //cam sans decal
        Vector2 camViewPortPosWithoutDecal = new Vector2(m_nageuse.Pos.X - Globals.ScrResX / 2 + m_offSet.X, m_nageuse.Pos.Y - Globals.ScrResY / 2 + m_offSet.Y);

        // The lead grows with swimmer speed along her heading: at speed 18 facing right (Rot 0) it
        // is a third of the screen width.
        float nageuseSpeed = m_nageuse.m_lastMove.Length();
        Vector2 decalPosSelonNageuse;
        decalPosSelonNageuse.X = nageuseSpeed / 18f * Globals.ScrResX / 3 * (float)Math.Cos(m_nageuse.Rot);
        decalPosSelonNageuse.Y = nageuseSpeed / 18f * Globals.ScrResY / 3 * (float)Math.Sin(m_nageuse.Rot);
        Vector2 camViewPortIdeal = new Vector2(m_nageuse.Pos.X - Globals.ScrResX / 2 + decalPosSelonNageuse.X, m_nageuse.Pos.Y - Globals.ScrResY / 2 + decalPosSelonNageuse.Y);

        // A tenth of the way to the ideal view, at most 5 pixels a frame.
        Vector2 pos = new Vector2(
            camViewPortPosWithoutDecal.X + MathH.clamp((camViewPortIdeal.X - camViewPortPosWithoutDecal.X) * 0.1f, -5, 5),
            camViewPortPosWithoutDecal.Y + MathH.clamp((camViewPortIdeal.Y - camViewPortPosWithoutDecal.Y) * 0.1f, -5, 5));

        // While diving the horizontal view is pinned and no edge clamp applies, so the view may
        // sit above the level top (negative Y).
        if (m_isStillDiving)
        {
            pos.X = m_fixedXWhileDiving;
        }
        else
        {
            pos.X = MathH.clamp(pos.X, 0, m_levelDescription.level.Width * Globals.ScrResX - Globals.ScrResX);
            pos.Y = MathH.clamp(pos.Y, 0, m_levelDescription.level.Depth * Globals.ScrResY - Globals.ScrResY);
        }

        // The offset is stored back from the clamped position so the next frame starts from where
        // the camera actually ended up.
        m_offSet.X = pos.X - (m_nageuse.Pos.X - Globals.ScrResX / 2);
        m_offSet.Y = pos.Y - (m_nageuse.Pos.Y - Globals.ScrResY / 2);

        Rectangle viewPort = new Rectangle((int)pos.X, (int)pos.Y, Globals.ScrResX, Globals.ScrResY);
        if (viewPort.Y >= 0)
        {
            m_isStillDiving = false;
        }

        return new CameraInfo(viewPort, 1.0f);
    }
}

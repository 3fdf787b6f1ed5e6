/*
 * Moves a point up by 0.5 each Update while adding a sine sway to X, and returns the new position.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

public class BullePathing : IBullePathing
{
    private Vector2 m_pos;
    private int m_tick;

    public BullePathing(Vector2 pos)
    {
        m_pos = pos;
    }

    public Vector2 Update()
    {
        m_pos.Y -= 0.5f;
        m_tick++;
        m_pos.X += 3 * (float) Math.Sin((double) (m_tick / 5f));
        return m_pos;
    }

   
}

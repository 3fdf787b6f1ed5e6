/*
 * Holds the fixed rotation origin read through RotCenter, and builds each Nageuse by passing
 * itself, the start position, angle, controlling player and level number, plus the constant 6.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

/// <summary>
/// Description statique d'une nageuse.
/// </summary>
public class NageuseDescription
{
    private Vector2 m_rotCenter;

    public NageuseDescription()
    {
        m_rotCenter = new Vector2(35, 27);
    }

    /// <summary>
    /// Creation d'une nageuse.
    /// </summary>
    public Nageuse createNageuse(Vector2 pos,float angle,PlayerIndex controllingPlayer,int levelNum)
    {
        return new Nageuse(this, pos, angle, 6, controllingPlayer, levelNum);
    }

    public Vector2 RotCenter
    {
        get { return m_rotCenter; }
    }
}

/*
 * A circle value that pairs a center position with a radius, both set by the constructor.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;


public struct Cercle
{
    public Vector2 pos;
    public float radius;

    public Cercle(Vector2 pos, float radius)
    {
        this.pos = pos;
        this.radius = radius;
    }
}

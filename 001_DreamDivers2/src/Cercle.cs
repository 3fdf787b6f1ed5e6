/*
 * A circle as a center position and radius, copied by value.
 */
using Microsoft.Xna.Framework;

#pragma warning disable 1591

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

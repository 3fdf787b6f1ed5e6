/*
 * Pathing whose Update returns a Vector2 each time it is called.
 */
using Microsoft.Xna.Framework;

public interface IBullePathing
{
    Vector2 Update();
}

/*
 * Creates an IBullePathing for a given Vector2 pos.
 */
using Microsoft.Xna.Framework;

public interface IBullePathingDescription
{
    IBullePathing CreateBullePathing(Vector2 pos);
}

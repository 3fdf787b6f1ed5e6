/*
 * Factory that gives each caller a new BullePathing, started at the position passed in.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

public class BullePathingDescription : IBullePathingDescription
{
    public IBullePathing CreateBullePathing(Vector2 pos)
    {
        // Each call constructs a separate object; this factory keeps no state of its own.
        return new BullePathing(pos);
    }
}

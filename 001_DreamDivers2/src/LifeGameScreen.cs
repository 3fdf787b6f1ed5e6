using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

/// <summary>
/// Factory for bubble paths. Each call builds a new path starting at the given position.
/// </summary>
public interface IBullePathingDescription
{
    IBullePathing CreateBullePathing(Vector2 pos);
}

public class BullePathingDescription : IBullePathingDescription
{
    public IBullePathing CreateBullePathing(Vector2 pos)
    {
        return new BullePathing(pos);
    }
}

/*
 * Bundles what is needed to spawn bubbles: BulleDescription holds a texture, a scale and a pathing
 * description and passes itself to each Bulle it creates, while BullePathingDescription makes a
 * new BullePathing at a given start position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


public class BullePathingDescription : IBullePathingDescription
{
    public BullePathingDescription()
        : base()
    {
    }
    public IBullePathing CreateBullePathing(Vector2 pos)
    {
        return new BullePathing(pos);
    }
}

public class BulleDescription
{
    public Texture2D tex;
    public float scaling;
    public IBullePathingDescription pathingDescription;
    public Vector2 rotCenter;
    public BulleDescription(Texture2D tex, float scaling, IBullePathingDescription pathingDescription)
    {
        this.tex = tex;
        this.scaling = scaling;
        this.pathingDescription = pathingDescription;
        // Every description uses the fixed rotation center (52, 52).
        this.rotCenter = new Vector2(52f, 52f);
    }

    public Bulle CreateBulle(Vector2 pos, float speedValue)
    {
        return new Bulle(this, pos, speedValue);
    }
}

/*
 * Octopus obstacle built from a single row point. It registers a 26-pixel-radius collision circle
 * at that point. When the swimmer touches it, the current level is lost.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class GameItem_Octopus : GameItem
{
    private Vector2 pos;
    private int count;
    private GameImage giOctopus;
    private DBXRow_Octopus m_row;
    private GameItem_Octopus(DBXRow_Octopus row)
    {
        m_row = row;
    }

    public override GameItem[] Clone()
    {
        return GameItem_Octopus.Load(this.m_row);
    }

    /// <summary>
    /// Builds a single octopus item from the row. Clone calls this with the saved row.
    /// </summary>
    public static GameItem[] Load(DBXRow_Octopus row)
    {
        GameItem_Octopus i = new GameItem_Octopus(row);

        i.tag = row.giTag;

        i.points.Add(row.point);
        i.giOctopus = XNAGame.Inst.GameData.tilesets["char"]["octopus"];

        i.pos.X = i.points[0].point.X;
        i.pos.Y = i.points[0].point.Y;

        return new GameItem[] { i };
    }

    public override GameItemType ItemType()
    {
        return GameItemType.Octopus;
    }

    public override void registerForCollision(CollisionManager collisionManager)
    {
        // The circle's centre is pos, the same position the sprite is drawn at.
        collisionManager.AddGICercleCol(new Cercle(pos, 26f));
    }


    public override void HandleNageuseCollision(CollisionManager collisionManager)
    {
        // Any swimmer collision with this circle ends the current level as a loss.
        XNAGame.Inst.CurrentLevel.Lose();
    }

    public override void Update()
    {
        count++;
    }
    public override void Draw(CameraInfo cameraInfo)
    {
        Vector2 drawPos = new Vector2(pos.X - cameraInfo.Viewport.Left, pos.Y - cameraInfo.Viewport.Top);
        // The sprite is drawn unrotated, with rotCenter as its anchor.
        XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, drawPos, giOctopus.srcRect, Color.White, 0, giOctopus.rotCenter, new Vector2(1, 1), SpriteEffects.None, 0f);
    }
}

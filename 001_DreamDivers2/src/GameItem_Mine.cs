/*
 * A mine that bobs up and down around its loaded point and makes the current level lose with an
 * obstacle death when HandleNageuseCollision is called. Load builds it from a data row,
 * registerForCollision adds a circle around its position, Update advances the bob, and Draw4 draws
 * it relative to the camera.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class GameItem_Mine : GameItem
{

    private int count;

    private Vector2 pos;

    private GameImage giMine;

    /// <summary>
    /// The row is kept so Clone can build a fresh mine from the same data, with count back at zero.
    /// </summary>
    DBXRow_Mine m_row;
    private GameItem_Mine(DBXRow_Mine row)
    {
        m_row = row;
    }

    public override GameItem[] Clone()
    {
        return GameItem_Mine.Load(m_row);
    }

    public static GameItem[] Load(DBXRow_Mine row)
    {
        GameItem_Mine result = new GameItem_Mine(row);
        result.tag = row.giTag;
        result.points.Add(row.point);
        result.giMine = XNAGame.Inst.GameData.tilesets["char"]["mine"];
        // pos starts at the loaded point, and Update rewrites only its Y.
        result.pos.X = result.points[0].point.X;
        result.pos.Y = result.points[0].point.Y;
        return GameItem.OneToArray(result);
    }
    public override GameItemType ItemType()
    {
        return GameItemType.Mine;
    }
    public override void registerForCollision(CollisionManager collisionManager)
    {
        // The circle has radius 26. pos is a Vector2 struct passed by value, so the circle keeps
        // the position from the moment of registration.
        collisionManager.AddGICercleCol(new Cercle(pos, 26), this.m_idxOf);
    }
    public override void HandleNageuseCollision(CollisionManager collisionManager, int tag)
    {
        XNAGame.Inst.CurrentLevel.Lose(DeathMockScreen.DeathType.Obstacle);
    }
    public override void Update()
    {
        this.count++;
        // The offset is 5 times sin(count/30), so it stays within plus or minus 5 and repeats
        // about every 188 updates. At count 47 it is about +5.
        this.pos.Y = base.points[0].point.Y + 5f * (float)Math.Sin((double)((float)this.count / 30f));
    }
    public override void Draw4(CameraInfo cameraInfo)
    {
        Vector2 vector = new Vector2(this.pos.X - cameraInfo.Viewport.Left, this.pos.Y - cameraInfo.Viewport.Top);
        // The image's rotCenter is used as the origin, drawn at scale 1 with no rotation.
        XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, vector, new Microsoft.Xna.Framework.Rectangle?(this.giMine.srcRect), Color.White, 0f, this.giMine.rotCenter, new Vector2(1f, 1f), SpriteEffects.None, 0f);
    }
}

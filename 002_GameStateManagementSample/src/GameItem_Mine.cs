/*
 * Places a mine at one point from a DBXRow_Mine, and touching it ends the level. Load copies the
 * tag and point and looks up the "mine" image. Update bobs the sprite vertically around the stored
 * point, and the collision circle is built from the position at the time of registration.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
public class GameItem_Mine : GameItem
{
    private int count = 0;
    private Vector2 pos;
    private GameImage giMine;

    private GameItem_Mine(DBXRow_Mine row)
    {
        m_row = row;
    }

    private DBXRow_Mine m_row;

    public override GameItem[] Clone()
    {
        return Load(m_row);
    }

    //on charge les points et la tag.
    public static GameItem[] Load(DBXRow_Mine row)
    {
        GameItem_Mine it = new GameItem_Mine(row);

        it.tag = row.giTag;
       it.points.Add(row.point);

       it.giMine = XNAGame.Inst.GameData.tilesets["char"]["mine"];

       it.pos.X = it.points[0].point.X;
       it.pos.Y = it.points[0].point.Y;

        return GameItem.OneToArray(it);
    }

    public override GameItemType ItemType()
    {
        return GameItemType.Mine;
    }

    public override void registerForCollision(CollisionManager collisionManager)
    {
        // Fixed 26 px radius, independent of the image size.
        collisionManager.AddGICercleCol(new Cercle(pos, (float)(26)));
    }

    public override void HandleNageuseCollision(CollisionManager collisionManager)
    {
        XNAGame.Inst.CurrentLevel.Lose();
    }


    public override void Update()
    {
        count++;
        // Computed from the stored point each frame, so Y stays within 5 px of it; one full bob
        // takes about 188 frames (2π·30).
        pos.Y = points[0].point.Y + 5 * (float)Math.Sin((float)count / 30);
    }

    public override void Draw(CameraInfo cameraInfo)
    {
        Vector2 screenPos = new Vector2(pos.X - cameraInfo.Viewport.Left, pos.Y - cameraInfo.Viewport.Top);

        XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, screenPos, giMine.srcRect, Color.White,
            0, giMine.rotCenter, new Vector2(1f, 1f), SpriteEffects.None, 0);
    }
}

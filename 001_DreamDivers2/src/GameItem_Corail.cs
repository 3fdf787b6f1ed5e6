/*
 * Builds a static obstacle from one DBXRow_Corail: Load copies the tag and points, sets the
 * position from the first point and the rotation from the offset to the second, and fetches the
 * corail image. It registers a circle of radius 65 there, and HandleNageuseCollision makes the
 * current level lose with an Obstacle death. Only Draw4 draws it.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

public class GameItem_Corail : GameItem
{
    private int count;
    private Vector2 pos;
    private GameImage giCorail;
    private float m_rotRad;
    private DBXRow_Corail m_row;

    /// <summary>
    /// Private so items are made through Load; only draw pass 4 is enabled, and collision is on.
    /// </summary>
    private GameItem_Corail(DBXRow_Corail row)
    {
        this.m_row = row;
        this.canDraw1 = false;
        this.canDraw2 = false;
        this.canDraw3 = false;
        this.canDraw4 = true;
        this.canDraw5 = false;
        this.canDraw6 = false;
        this.canDraw7 = false;
        this.canDraw8 = false;
        this.canDraw9 = false;
        this.canDraw10 = false;
        this.canCollide = true;
    }

    /// <summary>
    /// Rebuilds from the stored row instead of copying fields, so the clone repeats the work of
    /// Load.
    /// </summary>
    public override GameItem[] Clone()
    {
        return Load(this.m_row);
    }

    public static GameItem[] Load(DBXRow_Corail row)
    {
        GameItem_Corail res = new GameItem_Corail(row);
        res.tag = row.giTag;
        res.points.AddRange(row.points);
        res.giCorail = XNAGame.Inst.GameData.tilesets["char"]["corail"];
        // With no points pos stays at (0, 0); with fewer than two, the rotation stays 0.
        if (res.points.Count > 0) {
            res.pos.X = res.points[0].point.X;
            res.pos.Y = res.points[0].point.Y;
        }
        if (res.points.Count >= 2) {
            res.m_rotRad = MathH.DistanceToRadiant((res.points[1].point.X - res.points[0].point.X), (res.points[1].point.Y - res.points[0].point.Y));
        }
        return OneToArray(res);
    }

    public override GameItemType ItemType()
    {
        return GameItemType.Corail;
    }

    public override void registerForCollision(CollisionManager collisionManager)
    {
        collisionManager.AddGICercleCol(new Cercle(this.pos, 65f), this.m_idxOf);
    }

    public override void HandleNageuseCollision(CollisionManager collisionManager, int tag)
    {
        XNAGame.Inst.CurrentLevel.Lose(DeathMockScreen.DeathType.Obstacle);
    }

    public override void Update()
    {
    }

    //Gestion du placement des corails
    public override void Draw4(CameraInfo cameraInfo)
    {
        Vector2 posOnScreen = new Vector2(pos.X - cameraInfo.Viewport.Left, pos.Y - cameraInfo.Viewport.Top);
        // Example: pos.X 1500 with viewport Left 200 gives 1300, inside the -120 to 1400 range, so
        // it is drawn.
        if (posOnScreen.X > -120 && posOnScreen.X < 1400 && posOnScreen.Y > -120 && posOnScreen.Y < 840)
        {
            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, posOnScreen, giCorail.srcRect, Color.White, m_rotRad, giCorail.rotCenter, new Vector2(1, 1), SpriteEffects.None, 0);
        }
    }
}

/*
 * Seaweed item: it is placed at its row's first point, rotated by the direction toward the second
 * point, and drawn from the shared sprite sheet. It registers no collision and does not change on
 * Update.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class GameItem_Algue : GameItem
{
    private Vector2 pos;
    private float m_rotRad;
    private int count;
    private GameImage giAlgue;
    private DBXRow_Algue m_row;
    private GameItem_Algue(DBXRow_Algue row)
    {
        m_row = row;
    }

    public override GameItem[] Clone()
    {
        return GameItem_Algue.Load(this.m_row);
    }

    /// <summary>
    /// Clone calls this again with the stored row, so each call builds a new item from the same
    /// data.
    /// </summary>
    public static GameItem[] Load(DBXRow_Algue row)
    {
        GameItem_Algue i = new GameItem_Algue(row);

        i.tag = row.giTag;

        i.points.AddRange(row.points);

        i.giAlgue = XNAGame.Inst.GameData.tilesets["char"]["algue"];

        // A row with no points makes points[0] throw.
        i.pos.X = i.points[0].point.X;
        i.pos.Y = i.points[0].point.Y;

        // With one point the rotation stays 0. For points (100,200) and (110,200), the offset
        // passed is (10,0).
        if (i.points.Count >=2)    
            i.m_rotRad = MathH.DistanceToRadiant(i.points[1].point.X - i.points[0].point.X, i.points[1].point.Y - i.points[0].point.Y);

        return new GameItem[] { i };
    }

    public override GameItemType ItemType()
    {
        return GameItemType.Algue;
    }

    public override void registerForCollision(CollisionManager collisionManager)
    {
    }

    public override void HandleNageuseCollision(CollisionManager collisionManager)
    {
    }

    public override void Update()
    {
    }
    public override void Draw(CameraInfo cameraInfo)
    {
        // Subtracting the viewport's top-left turns world coordinates into screen coordinates.
        Vector2 drawPos = new Vector2(pos.X - cameraInfo.Viewport.Left, pos.Y - cameraInfo.Viewport.Top);
        // The sprite rotates m_rotRad around the image's rotCenter, which is also the point placed
        // at drawPos.
        XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, drawPos, giAlgue.srcRect, Color.White, m_rotRad, giAlgue.rotCenter, new Vector2(1, 1), SpriteEffects.None, 0f);
    }
}

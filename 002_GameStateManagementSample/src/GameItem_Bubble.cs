/*
 * Places a bubble sprite at one point from a DBXRow_Bubble and gives the swimmer a speed boost on
 * contact. Load creates the item, copies the tag and point, looks up the "bulle" image and sets
 * the start position; Clone reloads from the kept row to get a fresh copy. Each Update sways the
 * bubble sideways, and the collision handler reacts and then clears exists.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
public class GameItem_Bubble : GameItem
{
    private int count = 0;
    private Vector2 pos;
    private GameImage giBubble;

    private GameItem_Bubble(DBXRow_Bubble row)
    {
        m_row = row;
    }

    /// <summary>
    /// Kept so Clone can rebuild the item from the same row.
    /// </summary>
    private DBXRow_Bubble m_row;

    public override GameItem[] Clone()
    {
        return Load(m_row);
    }

    //on charge les points et la tag.
    public static GameItem[] Load(DBXRow_Bubble row)
    {
        GameItem_Bubble it = new GameItem_Bubble(row);

        it.tag = row.giTag;
        it.points.Add(row.point);

        it.giBubble = XNAGame.Inst.GameData.tilesets["char"]["bulle"];

        it.pos.X = it.points[0].point.X;
        it.pos.Y = it.points[0].point.Y;

        return GameItem.OneToArray(it);
    }

    public override GameItemType ItemType()
    {
        return GameItemType.Bubble;
    }

    public override void registerForCollision(CollisionManager collisionManager)
    {
        // Radius is half the sprite width, e.g. 24 for a 48 px wide image.
        collisionManager.AddGICercleCol(new Cercle(pos, giBubble.srcRect.Width / 2f));
    }

    /// <summary>
    /// A hit by the hands is handled the same as a body hit.
    /// </summary>
    public override void HandleNageuseMainsCollision(CollisionManager collisionManager)
    {
        HandleNageuseCollision(collisionManager);
    }

    public override void HandleNageuseCollision(CollisionManager collisionManager)
    {
        // Only the sound depends on exists; the vibration and the speed gain below run on every
        // call.
        if(exists)
        XNAGame.Inst.PlaySound("bigBubble");

        float DIST_FORCE = 1;
        float ANGLE_FORCE = 1;

        // 0.8 already lies inside [0.3, 1], so both motors get 0.8.
        XNAGame.Inst.VibrationLeft = MathH.clamp(0.8f * DIST_FORCE, 0.3f, 1f);
        XNAGame.Inst.VibrationRight = MathH.clamp(0.8f * ANGLE_FORCE, 0.3f, 1f);

        float inc = 15f;
        XNAGame.Inst.CurrentLevel.m_nageuse.IncreaseSpeed(inc, true);

        exists = false;
    }


    public override void Update()
    {
        count++;
        // The sine step is added each frame, so X sways between the start and about 30 px to its
        // right, one cycle every ~31 frames (2π·5).
        pos.X += 3 * (float)Math.Sin((float)count / 5);
    }

    public override void Draw(CameraInfo cameraInfo)
    {
        Vector2 screenPos = new Vector2(pos.X - cameraInfo.Viewport.Left, pos.Y - cameraInfo.Viewport.Top);

        XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, screenPos, giBubble.srcRect, Color.White,
            0, giBubble.rotCenter, new Vector2(1f, 1f), SpriteEffects.None, 0);
    }
}

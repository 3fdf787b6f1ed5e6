/*
 * A rotating starfish hazard: any contact with the swimmer's body or feet calls
 * CurrentLevel.Lose(). Its hit shape is 31 circles computed once into a static table shared by all
 * instances. Each entry holds a polar offset from the pixel (354,391) of the source art plus a
 * radius. registerForCollision rotates every offset by the current angle and places it around
 * m_pos, so the circles turn with the sprite. Update spins the starfish 0.02 rad per update, with
 * the direction chosen by tag. The starting angle comes from the first point's tag as a percentage
 * of a full turn.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class GameItem_Starfish : GameItem
{
    DBXRow_Starfish m_row;
    const float SPEED = 2.0f;
    public GameImage m_gi;
    /// <summary>
    /// Each entry is (X=angle, Y=distance, Z=radius). There are exactly 31 slots: the center, five
    /// rows of six circles, and one last circle in the fifth row. One more getRot/assignment pair
    /// would throw IndexOutOfRangeException.
    /// </summary>
    private static Vector3[] getColision_RotDistRadius()
    {
        Vector3[] vs = new Vector3[31];
        float radius = 0;
        float rot = 0;
        float dist = 0;
        int i = -1;

        //cap
        getRot(354, 391, 91, out radius, out rot, out dist);
        // The first circle sits on the reference pixel itself, at distance 0 and radius 91.
        vs[++i] = new Vector3( rot,dist, radius); 
        //rangée 1
        getRot(456, 352, 36, out radius, out rot, out dist);
        vs[++i] = new Vector3(rot, dist, radius); 
        getRot(510, 339, 28, out radius, out rot, out dist);
        vs[++i] = new Vector3(rot, dist, radius); 
        getRot(555, 328, 28, out radius, out rot, out dist);
        vs[++i] = new Vector3(rot, dist, radius); 
        getRot(603, 314, 23, out radius, out rot, out dist);
        vs[++i] = new Vector3(rot, dist, radius); 
        getRot(644, 308, 23, out radius, out rot, out dist);
        vs[++i] = new Vector3(rot, dist, radius); 
        getRot(689, 293, 23, out radius, out rot, out dist);
        vs[++i] = new Vector3(rot, dist, radius); 

        //rangée 2
        getRot(349, 275, 37, out radius, out rot, out dist);
        vs[++i] = new Vector3(rot, dist, radius);
        getRot(351, 215, 28, out radius, out rot, out dist);
        vs[++i] = new Vector3(rot, dist, radius); 
        getRot(350, 160, 25, out radius, out rot, out dist);
        vs[++i] = new Vector3(rot, dist, radius); 
        getRot(351, 111, 26, out radius, out rot, out dist);
        vs[++i] = new Vector3(rot, dist, radius); 
        getRot(351, 67, 22, out radius, out rot, out dist);
        vs[++i] = new Vector3(rot, dist, radius); 
        getRot(351, 31, 18, out radius, out rot, out dist);
        vs[++i] = new Vector3(rot, dist, radius); 

        //rangée 3
        getRot(243, 343, 36, out radius, out rot, out dist);
        vs[++i] = new Vector3(rot, dist, radius); 
        getRot(188, 320, 31, out radius, out rot, out dist);
        vs[++i] = new Vector3(rot, dist, radius); 
        getRot(137, 304, 24, out radius, out rot, out dist);
        vs[++i] = new Vector3(rot, dist, radius); 
        getRot(96, 287, 25, out radius, out rot, out dist);
        vs[++i] = new Vector3(rot, dist, radius); 
        getRot(55, 273, 23, out radius, out rot, out dist);
        vs[++i] = new Vector3(rot, dist, radius); 
        getRot(26, 263, 22, out radius, out rot, out dist);
        vs[++i] = new Vector3(rot, dist, radius); 
        //rangée 4
        getRot(280, 484, 32, out radius, out rot, out dist);
        vs[++i] = new Vector3(rot, dist, radius); 
        getRot(245, 529, 30, out radius, out rot, out dist);
        vs[++i] = new Vector3(rot, dist, radius); 
        getRot(213, 572, 27, out radius, out rot, out dist);
        vs[++i] = new Vector3(rot, dist, radius); 
        getRot(182, 610, 27, out radius, out rot, out dist);
        vs[++i] = new Vector3(rot, dist, radius); 
        getRot(157, 640, 24, out radius, out rot, out dist);
        vs[++i] = new Vector3(rot, dist, radius); 
        getRot(134, 666, 21, out radius, out rot, out dist);
        vs[++i] = new Vector3(rot, dist, radius); 
        //rangée 5
        getRot(419, 491, 35, out radius, out rot, out dist);
        vs[++i] = new Vector3(rot, dist, radius); 
        getRot(453, 536, 30, out radius, out rot, out dist);
        vs[++i] = new Vector3(rot, dist, radius); 
        getRot(485, 576, 27, out radius, out rot, out dist);
        vs[++i] = new Vector3(rot, dist, radius); 
        getRot(515, 615, 27, out radius, out rot, out dist);
        vs[++i] = new Vector3(rot, dist, radius); 
        getRot(540, 649, 23, out radius, out rot, out dist);
        vs[++i] = new Vector3(rot, dist, radius); 

        getRot(558, 678, 17, out radius, out rot, out dist);
        vs[++i] = new Vector3(rot, dist, radius); 
        return vs;
    }

    /// <summary>
    /// The offset is measured from (354,391). For example, (456,352) gives dx=102 and dy=-39, so
    /// the distance is sqrt(11925), about 109.2.
    /// </summary>
    private static void getRot(int x, int y, int inRadius,out float radius, out float rot, out float dist)
    {
        float dx = (x - 354);
        float dy = (y - 391);
        radius = inRadius;
        dist = (float)Math.Sqrt(dx * dx + dy * dy);
        rot = MathH.DistanceToRadiant(dx, dy);
    }
    /// <summary>
    /// The static initializer runs once for the type, so every starfish shares this table.
    /// </summary>
    static Vector3[] colVecs = getColision_RotDistRadius();
    Vector2 m_pos;
    float m_currentRot;
    private GameItem_Starfish(DBXRow_Starfish row)
    {
        m_row = row;        
        tag = row.giTag;
        m_pos = new Vector2((float)row.points[0].point.X, (float)row.points[0].point.Y);
        m_gi = XNAGame.Inst.GameData.tilesets["char"]["Starfish"];
        // For example, tag 25 gives 0.25·2π = π/2.
        m_currentRot = (row.points[0].tag / 100f) * MathH.PI * 2;

        IsInEverySector = true;
    }

    public override GameItem[] Clone()
    {
        // Position and start angle come again from the row's first point, while tag and points are
        // copied from this instance.
        GameItem_Starfish gi = new GameItem_Starfish(m_row);
        gi.tag = tag;
        gi.points.AddRange(points);
        return OneToArray(gi);
    }

    public static GameItem[] Load(DBXRow_Starfish row)
    {
        return OneToArray(new GameItem_Starfish(row));
    }

    public override GameItemType ItemType()
    {
        return GameItemType.Starfish;
    }

    public override void registerForCollision(CollisionManager collisionManager)
    {
        foreach (Vector3 colCercle in colVecs)
        {
            // An entry with angle a and distance d lands at m_pos + d·(cos(rot+a), sin(rot+a)) and
            // keeps radius Z.
            Cercle realColCercle = new Cercle(new Vector2(m_pos.X + colCercle.Y * (float)Math.Cos(m_currentRot + colCercle.X), m_pos.Y + colCercle.Y * (float)Math.Sin(m_currentRot + colCercle.X)), colCercle.Z);

            collisionManager.AddGICercleCol(realColCercle);
        }
    }
    public override void HandleNageusePiedsCollision(CollisionManager collisionManager)
    {        
        HandleNageuseCollision(collisionManager);
    }
    public override void HandleNageuseCollision(CollisionManager collisionManager)
    {       
        // Every collision routed here loses the level, with no distance check.
        XNAGame.Inst.CurrentLevel.Lose();
    }
    public override void Update()
    {
        // Tag 0 increases the angle, and any other tag decreases it; a full turn takes about 314
        // updates.
        if (tag == 0)
        {
            m_currentRot += 0.02f;
        }
        else { m_currentRot -= 0.02f; }
    }

    public override void Draw(CameraInfo cameraInfo)
    {
        Vector2 pos = new Vector2(m_pos.X - cameraInfo.Viewport.Left, m_pos.Y - cameraInfo.Viewport.Top);
        // The sprite is rotated by the same m_currentRot used for the collision circles.
        XNAGame.Inst.sb.Draw(
            XNAGame.Inst.GameData.mainTex,
            pos, 
            m_gi.srcRect,
            Color.White, m_currentRot, m_gi.rotCenter,
            new Vector2(1, 1),
            SpriteEffects.None, 0.0f);
    }
}

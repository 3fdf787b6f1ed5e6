/*
 * Runs the per-frame circle collision pass between the swimmer and the game items of one sector.
 * It can also draw every circle involved. Each pass empties a buffer of 10000 slots and asks each
 * existing item in the sector's Collide list to register with this manager, which an item can do
 * by calling AddGICercleCol. Every buffered circle is then tested against the swimmer's body, hand
 * and foot circles, and the matching handler is called on the owning item. DrawColCircles reads
 * the buffer left by the latest ManageCollisions call, so it shows what that pass tested.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class CollisionManager
{
    /// <summary>
    /// One registered collision circle: its shape, the index of the owning item in the level's
    /// gameItems array, and a tag passed back to that item's handler so an item with several
    /// circles can tell which one was hit.
    /// </summary>
    private struct CercleCol
    {
        public Cercle cercle;
        public int parentGIIndex;
        public int tag;
    }
    CercleCol[] m_cerclesCols = new CercleCol[10000];
    int m_cerclesColsCount = 0;

    int[] m_flaggedForRemoval = new int[10000];
    int m_flaggedForRemovalCount = 0;

    /// <summary>
    /// Loop index kept as a field, so while an item's handler runs it holds the index of the buffer
    /// entry being handled.
    /// </summary>
    int m_currentGIIdx = 0;

    /// <summary>
    /// Sector coordinates index the level's Collide grid directly, so they must be inside that
    /// grid's bounds.
    /// </summary>
    public void ManageCollisions(int sectorX, int sectorY)
    {
        // Resetting the counts is what empties the buffers; stale slots are overwritten as new
        // circles are appended.
        m_cerclesColsCount = 0;
        m_flaggedForRemovalCount = 0;

        //Then (because for now) we do the cercles collide detection.
        for (m_currentGIIdx = 0; m_currentGIIdx < XNAGame.Inst.CurrentLevel.levelDescription.level.sectors.Collide[sectorX, sectorY].Count; m_currentGIIdx++)
        {
            // Items whose exists flag is false add nothing, so they can't be hit this frame.
            if (XNAGame.Inst.CurrentLevel.levelDescription.level.sectors.Collide[sectorX, sectorY][m_currentGIIdx].exists)
            {
                XNAGame.Inst.CurrentLevel.levelDescription.level.sectors.Collide[sectorX, sectorY][m_currentGIIdx].registerForCollision(this);
            }
        }
        
        // The swimmer's circles are read once, after registration, and reused for every buffered
        // circle.
        Cercle cercleBody = XNAGame.Inst.CurrentLevel.m_nageuse.Cercle();
        Cercle cercleMains = XNAGame.Inst.CurrentLevel.m_nageuse.CercleMains();
        Cercle cerclePieds1 = XNAGame.Inst.CurrentLevel.m_nageuse.CerclePieds1();
        Cercle cerclePieds2;
        Cercle cerclePieds3;
        Cercle cerclePieds4;
        cerclePieds2 = XNAGame.Inst.CurrentLevel.m_nageuse.CerclePieds1();
        cerclePieds3 = XNAGame.Inst.CurrentLevel.m_nageuse.CerclePieds1();
        cerclePieds4 = XNAGame.Inst.CurrentLevel.m_nageuse.CerclePieds1();

        // Only entries appended during this call are tested, because the count was reset at the
        // top.
        for (m_currentGIIdx = 0; m_currentGIIdx < m_cerclesColsCount; m_currentGIIdx++)
        {
            // Body, then hands, then feet: the else-if chain calls at most one handler per circle
            // per frame, and the body wins when several overlap.
            if (MathH.Collides(cercleBody, m_cerclesCols[m_currentGIIdx].cercle))
            {
                XNAGame.Inst.CurrentLevel.levelDescription.level.gameItems[m_cerclesCols[m_currentGIIdx].parentGIIndex].HandleNageuseCollision(this, m_cerclesCols[m_currentGIIdx].tag);
            }
            else if (MathH.Collides(cercleMains, m_cerclesCols[m_currentGIIdx].cercle))
            {
                XNAGame.Inst.CurrentLevel.levelDescription.level.gameItems[m_cerclesCols[m_currentGIIdx].parentGIIndex].HandleNageuseMainsCollision(this, m_cerclesCols[m_currentGIIdx].tag);
            }
            else if (MathH.Collides(cerclePieds1, m_cerclesCols[m_currentGIIdx].cercle))
            {
                XNAGame.Inst.CurrentLevel.levelDescription.level.gameItems[m_cerclesCols[m_currentGIIdx].parentGIIndex].HandleNageusePiedsCollision(this, m_cerclesCols[m_currentGIIdx].tag);
            }
        }
    }
    /// <summary>
    /// Uses the SpriteBatch without calling Begin, so the caller must have begun it; the buffered
    /// circles are drawn first, then the swimmer's.
    /// </summary>
    public void DrawColCircles(CameraInfo ci)
    {
        for (int i = 0; i < m_cerclesColsCount; i++)
        {
            DrawCircle(m_cerclesCols[i],ci);
        }

        Cercle cercleBody = XNAGame.Inst.CurrentLevel.m_nageuse.Cercle();
        Cercle cercleMains = XNAGame.Inst.CurrentLevel.m_nageuse.CercleMains();
        Cercle cerclePieds1 = XNAGame.Inst.CurrentLevel.m_nageuse.CerclePieds1();
        Cercle cerclePieds2;
        Cercle cerclePieds3;
        Cercle cerclePieds4;
        cerclePieds2 = XNAGame.Inst.CurrentLevel.m_nageuse.CerclePieds1();
        cerclePieds3 = XNAGame.Inst.CurrentLevel.m_nageuse.CerclePieds1();
        cerclePieds4 = XNAGame.Inst.CurrentLevel.m_nageuse.CerclePieds1();
        DrawCircle(cercleBody, ci);
        DrawCircle(cercleMains, ci);
        DrawCircle(cerclePieds1, ci);
        DrawCircle(cerclePieds2, ci);
        DrawCircle(cerclePieds3, ci);
        DrawCircle(cerclePieds4, ci);

    }
    void DrawCircle(CercleCol c,CameraInfo ci)
    {
        GameImage gi = XNAGame.Inst.GameData.tilesets["char"]["cercle"];
        // The marker sprite is scaled by radius over 25, so a circle of radius 50 is drawn at
        // scale 2.
        float scale = c.cercle.radius / 25;

        // World position minus the viewport origin gives the screen position, and the sprite's
        // rotCenter is placed on that point.
        XNAGame.Inst.sb.Draw(
            XNAGame.Inst.GameData.mainTex,
            new Vector2(c.cercle.pos.X - ci.Viewport.X, c.cercle.pos.Y - ci.Viewport.Y),
            gi.srcRect,
            Color.White,
            0,
            gi.rotCenter,
            new Vector2(scale, scale),
            SpriteEffects.None,
            0f
            );
    }

    void DrawCircle(Cercle c, CameraInfo ci)
    {
        GameImage gi = XNAGame.Inst.GameData.tilesets["char"]["cercle"];
        float scale = c.radius / 25;

        XNAGame.Inst.sb.Draw(
            XNAGame.Inst.GameData.mainTex,
            new Vector2(c.pos.X - ci.Viewport.X, c.pos.Y - ci.Viewport.Y),
            gi.srcRect,
            Color.White,
            0,
            gi.rotCenter,
            new Vector2(scale, scale),
            SpriteEffects.None,
            0f
            );
    }
    /// <summary>
    /// Appends without writing the tag field, and does no bounds check against the 10000 slots.
    /// </summary>
    public void AddGICercleCol(Cercle cercle, int idxOf) //GameItemIndex
    {
        m_cerclesCols[m_cerclesColsCount].cercle = cercle;
        m_cerclesCols[m_cerclesColsCount].parentGIIndex = idxOf;
        m_cerclesColsCount++;
    }
    /// <summary>
    /// Same as the overload above, but also stores the tag that the collision handler later
    /// receives.
    /// </summary>
    public void AddGICercleCol(Cercle cercle, int idxOf,int tag)
    {
        m_cerclesCols[m_cerclesColsCount].cercle = cercle;
        m_cerclesCols[m_cerclesColsCount].parentGIIndex = idxOf;
        m_cerclesCols[m_cerclesColsCount].tag = tag;
        m_cerclesColsCount++;
    }




}

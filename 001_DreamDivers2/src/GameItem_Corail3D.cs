/*
 * Places a decorative coral cluster drawn as up to seven stacked copies of one spot, each on its
 * own draw layer with its own random coral sprite, rotation, parallax shift and darkness, so the
 * cluster seems to have depth. The constructor rolls which layers survive, picks sprites and
 * angles, and takes the position from the row's first point. Each DrawN override then passes its
 * layer's constants to DrawInternal. Only the layer-4 copy takes part in collisions: it registers
 * a circle and ends the level on contact.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

public class GameItem_Corail3D : GameItem
{
    /// <summary>
    /// Parallax factors per layer: DrawInternal moves a copy this fraction of the way from the
    /// coral toward the camera center. Positive values make a layer trail the camera like a distant
    /// one, and negative values push it out like a near one. f4 is zero, so layer 4 is drawn
    /// exactly where it collides.
    /// </summary>
    const float f1 = 0.15f;
    const float f2 = 0.1f;
    const float f3 = 0.05f;
    const float f4 = 0.00f;
    const float f5 = -0.05f;
    const float f6 = -0.1f;
    const float f7 = -0.15f;

    /// <summary>
    /// Gray levels per layer, used as the R, G and B of the tint with alpha 1. Layer 1 at 0.2 is
    /// drawn darkest and layer 7 untinted.
    /// </summary>
    const float a1 = 0.2f;
    const float a2 = 0.4f;
    const float a3 = 0.55f;
    const float a4 = 0.85f;
    const float a5 = 0.9f;
    const float a6 = 0.95f;
    const float a7 = 1f;

    int count;
    /// <summary>
    /// Shared anchor for every layer copy and for the collision circle, taken from the row's first
    /// point.
    /// </summary>
    Vector2 pos;

    GameImage giImage3D1;
    GameImage giImage3D2;
    GameImage giImage3D3;
    GameImage giImage3D4;
    GameImage giImage3D5;
    GameImage giImage3D6;
    GameImage giImage3D7;

    float m_rotRad;

    public DBXRow_RotableImage m_row;

    /// <summary>
    /// Per-layer sprite angles in radians; they stay 0 unless the row has at least two points.
    /// </summary>
    float m_rotRad1;
    float m_rotRad2;
    float m_rotRad3;
    float m_rotRad4;
    float m_rotRad5;
    float m_rotRad6;
    float m_rotRad7;

    public GameItem_Corail3D(DBXRow_RotableImage row)
    {
        m_row = row;

        // Only layer 4 can be hit, so it alone decides whether the coral collides.
        this.canCollide = m_row.drawLayer4;
        // Each enabled layer except 4 is kept only with the given probability, and the result is
        // written back into the shared row, so later reads of m_row see the rolled flags. Layer 4
        // is never rolled, so a coral that collides always shows the layer it collides on.
        if (m_row.drawLayer1)
        {
            m_row.drawLayer1 = MathH.RandomBool(.6f);
        }
        if (m_row.drawLayer2)
        {
            m_row.drawLayer2 = MathH.RandomBool(a2);
        }
        if (m_row.drawLayer3)
        {
            m_row.drawLayer3 = MathH.RandomBool(a2);
        }
        if (m_row.drawLayer5)
        {
            m_row.drawLayer5 = MathH.RandomBool(a5);
        }
        if (m_row.drawLayer6)
        {
            m_row.drawLayer6 = MathH.RandomBool(.7f);
        }
        if (m_row.drawLayer7)
        {
            m_row.drawLayer7 = MathH.RandomBool(.5f);
        }

        // The canDraw flags mirror the rolled layers; layers 8 to 10 are switched off for this
        // item.
        this.canDraw1 = m_row.drawLayer1;
        this.canDraw2 = m_row.drawLayer2;
        this.canDraw3 = m_row.drawLayer3;
        this.canDraw4 = m_row.drawLayer4;
        this.canDraw5 = m_row.drawLayer5;
        this.canDraw6 = m_row.drawLayer6;
        this.canDraw7 = m_row.drawLayer7;
        this.canDraw8 = false;
        this.canDraw9 = false;
        this.canDraw10 = false;

        // Sprites are picked only for the layers that survived; the others stay null, and each
        // DrawN checks the same flag before using its image.
        if (m_row.drawLayer1) giImage3D1 = getRndGI();
        if (m_row.drawLayer2) giImage3D2 = getRndGI();
        if (m_row.drawLayer3) giImage3D3 = getRndGI();
        if (m_row.drawLayer4) giImage3D4 = getRndGI();
        if (m_row.drawLayer5) giImage3D5 = getRndGI();
        if (m_row.drawLayer6) giImage3D6 = getRndGI();
        if (m_row.drawLayer7) giImage3D7 = getRndGI();

        this.tag = row.giTag;
        // At least one point is required, since the position is read from points[0].
        this.points.AddRange(row.points);
        this.pos.X = this.points[0].point.X;
        this.pos.Y = this.points[0].point.Y;

        if (this.points.Count >= 2)
        {
            // (int)(PI * 200) is 628 and RandomInt excludes its upper bound, so each angle is a
            // multiple of 0.01 from 0 to 6.27 rad, just under one full turn.
            m_rotRad = ((float)(MathH.RandomInt(0, (int)(MathH.PI * 200))) / 100f);
            m_rotRad1 = ((float)(MathH.RandomInt(0, (int)(MathH.PI * 200))) / 100f);
            m_rotRad2 = ((float)(MathH.RandomInt(0, (int)(MathH.PI * 200))) / 100f);
            m_rotRad3 = ((float)(MathH.RandomInt(0, (int)(MathH.PI * 200))) / 100f);
            m_rotRad4 = ((float)(MathH.RandomInt(0, (int)(MathH.PI * 200))) / 100f);
            m_rotRad5 = ((float)(MathH.RandomInt(0, (int)(MathH.PI * 200))) / 100f);
            m_rotRad6 = ((float)(MathH.RandomInt(0, (int)(MathH.PI * 200))) / 100f);
            m_rotRad7 = ((float)(MathH.RandomInt(0, (int)(MathH.PI * 200))) / 100f);
        }
    }

    public override GameItem[] Clone()
    {
        return GameItem_RotableImage.Load(m_row);
    }

    /// <summary>
    /// RandomInt(0, 6) yields 0 to 5, so each of the six coral sprites is equally likely; 5 falls
    /// through to the last return.
    /// </summary>
    private GameImage getRndGI()
    {
        int rndVal = MathH.RandomInt(0, 6);

        if (rndVal == 0)
        {
            return XNAGame.Inst.GameData.tilesets["char"]["Corail_Rose"];
        }
        if (rndVal == 1)
        {
            return XNAGame.Inst.GameData.tilesets["char"]["Corail_Bleu"];
        }
        if (rndVal == 2)
        {
            return XNAGame.Inst.GameData.tilesets["char"]["Corail_Orange"];
        }
        if (rndVal == 3)
        {
            return XNAGame.Inst.GameData.tilesets["char"]["Corail_Rose2"];
        }
        if (rndVal == 4)
        {
            return XNAGame.Inst.GameData.tilesets["char"]["Corail_Bleu2"];
        }

        return XNAGame.Inst.GameData.tilesets["char"]["Corail_Orange2"];
    }

    public override GameItemType ItemType()
    {
        return GameItemType.RotableImage;
    }

    /// <summary>
    /// Registers one circle of radius 50 at the anchor, and only when layer 4 is shown; the other
    /// layers are scenery only.
    /// </summary>
    public override void registerForCollision(CollisionManager collisionManager)
    {
        if (m_row.drawLayer4)
        {
            collisionManager.AddGICercleCol(new Cercle(pos, 50f), m_idxOf);
        }
    }

    /// <summary>
    /// Any contact reported for this item, whatever the tag, ends the level with an obstacle death,
    /// as long as layer 4 is shown.
    /// </summary>
    public override void HandleNageuseCollision(CollisionManager collisionManager, int tag)
    {
        if (m_row.drawLayer4)
        {
            XNAGame.Inst.CurrentLevel.Lose(DeathMockScreen.DeathType.Obstacle);
        }
    }

    public override void Update()
    {
    }

    /// <summary>
    /// Converts the world anchor to screen space with the layer's parallax shift, then draws the
    /// sprite around its rotation center. Example: with the camera center 200 px right of the coral
    /// and f = 0.15, the sprite shifts 30 px right before the viewport offset is subtracted.
    /// </summary>
    private void DrawInternal(CameraInfo cameraInfo, GameImage gi, float f, float a, float scale, float rotRad)
    {
        float dx = (cameraInfo.center.X - pos.X) * f;
        float dy = (cameraInfo.center.Y - pos.Y) * f;

        Vector2 rescPos = new Vector2(
            dx + pos.X - cameraInfo.Viewport.Left,
            dy + pos.Y - cameraInfo.Viewport.Top);        

        // Culls against a 1280 by 720 screen with a 200 px margin, so large or rotated sprites
        // near the edge are still drawn.
        if (rescPos.X > -200f && rescPos.X < 1280f + 200f && rescPos.Y > -200f && rescPos.Y < 720f + 200f)
        {
            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex,
                rescPos,
                gi.srcRect,
                new Color(a, a, a, 1f),
                rotRad,
                gi.rotCenter,
                new Vector2(scale, scale), SpriteEffects.None, 0f);
        }
    }

    /// <summary>
    /// Each DrawN draws its own copy only if its layer survived the roll, using that layer's
    /// factor, gray level, sprite and angle at scale 1.
    /// </summary>
    public override void Draw1(CameraInfo cameraInfo)
    {
        if (m_row.drawLayer1)
        {
            DrawInternal(cameraInfo, giImage3D1, GameItem_Corail3D.f1, GameItem_Corail3D.a1, 1, m_rotRad1);
        }
    }

    public override void Draw2(CameraInfo cameraInfo)
    {
        if (m_row.drawLayer2)
        {
            DrawInternal(cameraInfo, giImage3D2, GameItem_Corail3D.f2, GameItem_Corail3D.a2, 1, m_rotRad2);
        }
    }

    public override void Draw3(CameraInfo cameraInfo)
    {
        if (m_row.drawLayer3)
        {
            DrawInternal(cameraInfo, giImage3D3, GameItem_Corail3D.f3, GameItem_Corail3D.a3, 1, m_rotRad3);
        }
    }

    public override void Draw4(CameraInfo cameraInfo)
    {
        if (m_row.drawLayer4)
        {
            DrawInternal(cameraInfo, giImage3D4, GameItem_Corail3D.f4, GameItem_Corail3D.a4, 1, m_rotRad4);
        }
    }

    public override void Draw5(CameraInfo cameraInfo)
    {
        if (m_row.drawLayer5)
        {
            DrawInternal(cameraInfo, giImage3D5, GameItem_Corail3D.f5, GameItem_Corail3D.a5, 1, m_rotRad5);
        }
    }

    public override void Draw6(CameraInfo cameraInfo)
    {
        if (m_row.drawLayer6)
        {
            DrawInternal(cameraInfo, giImage3D6, GameItem_Corail3D.f6, GameItem_Corail3D.a6, 1, m_rotRad6);
        }
    }

    public override void Draw7(CameraInfo cameraInfo)
    {
        if (m_row.drawLayer7)
        {
            DrawInternal(cameraInfo, giImage3D7, GameItem_Corail3D.f7, GameItem_Corail3D.a7, 1, m_rotRad7);
        }      
    }    
}

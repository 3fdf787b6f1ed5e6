/*
 * Draws a coral ball as a parallax sprite on one of up to ten depth layers. Each DrawN call passes
 * a fixed parallax factor, brightness and scale to DrawInternal, which offsets the sprite from its
 * anchor toward or away from the camera centre and draws it without rotation. The constructor
 * forces the layer flags so that, of layers 4 to 7, only layer 5 is drawn. It also marks the item
 * as drawable only on layer 5 and as never colliding.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;



public class GameItem_CorailBoule : GameItem
{
    #region Constants

    /// <summary>
    /// Parallax factor per layer: a positive value pulls the sprite toward the camera centre, a
    /// negative one pushes it away, and 0 leaves it fixed in the world.
    /// </summary>
    private const float f1 = 0.075f;
    private const float f2 = 0.05f;
    private const float f3 = 0.025f;
    private const float f4 = 0.010f;
    private const float f5 = -0.000f;
    private const float f6 = -0.025f;
    private const float f7 = -0.05f;
    private const float f8 = -0.15f;
    private const float f9 = -0.3f;
    private const float f0 = -0.6f;


    #endregion

    private int count;
    private Vector2 pos;
    private GameImage gi;
    public DBXRow_RotableImage m_row;

    public GameItem_CorailBoule(DBXRow_RotableImage row)
    {
        m_row = row;

        // These writes change the row object that was passed in, so anything else reading that
        // row, Clone included, sees the new flags.
        m_row.drawLayer4 = false;
        m_row.drawLayer5 = true;
        m_row.drawLayer6 = false;
        m_row.drawLayer7 = false;


        canDraw1 = false;
        canDraw2 = false;
        canDraw3 = false;
        canDraw4 = false;
        canDraw5 = true;
        canDraw6 = false;
        canDraw7 = false;
        canDraw8 = false;
        canDraw9 = false;
        canDraw10 = false;
        canCollide = false;

        
        gi = XNAGame.Inst.GameData.tilesets["char"]["Corail_Boule"];

        tag = row.giTag;

        points.AddRange(row.points);

        // The row must hold at least one point; the first one is the anchor.
        pos.X = points[0].point.X;
        pos.Y = points[0].point.Y;
    }

    public override GameItem[] Clone()
    {

        return GameItem_RotableImage.Load(m_row);

    }

    public override GameItemType ItemType()
    {
        return GameItemType.RotableImage;
    }

    public override void registerForCollision(CollisionManager collisionManager)
    {
    }

    public override void HandleNageuseCollision(CollisionManager collisionManager, int tag)
    {
    }


    public override void Update()
    {

    }

    private void DrawInternal(CameraInfo cameraInfo, GameImage gi,
                              float f, float a, float scale)
    {
        // With center X 1000, pos X 600 and f -0.05, w is -20, so the sprite is drawn at world X
        // 580.
        float w = (cameraInfo.center.X - pos.X) *(f);
        float h = (cameraInfo.center.Y - pos.Y) * (f);

        


        Vector2 p = new Vector2(w + pos.X - cameraInfo.Viewport.Left, h + pos.Y - cameraInfo.Viewport.Top);
        XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, p,
            new Rectangle(gi.srcRect.X, gi.srcRect.Y, gi.srcRect.Width, gi.srcRect.Height),
            new Color(a, a, a, 1f), 0, gi.rotCenter,
            new Vector2(scale, scale), SpriteEffects.None, 0);
    }

    public override void Draw1(CameraInfo cameraInfo)
    {
        if(m_row.drawLayer1)
            DrawInternal(cameraInfo, gi, f1, 0.000f,scale1);
    }

    public override void Draw2(CameraInfo cameraInfo)
    {
        if (m_row.drawLayer2)
            DrawInternal(cameraInfo, gi, 0.05f, 0.05f,scale2);
    }

    public override void Draw3(CameraInfo cameraInfo)
    {
        if (m_row.drawLayer3)
            DrawInternal(cameraInfo, gi, f3, a3,scale3);
    }

    public override void Draw4(CameraInfo cameraInfo)
    {
        if (m_row.drawLayer4)
            DrawInternal(cameraInfo, gi, f4, a4,scale4);
    }

    public override void Draw5(CameraInfo cameraInfo)
    {
        // Layer 5 is drawn with the layer-7 parallax factor and scale, at full brightness.
        if (m_row.drawLayer5)
            DrawInternal(cameraInfo, gi, f7, 1f, scale7);
    }


    public override void Draw6(CameraInfo cameraInfo)
    {
        if (m_row.drawLayer6)
            DrawInternal(cameraInfo, gi, f6, a6, 1f);
    }

    public override void Draw7(CameraInfo cameraInfo)
    {
        if (m_row.drawLayer7)
            DrawInternal(cameraInfo, gi, f7, 1f, scale7);
    }


    public override void Draw8(CameraInfo cameraInfo)
    {
        if (m_row.drawLayer8)
            DrawInternal(cameraInfo, gi, f8, a8, 1f);
    }


    public override void Draw9(CameraInfo cameraInfo)
    {
        if (m_row.drawLayer9)
            DrawInternal(cameraInfo, gi, f9, a9, 1f);
    }


    public override void Draw0(CameraInfo cameraInfo)
    {
        if (m_row.drawLayer0)
            DrawInternal(cameraInfo, gi, f0, a0, 1f);
    }

    // Valeurs octo a 50m
    
    private const float a1 = 0.000f;
    /// <summary>
    /// Brightness per layer, used as the RGB tint with alpha 1; the 0 on layer 1 tints the sprite
    /// black.
    /// </summary>
    private const float a2 = 0.050f;
    private const float a3 = 0.100f;
    private const float a4 = 0.150f;
    private const float a5 = 0.300f;
    private const float a6 = 0.600f;
    private const float a7 = 1.000f;
    private const float a8 = 1.400f;
    private const float a9 = 1.650f;
    private const float a0 = 1.950f;

    
    
    /// <summary>
    /// Scale per layer; the calls for layers 6, 8, 9 and 0 pass 1 directly instead.
    /// </summary>
    private const float scale1 = 0.858f;
    private const float scale2 = 0.896f;
    private const float scale3 = 0.934f;
    private const float scale4 = 0.972f;
    private const float scale5 = 1f;
    private const float scale6 = 1f;
    private const float scale7 = 1.040f;
    private const float scale8 = 1f;
    private const float scale9 = 1f;
    private const float scale0 = 1f;
    
}

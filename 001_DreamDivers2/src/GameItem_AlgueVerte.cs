/*
 * Draws one green-seaweed placement as up to ten copies of one sprite, one per draw layer, each
 * with its own parallax factor, brightness, scale and rotation, so the layers read as depth. The
 * constructor does all the work: it picks the sprite from the row's giTag and places the copies
 * along the angle m_rotRad. It also draws one random value per layer and reuses it for all four of
 * that layer's properties. Each DrawN call passes its layer's stored values to DrawInternal, which
 * shifts the copy toward the camera centre and skips it when far off screen. A hit calls SlowDown
 * on the level's m_nageuse rather than Lose.
 */
using System;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework;
using System.Collections.Generic;


public class GameItem_AlgueVerte : GameItem
{
    /// <summary>
    /// Base parallax factors per layer, from 0.2 for layer 1 down to -0.5 for layer 0; fD scales
    /// the layer's random value, so a value of 0.5 moves the factor by 0.015.
    /// </summary>
    private const float fD = 0.03f;
    private const float f1b = 0.2f;
    private const float f2b = 0.15f;
    private const float f3b = 0.1f;
    private const float f4b = 0.05f;
    private const float f5b = 0.0f;
    private const float f6b = -0.025f;
    private const float f7b = -0.05f;
    private const float f8b = -0.15f;
    private const float f9b = -0.3f;
    private const float f0b = -0.5f;

    /// <summary>
    /// Base brightness per layer, rising from 0.2 for layer 1 to 1.0 for layer 0; aD scales the
    /// layer's random value, so 0.3 adds 0.03.
    /// </summary>
    private const float aD = 0.1f;
    private const float a1b = 0.2f;
    private const float a2b = 0.3f;
    private const float a3b = 0.4f;
    private const float a4b = 0.6f;
    private const float a5b = 0.7f;
    private const float a6b = 0.8f;
    private const float a7b = 0.85f;
    private const float a8b = 0.9f;
    private const float a9b = 0.95f;
    private const float a0b = 1.0f;

    /// <summary>
    /// Base uniform scale per layer: layers 5 to 7 stay at 1.0, while 8, 9 and 0 grow to 1.4, 1.8
    /// and 2.5.
    /// </summary>
    private const float scale1b = 0.84f;
    private const float scale2b = 0.88f;
    private const float scale3b = 0.92f;
    private const float scale4b = 0.96f;
    private const float scale5b = 1.0f;
    private const float scale6b = 1.0f;
    private const float scale7b = 1.0f;
    private const float scale8b = 1.4f;
    private const float scale9b = 1.8f;
    private const float scale0b = 2.5f;

    /// <summary>
    /// Scale change per unit of random value: a value of 0.3 changes a layer's scale by 0.012.
    /// </summary>
    private float scaleD = 0.04f;

    /// <summary>
    /// Rotation change in radians per unit of random value, added to m_rotRad; a value of 0.5 turns
    /// a copy by 0.075 rad.
    /// </summary>
    private const float rotRadD = 0.15f;

    /// <summary>
    /// Distances from pos1 along the angle m_rotRad for layers 5 to 0: layers 5 to 7 stay on pos1,
    /// and the negative values put 8, 9 and 0 on the side opposite the direction m_rotRad points.
    /// </summary>
    private const float dPos5 = 0f;
    private const float dPos6 = 0f;
    private const float dPos7 = 0f;
    private const float dPos8 = -180f;
    private const float dPos9 = -250f;
    private const float dPos0 = -350f;

    private int count;

    private Vector2 pos1 = new Vector2();
    private Vector2 pos2 = new Vector2();
    private Vector2 pos3 = new Vector2();
    private Vector2 pos4 = new Vector2();
    private Vector2 pos5 = new Vector2();
    private Vector2 pos6 = new Vector2();
    private Vector2 pos7 = new Vector2(); // only a tool to dupe a bit
    private Vector2 pos8 = new Vector2();
    private Vector2 pos9 = new Vector2();
    private Vector2 pos0 = new Vector2();

    /// <summary>
    /// Sprite chosen in the constructor from the row's giTag and shared by all ten copies.
    /// </summary>
    private GameImage gi;

    /// <summary>
    /// Base angle from which every rotRadN and the offsets of pos5 to pos0 are built.
    /// </summary>
    private float m_rotRad;

    /// <summary>
    /// Row the item was built from; the DrawN methods read its drawLayer flags on every call, and
    /// Clone rebuilds from it.
    /// </summary>
    public DBXRow_RotableImage m_row;

    // stockage variables for perf usage.
    private float f1;
    private float f2;
    private float f3;
    private float f4;
    private float f5;
    private float f6;
    private float f7;
    private float f8;
    private float f9;
    private float f0;
    private float a1;
    private float a2;
    private float a3;
    private float a4;
    private float a5;
    private float a6;
    private float a7;
    private float a8;
    private float a9;
    private float a0;
    private float scale1;
    private float scale2;
    private float scale3;
    private float scale4;
    private float scale5;
    private float scale6;
    private float scale7;
    private float scale8;
    private float scale9;
    private float scale0;
    private float rotRad1;
    private float rotRad2;
    private float rotRad3;
    private float rotRad4;
    private float rotRad5;
    private float rotRad6;
    private float rotRad7;
    private float rotRad8;
    private float rotRad9;
    private float rotRad0;


    public GameItem_AlgueVerte( DBXRow_RotableImage row )
    {
        m_row = row;
        // Writes false into the row object itself before the flags are copied, so both the canDraw
        // markers below and any later rebuild from this same row see layers 0, 8 and 9 off.
        m_row.drawLayer0 = false;
        m_row.drawLayer9 = false;
        m_row.drawLayer8 = false;

        // Init drawer markers
        canDraw1 = m_row.drawLayer1;
        canDraw2 = m_row.drawLayer2;
        canDraw3 = m_row.drawLayer3;
        canDraw4 = m_row.drawLayer4;
        canDraw5 = m_row.drawLayer5;
        canDraw6 = m_row.drawLayer6;
        canDraw7 = m_row.drawLayer7;
        canDraw8 = m_row.drawLayer8;
        canDraw9 = m_row.drawLayer9;
        canDraw10 = m_row.drawLayer0;

        canCollide = true;

        // Placements whose first point has Y below 100 get every draw marker and collision turned
        // off; the sprite, positions and random values are still set up.
        if ( row.points[0].point.Y < 100 )
        {
            canDraw1 = false;
            canDraw2 = false;
            canDraw3 = false;
            canDraw4 = false;
            canDraw5 = false;
            canDraw6 = false;
            canDraw7 = false;
            canDraw8 = false;
            canDraw9 = false;
            canDraw10 = false;
            canCollide = false;
        }

        // giTag 0 picks the plain sprite, 1 the side sprite, and any other value the centre
        // sprite.
        if ( row.giTag  == 0 )
        {
            gi = XNAGame.Inst.GameData.tilesets["char"]["algueVerte"];
        }
        else if ( row.giTag  == 1 )
        {
            gi = XNAGame.Inst.GameData.tilesets["char"]["algueVerteSIDE"];
        }
        else
        {
            gi = XNAGame.Inst.GameData.tilesets["char"]["algueVerteCentre"];
        }

        tag = row.giTag;

        points.AddRange( row.points );

        // The row must hold at least one point, since row.points[0] and points[0] are read; pos1
        // to pos4 all sit exactly on it.
        pos1.X = points[0].point.X;
        pos1.Y = points[0].point.Y;
        pos2.X = points[0].point.X;
        pos2.Y = points[0].point.Y;
        pos3.X = points[0].point.X;
        pos3.Y = points[0].point.Y;
        pos4.X = points[0].point.X;
        pos4.Y = points[0].point.Y;

        // With a single point, m_rotRad stays 0, so pos5-pos0 line up along X from pos1.
        if( points.Count >= 2 )
        {
            m_rotRad = MathH.DistanceToRadiant( points[1].point.X - points[0].point.X, points[1].point.Y - points[0].point.Y );
        }

        // Each position is pos1 moved dPosN along the angle m_rotRad: at angle 0, pos8 is 180 to
        // the left of pos1; at pi/2 it is 180 higher on screen, because screen Y grows downward.
        pos5.X = pos1.X + dPos5 * (float)Math.Cos( m_rotRad );
        pos5.Y = pos1.Y + dPos5 * (float)Math.Sin( m_rotRad );
        pos6.X = pos1.X + dPos6 * (float)Math.Cos( m_rotRad );
        pos6.Y = pos1.Y + dPos6 * (float)Math.Sin( m_rotRad );
        pos7.X = pos1.X + dPos7 * (float)Math.Cos( m_rotRad );
        pos7.Y = pos1.Y + dPos7 * (float)Math.Sin( m_rotRad );
        pos8.X = pos1.X + dPos8 * (float)Math.Cos( m_rotRad );
        pos8.Y = pos1.Y + dPos8 * (float)Math.Sin( m_rotRad );
        pos9.X = pos1.X + dPos9 * (float)Math.Cos( m_rotRad );
        pos9.Y = pos1.Y + dPos9 * (float)Math.Sin( m_rotRad );
        pos0.X = pos1.X + dPos0 * (float)Math.Cos( m_rotRad );
        pos0.Y = pos1.Y + dPos0 * (float)Math.Sin( m_rotRad );

        // One random value per layer, (r - 50) / 100 for r from MathH.RandomInt(0, 100), so r = 80
        // gives 0.3 and r = 20 gives -0.3.
        float rand1 = ( MathH.RandomInt(0,100) - 50 ) / 100f;
        float rand2 = ( MathH.RandomInt(0,100) - 50 ) / 100f;
        float rand3 = ( MathH.RandomInt(0,100) - 50 ) / 100f;
        float rand4 = ( MathH.RandomInt(0,100) - 50 ) / 100f;
        float rand5 = ( MathH.RandomInt(0,100) - 50 ) / 100f;
        float rand6 = ( MathH.RandomInt(0,100) - 50 ) / 100f;
        float rand7 = ( MathH.RandomInt(0,100) - 50 ) / 100f;
        float rand8 = ( MathH.RandomInt(0,100) - 50 ) / 100f;
        float rand9 = ( MathH.RandomInt(0,100) - 50 ) / 100f;
        float rand0 = ( MathH.RandomInt(0,100) - 50 ) / 100f;

        // The same random value feeds brightness, parallax, scale and rotation of its layer, so
        // the four move together. Example with rand4 = 0.3: a4 = 0.63, f4 = 0.059, scale4 = 0.972,
        // rotRad4 = m_rotRad + 0.045.
        a1 = a1b + rand1 * aD;
        a2 = a2b + rand2 * aD;
        a3 = a3b + rand3 * aD;
        a4 = a4b + rand4 * aD;
        a5 = a5b + rand5 * aD;
        a6 = a6b + rand6 * aD;
        a7 = a7b + rand7 * aD;
        a8 = a8b + rand8 * aD;
        a9 = a9b + rand9 * aD;
        a0 = a0b + rand0 * aD;


        f1 = f1b + rand1 * fD;
        f2 = f2b + rand2 * fD;
        f3 = f3b + rand3 * fD;
        f4 = f4b + rand4 * fD;
        f5 = f5b + rand5 * fD;
        f6 = f6b + rand6 * fD;
        f7 = f7b + rand7 * fD;
        f8 = f8b + rand8 * fD;
        f9 = f9b + rand9 * fD;
        f0 = f0b + rand0 * fD;

        scale1 = scale1b + rand1 * scaleD;
        scale2 = scale2b + rand2 * scaleD;
        scale3 = scale3b + rand3 * scaleD;
        scale4 = scale4b + rand4 * scaleD;
        scale5 = scale5b + rand5 * scaleD;
        scale6 = scale6b + rand6 * scaleD;
        scale7 = scale7b + rand7 * scaleD;
        scale8 = scale8b + rand8 * scaleD;
        scale9 = scale9b + rand9 * scaleD;
        scale0 = scale0b + rand0 * scaleD;

        rotRad1 = m_rotRad + rand1 * rotRadD;
        rotRad2 = m_rotRad + rand2 * rotRadD;
        rotRad3 = m_rotRad + rand3 * rotRadD;
        rotRad4 = m_rotRad + rand4 * rotRadD;
        rotRad5 = m_rotRad + rand5 * rotRadD;
        rotRad6 = m_rotRad + rand6 * rotRadD;
        rotRad7 = m_rotRad + rand7 * rotRadD;
        rotRad8 = m_rotRad + rand8 * rotRadD;
        rotRad9 = m_rotRad + rand9 * rotRadD;
        rotRad0 = m_rotRad + rand0 * rotRadD;
    }

    /// <summary>
    /// Goes through the shared RotableImage loader, which for a row selected as AlgueVerte builds a
    /// new GameItem_AlgueVerte, so the copy draws fresh random values instead of reusing these.
    /// </summary>
    override public GameItem[] Clone()
    {
        return GameItem_RotableImage.Load( m_row );
    }

    /// <summary>
    /// Reports the generic rotable-image kind, not a seaweed-specific one.
    /// </summary>
    public override GameItemType ItemType()
    {
        return GameItemType.RotableImage;
    }

    public override void registerForCollision( CollisionManager collisionManager )
    {
        // One circle of radius 90 around pos4, which is the first point, so only the plant's base
        // collides, whatever its length.
        collisionManager.AddGICercleCol(new Cercle( pos4, 90 ), m_idxOf );
    }

    public override void HandleNageuseCollision( CollisionManager collisionManager, int tag )
    {
        // Contact only calls SlowDown; unlike GameItem_RotableImage, it does not call Lose.
        XNAGame.Inst.CurrentLevel.m_nageuse.SlowDown();
    }

    /// <summary>
    /// Nothing moves: every per-layer value is fixed at construction.
    /// </summary>
    public override void Update()
    {
    }


    /// <summary>
    /// Parallax: moves the copy toward the camera centre by fraction f of the gap, then converts it
    /// to screen space. Example: centre X 1000, pos X 600, f 0.2 gives dX 80 and screen X 680 minus
    /// Viewport.Left. A negative f pushes the copy away from the centre instead.
    /// </summary>
    void DrawInternal( CameraInfo cameraInfo, GameImage gi, Vector2 pos, float f, float a, float scale, float rotRad )
    {
        // => plane like
        float dX = (cameraInfo.center.X - pos.X) * f;
        float dY = (cameraInfo.center.Y - pos.Y) * f;
        Vector2 tpos = new Vector2( dX + pos.X - cameraInfo.Viewport.Left,
                                    dY + pos.Y - cameraInfo.Viewport.Top );

        // check out of bounds, avoid draw.
        if ( tpos.X > -300
            && tpos.X < 1280 + 300
            && tpos.Y > -300
            && tpos.Y < 720 + 300 )
        {
            // The bounds test uses a fixed 1280 by 720 screen with a 300-pixel margin on each
            // side. Color(a, a, a, 1) darkens the sprite by a while keeping it opaque, and
            // rotation turns about gi.rotCenter at uniform scale.
            XNAGame.Inst.sb.Draw( XNAGame.Inst.GameData.mainTex,
                                  tpos,
                                  gi.srcRect,
                                  new Color(a,a,a,1),
                                  rotRad,
                                  gi.rotCenter,
                                  new Vector2(scale,scale),
                                  SpriteEffects.None,
                                  0 );
        }
    }

    /// <summary>
    /// Each DrawN gates on the row's own drawLayerN flag, not on the canDraw markers, and draws
    /// layer N's copy with its stored values.
    /// </summary>
    public override void Draw1( CameraInfo cameraInfo )
    {
        if ( m_row.drawLayer1 )
        {
            DrawInternal( cameraInfo, gi,
                          pos1, f1, a1, scale1, rotRad1 );
        }
    }
    public override void Draw2( CameraInfo cameraInfo )
    {
        if ( m_row.drawLayer2 )
        {
            DrawInternal( cameraInfo, gi,
                          pos2, f2, a2, scale2, rotRad2 );
        }
    }
    public override void Draw3( CameraInfo cameraInfo )
    {
        if ( m_row.drawLayer3 )
        {
            DrawInternal( cameraInfo, gi,
                          pos3, f3, a3, scale3, rotRad3 );
        }
    }
    public override void Draw4( CameraInfo cameraInfo )
    {
        if ( m_row.drawLayer4 )
        {
            DrawInternal( cameraInfo, gi,
                          pos4, f4, a4, scale4, rotRad4 );
        }
    }
    public override void Draw5( CameraInfo cameraInfo )
    {
        if ( m_row.drawLayer5 )
        {
            DrawInternal( cameraInfo, gi,
                          pos5, f5, a5, scale5, rotRad5 );
        }
    }
    public override void Draw6( CameraInfo cameraInfo )
    {
        if ( m_row.drawLayer6 )
        {
            DrawInternal( cameraInfo, gi,
                          pos6, f6, a6, scale6, rotRad6 );
        }
    }
    public override void Draw7( CameraInfo cameraInfo )
    {
        if ( m_row.drawLayer7 )
        {
            DrawInternal( cameraInfo, gi,
                          pos7, f7, a7, scale7, rotRad7 );
        }
    }
    /// <summary>
    /// The constructor switched layers 8, 9 and 0 off on the row, so these three draws run only if
    /// those row flags are set again.
    /// </summary>
    public override void Draw8( CameraInfo cameraInfo )
    {
        if ( m_row.drawLayer8 )
        {
            DrawInternal( cameraInfo, gi,
                          pos8, f8, a8, scale8, rotRad8 );
        }
    }
    public override void Draw9( CameraInfo cameraInfo )
    {
        if ( m_row.drawLayer9 )
        {
            DrawInternal( cameraInfo, gi,
                          pos9, f9, a9, scale9, rotRad9 );
        }
    }
    public override void Draw0( CameraInfo cameraInfo )
    {
        if ( m_row.drawLayer0 )
        {
            DrawInternal( cameraInfo, gi,
                          pos0, f0, a0, scale0, rotRad0 );
        }
    }
}

/*
 * A bubble that sways sideways every update. When HandleNageuseCollision or
 * HandleNageuseMainsCollision is called, it plays a sound on the first hit, sets both vibration
 * motors and calls IncreaseSpeed on the level's m_nageuse. Load is the only way to build one, and
 * Clone reloads from the same row.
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


public class GameItem_Bubble : GameItem
{
    private int count = 0;

    private Vector2 pos; // only a tool to dupe a bit
    private GameImage giBubble;

    DBXRow_Bubble m_row;

    private GameItem_Bubble( DBXRow_Bubble row )
    {
        m_row = row;
        // Init drawer markers
        canDraw1 = false;
        canDraw2 = false;
        canDraw3 = false;
        canDraw4 = true;
        canDraw5 = false;
        canDraw6 = false;
        canDraw7 = false;
        canDraw8 = false;
        canDraw9 = false;
        canDraw10 = false;
        canCollide = true;
    }

    override public GameItem[] Clone()
    {
        return GameItem_Bubble.Load( m_row );
    }

    /// <summary>
    /// The constructor is private, so every bubble comes from here. pos starts on the row's single
    /// point, and Update moves only pos, so points[0] keeps the original spot.
    /// </summary>
    static public GameItem[] Load( DBXRow_Bubble row )
    {
        GameItem_Bubble inst = new GameItem_Bubble( row );
        inst.tag = row.giTag;

        inst.points.Add( row.point );

        inst.giBubble = XNAGame.Inst.GameData.tilesets["char"]["bulle"];

        inst.pos.X = inst.points[0].point.X;
        inst.pos.Y = inst.points[0].point.Y;

        return OneToArray( inst );
    }

    public override GameItemType ItemType()
    {
        return GameItemType.Bubble;
    }

    public override void registerForCollision( CollisionManager collisionManager )
    {
        // Radius is half the sprite's source width; Draw4 draws the sprite at scale 1.
        collisionManager.AddGICercleCol(new Cercle( pos, giBubble.srcRect.Width / 2f ), m_idxOf );
    }

    public override void HandleNageuseMainsCollision( CollisionManager collisionManager, int tag )
    {
        HandleNageuseCollision( collisionManager, tag );
    }

    public override void HandleNageuseCollision( CollisionManager collisionManager, int tag )
    {
        // The sound plays only while exists is still true, which is cleared at the end, so a
        // repeat call stays silent but still sets vibration and adds speed.
        if ( exists )
            XNAGame.Inst.PlaySound("bigBubble");

        float coefX = 1.0f;
        float coefY = 1.0f;
        
        // Both coefficients are 1, so each motor gets 0.8, inside the clamp range of 0.3 to 1.
        XNAGame.Inst.VibrationLeft = MathH.clamp( 0.8f * coefX, 0.3f, 1f );
        XNAGame.Inst.VibrationRight = MathH.clamp( 0.8f * coefY, 0.3f, 1f );

        float power = 15;

        XNAGame.Inst.CurrentLevel.m_nageuse.IncreaseSpeed(power, true);

        exists = false; // its aleady touched ;)
    }

    public override void Update()
    {
        // Each frame adds 3 * sin(count / 5) to X, so X swings between roughly the start and about
        // 30 pixels to one side, once every 31 frames or so.
        count++;

        pos.X += 3 * (float)Math.Sin( (float)(count / 5.0f) );
    }

    public override void Draw4( CameraInfo cameraInfo )
    {
        // Screen position is the map position minus the viewport corner, with no parallax,
        // rotation or tint.
        Vector2 tpos = new Vector2( pos.X - cameraInfo.Viewport.Left,
                                    pos.Y - cameraInfo.Viewport.Top );

        XNAGame.Inst.sb.Draw( XNAGame.Inst.GameData.mainTex,
                              tpos,
                              giBubble.srcRect,
                              Color.White,
                              0,
                              giBubble.rotCenter,
                              new Vector2(1,1),
                              SpriteEffects.None,
                              0 );
    }
}

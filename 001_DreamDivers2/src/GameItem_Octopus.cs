/*
 * An obstacle octopus that bobs vertically around its start height. When m_nageuse is inside a box
 * around it but more than 300 pixels away horizontally, it steps 5 pixels a frame toward it. Three
 * overlapping circles of radius 400 form its hit area, and any reported contact calls Lose with
 * the obstacle death type. Draw4 mirrors the sprite whenever the octopus is to the right of
 * m_nageuse.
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


public class GameItem_Octopus : GameItem
{
    private int count = 0;

    private Vector2 pos; // only a tool to dupe a bit
    private GameImage giOctopus;

    DBXRow_Octopus m_row;

    private GameItem_Octopus( DBXRow_Octopus row )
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
        return GameItem_Octopus.Load( m_row );
    }

    /// <summary>
    /// The constructor is private, so every octopus is built here from the row's single point,
    /// which also stays the centre of the vertical bob.
    /// </summary>
    static public GameItem[] Load( DBXRow_Octopus row )
    {
        GameItem_Octopus inst = new GameItem_Octopus( row );
        inst.tag = row.giTag;

        inst.points.Add( row.point );

        inst.giOctopus = XNAGame.Inst.GameData.tilesets["char"]["octopus"];

        inst.pos.X = inst.points[0].point.X;
        inst.pos.Y = inst.points[0].point.Y;

        return OneToArray( inst );
    }

    public override GameItemType ItemType()
    {
        return GameItemType.Octopus;
    }

    public override void registerForCollision( CollisionManager collisionManager )
    {
        // Three circles of radius 400, centred on pos and 75 pixels to each side, built from pos
        // as it is at registration time.
        collisionManager.AddGICercleCol(new Cercle( pos, 400 ), m_idxOf );
        collisionManager.AddGICercleCol(new Cercle( new Vector2( pos.X + 75, pos.Y ), 400 ), m_idxOf );
        collisionManager.AddGICercleCol(new Cercle( new Vector2( pos.X - 75, pos.Y ), 400 ), m_idxOf );
    }

    public override void HandleNageuseCollision( CollisionManager collisionManager, int tag )
    {
        XNAGame.Inst.CurrentLevel.Lose( DeathMockScreen.DeathType.Obstacle );
    }

    public override void Update()
    {
        count++;

        // Y is recomputed from the first point each frame instead of being accumulated, so it
        // swings 75 pixels above and below with a period of about 50 frames (2 * pi * 8).
        pos.Y = points[0].point.Y + (75 * (float)Math.Sin( (float)(count / 8.0f) ));

        // regarder par rapport à en % se trouve nageuse.
        float dXNag = XNAGame.Inst.CurrentLevel.m_nageuse.Pos.X - pos.X;
        float dYNag = XNAGame.Inst.CurrentLevel.m_nageuse.Pos.Y - pos.Y;

        // Chase box: m_nageuse between 1000 pixels left and 1200 pixels right, and within 500
        // vertically. Within 300 horizontally the octopus holds still; otherwise it steps 5 toward
        // m_nageuse. Example: dXNag 400 adds 5 to pos.X, while dXNag 250 returns without moving.
        if ( dYNag > -500 && dYNag < 500 && dXNag > -1000 && dXNag < 1200 )
        {
            if ( dXNag > -300 && dXNag < 300 )
            {
                return;
            }

            if ( dXNag < 0 )
            {
                pos.X -= 5;
            }
            else if ( dXNag > 0 )
            {
                pos.X += 5;
            }
        }
    }

    public override void Draw4( CameraInfo cameraInfo )
    {
        Vector2 tpos = new Vector2( pos.X - cameraInfo.Viewport.Left,
                                    pos.Y - cameraInfo.Viewport.Top );

        // Only the mirror flag depends on m_nageuse; no rotation, tint or scale is applied.
        SpriteEffects sEffect = SpriteEffects.None;

        //ok si il le depasse, inverser.
        if (pos.X > XNAGame.Inst.CurrentLevel.m_nageuse.Pos.X)
        {
            sEffect = SpriteEffects.FlipHorizontally;
        }

        XNAGame.Inst.sb.Draw( XNAGame.Inst.GameData.mainTex,
                              tpos,
                              giOctopus.srcRect,
                              Color.White,
                              0,
                              giOctopus.rotCenter,
                              new Vector2(1,1),
                              sEffect,
                              0 );
    }
}

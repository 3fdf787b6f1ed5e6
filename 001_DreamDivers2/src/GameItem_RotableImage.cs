/*
 * Builds items from a rotable-image row. Load hands five selections to their own item classes; any
 * other selection becomes a plain static image at the row's first point with a random rotation. A
 * row whose image lookup throws yields an empty array. The plain item draws only in Draw5 and
 * registers no collision shape, but it calls Lose whenever HandleNageuseCollision reaches it.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework;


public class GameItem_RotableImage : GameItem
{
    private int count = 0;

    private Vector2 pos; // only a tool to dupe a bit
    private GameImage giRotableImage;

    private float m_rotRad;

    public DBXRow_RotableImage m_row;

    private GameItem_RotableImage( DBXRow_RotableImage row )
    {
        m_row = row;
    }

    override public GameItem[] Clone()
    {
        return GameItem_RotableImage.Load( m_row );
    }


    /// <summary>
    /// The first matching selection returns a specialised item built from the same row; only rows
    /// matching none of the five fall through to the plain item.
    /// </summary>
    static public GameItem[] Load( DBXRow_RotableImage row )
    {
        if ( row.rotableImageSelection == (int)RotableImageSelection.Corail3D )   return OneToArray( new GameItem_Corail3D( row )	);
        if ( row.rotableImageSelection == (int)RotableImageSelection.CorailBoule)   return OneToArray( new GameItem_CorailBoule( row )	);
        if ( row.rotableImageSelection == (int)RotableImageSelection.AlgueVerte)   return OneToArray( new GameItem_AlgueVerte( row )	);
        if ( row.rotableImageSelection == (int)RotableImageSelection.PiquantRouge)   return OneToArray( new GameItem_PiquantRouge( row )	);
        if ( row.rotableImageSelection == (int)RotableImageSelection.CorailBack )   return OneToArray( new GameItem_CorailBack( row )	);

        GameItem_RotableImage inst = new GameItem_RotableImage( row  );
        inst.tag = row.giTag;

        inst.points.AddRange( row.points );

        // A failed tileset lookup leaves no image to draw, so the row gives no item.
        try
        {
        // Any exception here, whether from the name lookup or either tileset indexer, ends in the
        // empty array.
        inst.giRotableImage = XNAGame.Inst.GameData.tilesets["char"][ RotableImageSelectionHelper.getImageName( (RotableImageSelection)row.rotableImageSelection ) ];
        }
        catch{ return new GameItem[0]; }

        // The row needs at least one point, since pos is read from points[0].
        inst.pos.X = inst.points[0].point.X;
        inst.pos.Y = inst.points[0].point.Y;

        if( inst.points.Count >= 2 )
        {
            inst.m_rotRad = MathH.DistanceToRadiant( inst.points[1].point.X - inst.points[0].point.X, inst.points[1].point.Y - inst.points[0].point.Y );
        }

        // Random angle in radians: RandomInt(0, 6283) / 1000 covers 0 to about 2 * pi, so 3142
        // gives 3.142.
        inst.m_rotRad =  MathH.RandomInt( 0, 6283 ) / 1000f;

        return OneToArray( inst );
    }

    public override GameItemType ItemType()
    {
        return GameItemType.RotableImage;
    }

    /// <summary>
    /// Registers no collision circle.
    /// </summary>
    public override void registerForCollision( CollisionManager collisionManager )
    {
    }

    public override void HandleNageuseCollision( CollisionManager collisionManager, int tag )
    {
        XNAGame.Inst.CurrentLevel.Lose( DeathMockScreen.DeathType.Obstacle );
    }

    public override void Update()
    {
    }

    /// <summary>
    /// Drawn at its map position without parallax, tint or scaling, rotated by m_rotRad about the
    /// sprite's rotCenter.
    /// </summary>
    public override void Draw5( CameraInfo cameraInfo )
    {
        Vector2 tpos = new Vector2( pos.X - cameraInfo.Viewport.Left,
                                    pos.Y - cameraInfo.Viewport.Top );

        XNAGame.Inst.sb.Draw( XNAGame.Inst.GameData.mainTex,
                              tpos,
                              giRotableImage.srcRect,
                              Color.White,
                              m_rotRad,
                              giRotableImage.rotCenter,
                              new Vector2(1,1),
                              SpriteEffects.None,
                              0 );
    }

    /// <summary>
    /// Uses the same parallax shift as the layered items: pos moves toward the camera centre by
    /// fraction f of the gap. The cull margin is 150 pixels for Visage0 and 9999 otherwise, so
    /// other images are culled only when nearly 10000 pixels off screen.
    /// </summary>
    void DrawInternal( CameraInfo cameraInfo, GameImage gi, float f, float a, float scale, float rotRad )
    {
        // => plane like
        float dX = (cameraInfo.center.X - pos.X) * f;
        float dY = (cameraInfo.center.Y - pos.Y) * f;
        Vector2 tpos = new Vector2( dX + pos.X - cameraInfo.Viewport.Left,
                                    dY + pos.Y - cameraInfo.Viewport.Top );

        // on discrimine par img.
        float bonusCheck = 9999;

        if ( m_row.rotableImageSelection == (int)RotableImageSelection.Visage0 )
        {
            bonusCheck = 150;
        }

        // check out of bounds, avoid draw.
        if ( tpos.X > -bonusCheck
            && tpos.X < 1280 + bonusCheck
            && tpos.Y > -bonusCheck
            && tpos.Y < 720 + bonusCheck
            )
        {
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
}

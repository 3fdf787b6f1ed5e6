using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

/// <summary>
/// Un element du jeu completement independant.
/// </summary>
public abstract class GameItem
{
    /// <summary>
    /// Delegue la creation de nouvelle instance d'un element(pour le
    /// reset level notamment)
    /// </summary>
    public abstract GameItem[] Clone();

    /// <summary>
    /// The points property returns this same list, and setting it replaces the list.
    /// </summary>
    public List<GamePoint> m_pts = new List<GamePoint>();

    /// <summary>
    /// Every new item starts existing, collidable and drawable on every layer.
    /// </summary>
    public bool exists = true;
    public bool canCollide = true;
    public bool canDraw1 = true;
    public bool canDraw2 = true;
    public bool canDraw3 = true;
    public bool canDraw4 = true;
    public bool canDraw5 = true;
    public bool canDraw6 = true;
    public bool canDraw7 = true;
    public bool canDraw8 = true;
    public bool canDraw9 = true;
    public bool canDraw10 = true;
    public bool IsInEverySector;
    public int tag;
    public int m_idxOf;

    public List<GamePoint> points
    {
        get
        {
            return m_pts;
        }
        set
        {
            m_pts = value;
        }
    }

    public abstract GameItemType ItemType();

    /// <summary>
    /// A deep copy: each GamePoint is rebuilt with its point and tag, so a clone never shares point
    /// objects with this item.
    /// </summary>
    public List<GamePoint> ClonePoints()
    {
        List<GamePoint> list = new List<GamePoint>();
        foreach (GamePoint current in m_pts)
        {
            list.Add(new GamePoint(current.point, current.tag));
        }
        return list;
    }

    /// <summary>
    /// Helper for Clone and Load implementations that produce a single item.
    /// </summary>
    protected static GameItem[] OneToArray(GameItem gi)
    {
        GameItem[] array = new GameItem[1];
        array[0] = gi;
        return array;
    }

    public abstract void HandleNageuseCollision(CollisionManager collisionManager, int tag);

    /// <summary>
    /// By default an item does not react to contact with the hands.
    /// </summary>
    public virtual void HandleNageuseMainsCollision(CollisionManager collisionManager, int tag)
    {
    }

    /// <summary>
    /// By default an item does not react to contact with the feet.
    /// </summary>
    public virtual void HandleNageusePiedsCollision(CollisionManager collisionManager, int tag)
    {
    }

    public abstract void registerForCollision(CollisionManager collisionManager);

    public abstract void Update();

    public virtual void Draw1(CameraInfo cameraInfo)
    {
    }

    public virtual void Draw2(CameraInfo cameraInfo)
    {
    }

    public virtual void Draw3(CameraInfo cameraInfo)
    {
    }

    public virtual void Draw4(CameraInfo cameraInfo)
    {
    }

    public virtual void Draw5(CameraInfo cameraInfo)
    {
    }

    public virtual void Draw6(CameraInfo cameraInfo)
    {
    }

    public virtual void Draw7(CameraInfo cameraInfo)
    {
    }

    public virtual void Draw8(CameraInfo cameraInfo)
    {
    }

    public virtual void Draw9(CameraInfo cameraInfo)
    {
    }

    public virtual void Draw0(CameraInfo cameraInfo)
    {
    }
}
/// <summary>
/// Un algue.
/// </summary>
public class GameItem_Algue : GameItem
{
    /// <summary>
    /// A quel compteur en est-on rendu.
    /// </summary>
    private int count;

    /// <summary>
    /// Position de l'algue.
    /// </summary>
    private Vector2 pos;

    /// <summary>
    /// Graphique de l'algue.
    /// </summary>
    private GameImage giAlgue;

    /// <summary>
    /// Angle de rotation en radians.
    /// </summary>
    private float m_rotRad;

    private DBXRow_Algue m_row;

    /// <summary>
    /// Private: instances are built only through Load, which fills in the tag, points, graphic and
    /// rotation.
    /// </summary>
    private GameItem_Algue(DBXRow_Algue row)
    {
        m_row = row;
    }

    /// <summary>
    /// The clone is rebuilt from the source row, so a level reset gets fresh state instead of a
    /// copy of the current one.
    /// </summary>
    public override GameItem[] Clone()
    {
        return Load(m_row);
    }

    public static GameItem[] Load(DBXRow_Algue row)
    {
        GameItem_Algue algue = new GameItem_Algue(row);
        algue.tag = row.giTag;

        algue.points.AddRange(row.points);

        //charger les tks de l'algue
        algue.giAlgue = XNAGame.Inst.GameData.tilesets["char"]["algue"];

        //initialiser le position
        algue.pos.X = algue.points[0].point.X;
        // The row must have at least one point, or points[0] throws.
        algue.pos.Y = algue.points[0].point.Y;

        //initialiser la rotation
        if (algue.points.Count >= 2)//minimum 2 points pour avoir une rotation
        {
            // The angle runs from the first point to the second. With a single point the rotation
            // stays 0.
            algue.m_rotRad = MathH.DistanceToRadiant(algue.points[1].point.X - algue.points[0].point.X, algue.points[1].point.Y - algue.points[0].point.Y);
        }
        return GameItem.OneToArray(algue);
    }

    public override GameItemType ItemType()
    {
        return GameItemType.Algue;
    }


    /// <summary>
    /// Rien a inscrire.
    /// </summary>
    public override void registerForCollision(CollisionManager collisionManager)
    {
    }

    /// <summary>
    /// La nageuse est collee a l'algue, mais l'algue ne fait rien de plus.
    /// </summary>
    public override void HandleNageuseCollision(CollisionManager collisionManager, int tag)
    {

    }

    /// <summary>
    /// Rien a mettre a jour.
    /// </summary>
    public override void Update()
    {
    }

    /// <summary>
    /// Layer 4. The seaweed is drawn from the shared main texture using its tile's source
    /// rectangle, rotated around the tile's centre.
    /// </summary>
    public override void Draw4(CameraInfo cameraInfo)
    {
        Vector2 sdp = new Vector2(pos.X - cameraInfo.Viewport.Left, pos.Y - cameraInfo.Viewport.Top);
        XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, sdp, giAlgue.srcRect, Color.White, m_rotRad, giAlgue.rotCenter, new Vector2(1f, 1f), SpriteEffects.None, 0);
    }
}

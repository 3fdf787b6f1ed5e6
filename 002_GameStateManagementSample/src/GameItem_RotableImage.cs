/*
 * Places a static, optionally rotated image from a DBXRow_RotableImage. Load picks the image from
 * the "char" tileset by the name RotableImageSelectionHelper gives for the row's selection value
 * and puts it at the first point. When a second point exists, it turns the image to face along the
 * vector from the first point to the second. HandleNageuseCollision ends the level, and Update
 * does nothing.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
public class GameItem_RotableImage : GameItem
{
    private int count = 0;
    private Vector2 pos;
    private GameImage giRotableImage;
    private float m_rotRad = 0;

    private GameItem_RotableImage(DBXRow_RotableImage row)
    {
        m_row = row;
    }

    public DBXRow_RotableImage m_row;

    public override GameItem[] Clone()
    {
        return Load(m_row);
    }

    //on charge les points et la tag.
    public static GameItem[] Load(DBXRow_RotableImage row)
    {
        GameItem_RotableImage it = new GameItem_RotableImage(row);

        it.tag = row.giTag;
        it.points.AddRange(row.points);

        //on charge les images
        it.giRotableImage = XNAGame.Inst.GameData.tilesets["char"][(RotableImageSelectionHelper.getImageName((RotableImageSelection)row.rotableImageSelection))];


       // Needs at least one point; with none, points[0] throws.
       it.pos.X = it.points[0].point.X;
       it.pos.Y = it.points[0].point.Y;

       //On calcule l'angle de rotation si deux points sont présents
       if (it.points.Count >= 2)
       {
           it.m_rotRad = MathH.DistanceToRadiant(it.points[1].point.X - it.points[0].point.X, it.points[1].point.Y - it.points[0].point.Y);
       }
        
        return GameItem.OneToArray(it);
    }

    public override GameItemType ItemType()
    {
        return GameItemType.RotableImage;
    }

    public override void registerForCollision(CollisionManager collisionManager)
    {
      
    }

    public override void HandleNageuseCollision(CollisionManager collisionManager)
    {
        XNAGame.Inst.CurrentLevel.Lose();
    }


    public override void Update()
    {
    }

    public override void Draw(CameraInfo cameraInfo)
    {
        Vector2 screenPos = new Vector2(pos.X - cameraInfo.Viewport.Left, pos.Y - cameraInfo.Viewport.Top);

        // Rotation is applied around rotCenter, so that origin of the image stays on the placed
        // point.
        XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, screenPos, giRotableImage.srcRect, Color.White,
            m_rotRad, giRotableImage.rotCenter, new Vector2(1f, 1f), SpriteEffects.None, 0);
    }
}

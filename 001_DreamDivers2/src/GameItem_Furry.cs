using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#if IOS || ANDROID
using BraneTra.External.Services.Ouya;
#endif

public class GameItem_Furry : GameItem
{
	const float SPEED = 1.0F;
    int m_count;
    //POUR L'ALPHA
    float m_alpha;

    /*Relatif a la map*/
    float m_posOnVector;
    int m_currentVector;
    Vector2 m_pos;
    Vector2[] m_paths;
	
    DBXRow_Furry m_row;
    int countOfNextMove;
    int lengthOfNextMove;
    public GameImage[] m_gis = new GameImage[5];
    
    private GameItem_Furry(DBXRow_Furry row)
    {
        m_row = row;
        m_gis[0] = XNAGame.Inst.GameData.tilesets["char"]["furry"];

        countOfNextMove = MathH.RandomInt(m_count + 15, m_count + 200);
        lengthOfNextMove = MathH.RandomInt(10, 30);
		
        m_posOnVector = 0;
        m_currentVector = 0;
    }

    public override GameItem[] Clone()
    {
        return Load(m_row, m_alpha);
    }

    public static GameItem[] Load(DBXRow_Furry row, float alpha)
    {
        GameItem_Furry pGameItem = new GameItem_Furry(row);
        pGameItem.m_alpha = alpha;
        pGameItem.tag = row.giTag;
        pGameItem.points.AddRange(row.points);

        pGameItem.m_paths = new Vector2[pGameItem.points.Count];
        for (int i = 1; i < pGameItem.points.Count; ++i)
        {
            pGameItem.m_paths[i - 1] = new Vector2(pGameItem.points[i].point.X - pGameItem.points[i - 1].point.X, pGameItem.points[i].point.Y - pGameItem.points[i - 1].point.Y);
        }
        pGameItem.m_paths[pGameItem.points.Count - 1] = new Vector2(pGameItem.points[0].point.X - pGameItem.points[pGameItem.points.Count - 1].point.X, pGameItem.points[0].point.Y - pGameItem.points[pGameItem.points.Count - 1].point.Y);

        return OneToArray(pGameItem);
    }


    /* Retourne le type de l'instance de l'itemnageuse*/
    public override GameItemType ItemType()
    {
        return GameItemType.Furry;
    }

    /* Définit les cercles et les correspond a ce gameitem*/
    public override void registerForCollision(CollisionManager collisionManager)
    {
        
    }

    /* Gere la collision des cercles de la nageuse avec ceux du furry*/
    public override void HandleNageuseCollision(CollisionManager collisionManager, int tag)
    {
    }

    /* Gere la position du furry*/
    public override void Update()
    {
        ++m_count;
        if(m_count > countOfNextMove + lengthOfNextMove)
        {
            countOfNextMove = MathH.RandomInt(m_count + 15, m_count + 100);
            lengthOfNextMove = MathH.RandomInt(20, 60);
        }
        if(m_count >= countOfNextMove)
        {
            m_posOnVector += 1f;
            if (m_posOnVector > m_paths[m_currentVector].Length())
            {
                m_posOnVector -= m_paths[m_currentVector].Length();
                ++m_currentVector;
                if (m_currentVector >= m_paths.Length)
                {
                    m_currentVector = 0;
                }
            }
        }
    }

    /* Draw*/
    public override void Draw4(CameraInfo cameraInfo)
	{
        float ratio = m_posOnVector / m_paths[m_currentVector].Length();
        m_pos = new Vector2(points[m_currentVector].point.X + ratio * m_paths[m_currentVector].X, points[m_currentVector].point.Y + ratio * m_paths[m_currentVector].Y);
        Vector2 posOnScreen = new Vector2(m_pos.X - cameraInfo.Viewport.Left, m_pos.Y - cameraInfo.Viewport.Top);
        int tileId = 0;
        Rectangle srcRect = m_gis[tileId].srcRect;
        XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, posOnScreen, srcRect, Color.FromNonPremultiplied(255, 255, 255, (int)(m_alpha * 255)), MathH.DistanceToRadiant(m_paths[m_currentVector].X, m_paths[m_currentVector].Y), m_gis[tileId].rotCenter, new Vector2(1F, 1F), SpriteEffects.None, 0);
	}

}

using System;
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

public class GameItem_Squid : GameItem
{
    const float SPEED = 14;

    /*Relatif a la map*/
    int m_count;
    float m_posOnVector;
    int m_currentVector;
    Vector2 m_pos;
    Vector2[] m_paths;
    bool m_isActive;
    bool m_isDieing;
    bool m_goingLeft;
    bool m_goingRight;
    bool m_goingTop;
    bool m_goingBottom;
	
    DBXRow_Squid m_row;
    public GameImage[] m_gis = new GameImage[3];
    float m_alpha = 1f;

    private GameItem_Squid(DBXRow_Squid row)
    {
        m_row = row;
        m_gis[0] = XNAGame.Inst.GameData.tilesets["char"]["squid1"];
        m_gis[1] = XNAGame.Inst.GameData.tilesets["char"]["squid2"];
        m_gis[2] = XNAGame.Inst.GameData.tilesets["char"]["squid3"];

        IsInEverySector = true;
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
        m_posOnVector = 0;
        m_currentVector = 0;
    }

    public override GameItem[] Clone()
    {
        return Load(m_row);
    }

    public static GameItem[] Load(DBXRow_Squid row)
    {
        GameItem_Squid pGameItem = new GameItem_Squid(row);

        pGameItem.tag = row.giTag;
        pGameItem.points.AddRange(row.points);
        pGameItem.m_pos = new Vector2(pGameItem.points[0].point.X, pGameItem.points[0].point.Y);

        pGameItem.m_paths = new Vector2[pGameItem.points.Count];
        for (int i = 1; i < pGameItem.points.Count; ++i)
        {
            pGameItem.m_paths[i - 1] = new Vector2(pGameItem.points[i].point.X - pGameItem.points[i - 1].point.X, pGameItem.points[i].point.Y - pGameItem.points[i - 1].point.Y);
        }
        pGameItem.m_paths[pGameItem.points.Count - 1] = new Vector2(pGameItem.points[0].point.X - pGameItem.points[pGameItem.points.Count - 1].point.X, pGameItem.points[0].point.Y - pGameItem.points[pGameItem.points.Count - 1].point.Y);

        if(pGameItem.m_paths[0].X >= 0  && pGameItem.tag == 0)
        {
            pGameItem.m_goingLeft = true;
        }
        if (pGameItem.m_paths[0].X < 0 && pGameItem.tag == 0)
        {
            pGameItem.m_goingRight = true;
        }
        if (pGameItem.m_paths[0].Y >= 0 && pGameItem.tag == 1)
        {
            pGameItem.m_goingBottom = true;
        }
        if (pGameItem.m_paths[0].Y < 0 && pGameItem.tag == 1)
        {
            pGameItem.m_goingTop = true;
        }

        return OneToArray(pGameItem);
    }



    /* Retourne le type de l'instance de l'itemnageuse*/
    public override GameItemType ItemType()
    {
        return GameItemType.Squid;
    }

    /* Définit les cercles et les correspond a ce gameitem*/
    public override void registerForCollision(CollisionManager collisionManager)
    {
        if (!m_isDieing)
        {
            float angle = getRotRad();
            int sens = 1;
            if (angle % (MathH.PI * 2f) > 0.5f * MathH.PI && angle % (MathH.PI * 2f) < 1.5f * MathH.PI)
            {
                angle += (float) Math.PI;
                sens = -1;
            }
            collisionManager.AddGICercleCol(new Cercle(m_pos, 60), m_idxOf);
            collisionManager.AddGICercleCol(new Cercle(new Vector2(m_pos.X - 90 * sens * (float)Math.Cos(angle), m_pos.Y - 90 * sens * (float)Math.Sin(angle)), 50), m_idxOf);
            collisionManager.AddGICercleCol(new Cercle(new Vector2(m_pos.X + 75 * sens * (float)Math.Cos(angle), m_pos.Y + 75 * sens*(float)Math.Sin(angle)), 25), m_idxOf);
        }
    }

    /* Gere la collision des cercles de la nageuse avec ceux du calmar*/
    public override void HandleNageuseCollision(CollisionManager collisionManage, int tag)
    {
        XNAGame.Inst.CurrentLevel.Lose(DeathMockScreen.DeathType.Obstacle);
    }

    /* Gere la collision des cercles des pieds de la nageuse avec ceux du calmar*/
    public override void HandleNageusePiedsCollision(CollisionManager collisionManager, int tag)
    {
        HandleNageuseCollision(collisionManager, tag);
    }

    /* Gere la position du poisson, lance son animation de mort, desactive le poisson*/
    public override void Update()
    {
        if (!m_isActive)
        {
            float dx = XNAGame.Inst.CurrentLevel.m_nageuse.Pos.X - m_pos.X;
            float dy = XNAGame.Inst.CurrentLevel.m_nageuse.Pos.Y - m_pos.Y;

            float dist = (float)Math.Sqrt(dx * dx + dy * dy);
            if ((dist < 1500 && Math.Abs(dy) < 80 && tag == 0) || (dist < 1500 && Math.Abs(dx) < 80 && tag == 1))
            {
                if ((dx >= 0 && m_goingLeft) || (dx <=0 && m_goingRight) ||(dy >= 0 && m_goingBottom) || (dy <= 0 && m_goingTop))
                {
                    m_isActive = true;
                }
            }
        }
        else
        {
            if(m_isDieing)
            {
                m_alpha -= 0.1f;
                if(m_alpha < 0)
                {
                    m_alpha = 0;
                    exists = false;
                }
            }
            else
            {
                ++m_count;
                float speedCurrent = m_count;
                if(speedCurrent > 1)
                {
                    speedCurrent = 1;
                }
                m_posOnVector += SPEED * speedCurrent;
                if (m_posOnVector > m_paths[m_currentVector].Length())
                {
                    m_posOnVector -= m_paths[m_currentVector].Length();
                    ++m_currentVector;
                    if (m_currentVector >= m_paths.Length - 1)
                    {
                        m_currentVector--;
                        m_posOnVector = m_paths[m_currentVector].Length();
                        m_isDieing = true;
                    }
                }
            }
        }
        float ratio = m_posOnVector / m_paths[m_currentVector].Length();
        m_pos = new Vector2(points[m_currentVector].point.X + ratio * m_paths[m_currentVector].X, points[m_currentVector].point.Y + ratio * m_paths[m_currentVector].Y);
    }

    /* Draw*/
    public override void Draw4(CameraInfo cameraInfo)
	{
        Vector2 posOnScreen = new Vector2(m_pos.X - cameraInfo.Viewport.Left, m_pos.Y - cameraInfo.Viewport.Top);
        int tileId = 0;
        if(m_isDieing)
        {
            tileId = 2;
        }
        else if(m_isActive)
        {
            tileId = 1;
        }
        Rectangle srcRect = m_gis[tileId].srcRect;

		Vector2 rotCenter = m_gis[tileId].rotCenter;
        float angle = getRotRad();
        if (angle % (MathH.PI * 2f) > 0.5f * MathH.PI && angle % (MathH.PI * 2f) < 1.5f * MathH.PI)
        {
            rotCenter.X = srcRect.Width - rotCenter.X;
            rotCenter.Y = srcRect.Height - rotCenter.Y;
            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, posOnScreen, srcRect, Color.FromNonPremultiplied(255, 255, 255, (int)(m_alpha * 255)), angle + (float)Math.PI, rotCenter, new Vector2(1F, 1F), SpriteEffects.FlipHorizontally, 0);
        }
        else
        {
            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, posOnScreen, srcRect, Color.FromNonPremultiplied(255, 255, 255, (int)(m_alpha * 255)), angle, rotCenter, new Vector2(1F, 1F), SpriteEffects.None, 0);
        }
    }

    /* Get l'angle en radiant*/
    float getRotRad()
    {
        float angle = MathH.DistanceToRadiant(m_paths[m_currentVector].X, m_paths[m_currentVector].Y);
        return angle;
    }
}

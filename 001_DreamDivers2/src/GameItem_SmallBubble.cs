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

public class GameItem_SmallBubble : GameItem {
    int count;
    Vector2 pos;
    GameImage giSmallBubble;
    Vector2 velocity = new Vector2(0, 0);
    DBXRow_SmallBubble m_row;

    private GameItem_SmallBubble(DBXRow_SmallBubble row) {
        m_row = row;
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

    public override GameItem[] Clone() {
        return Load(m_row);
    }

    public static GameItem[] Load(DBXRow_SmallBubble row) {
        GameItem_SmallBubble pGameItem = new GameItem_SmallBubble(row);

        pGameItem.tag = row.giTag;
        pGameItem.points.Add(row.point);

        pGameItem.giSmallBubble = XNAGame.Inst.GameData.tilesets["char"]["smallBubble"];

        pGameItem.pos.X = pGameItem.points[0].point.X;
        pGameItem.pos.Y = pGameItem.points[0].point.Y;

        return OneToArray(pGameItem);
    } // Load()

    /* Retourne le type de l'instance de l'itemnageuse*/
    public override GameItemType ItemType() {
        return GameItemType.SmallBubble;
    }

    /* Définit les cercles et les correspond a ce gameitem*/
    public override void registerForCollision(CollisionManager collisionManager) {
        collisionManager.AddGICercleCol(new Cercle(pos, 75), m_idxOf);
    }

    /* Gere la collision des cercles des mains de la nageuse avec ceux de la petite bulle*/
     public override void HandleNageuseMainsCollision(CollisionManager collisionManager, int tag)
     {
         HandleNageuseCollision(collisionManager, tag);
     }

    /* Gere la collision des cercles de la nageuse avec ceux de la petite bulle*/
    public override void HandleNageuseCollision(CollisionManager collisionManager, int tag)
    {
        float nageuseDx = XNAGame.Inst.CurrentLevel.m_nageuse.Pos.X - pos.X;
        float nageuseDy = XNAGame.Inst.CurrentLevel.m_nageuse.Pos.Y - pos.Y;
        Cercle cercleMains = XNAGame.Inst.CurrentLevel.m_nageuse.CercleMains();
        float mainsDx = cercleMains.pos.X - pos.X;
        float mainsDy = cercleMains.pos.Y - pos.Y;

        float nageuseDist = (float)Math.Sqrt(nageuseDx * nageuseDx + nageuseDy * nageuseDy);
        float mainsDist = (float)Math.Sqrt(mainsDx * mainsDx + mainsDy * mainsDy);

        if (nageuseDist < XNAGame.Inst.CurrentLevel.m_nageuse.Cercle().radius + giSmallBubble.srcRect.Width / 2f || mainsDist < cercleMains.radius + giSmallBubble.srcRect.Width / 2f)
        {
            exists = false;
            float speedUp = 2.7f;
            float speedToGetUpWithCurrentSpeed = (float)Math.Sqrt(11f / MathH.clamp(XNAGame.Inst.CurrentLevel.m_nageuse.m_speed, 0.5F, 11F));
            XNAGame.Inst.CurrentLevel.m_nageuse.IncreaseSpeed(speedUp * speedToGetUpWithCurrentSpeed, false);
            XNAGame.Inst.PlaySound("smallBubble");
            float flipRight = 1f;
            float flipleft = 1f;

            XNAGame.Inst.VibrationLeft = MathH.clamp(0.16f * flipleft, 0.1f, 1f);
            XNAGame.Inst.VibrationRight = MathH.clamp(0.16f * flipRight, 0.1f, 1f);
        }
        else
        {
            float dist;
			float angle;
            if (nageuseDist < mainsDist)
            {
                dist = nageuseDist;
                angle = MathH.DistanceToRadiant(nageuseDx, nageuseDy);
            }
            else
            {
                dist = mainsDist;
                angle = MathH.DistanceToRadiant(mainsDx, mainsDy);
            }
			
            if (dist > 200) dist = 200;
            float speed = velocity.Length() + (450 - dist) / 100f;
			
            // fix so the speed is not negative (when evading in higher speeds)
            if(speed < XNAGame.Inst.CurrentLevel.m_nageuse.m_speed)
				speed = XNAGame.Inst.CurrentLevel.m_nageuse.m_speed + 1;
				
			if(speed > 50) speed = 50;
			
            velocity.X = speed * (float)Math.Cos(angle);
            velocity.Y = speed * (float)Math.Sin(angle);
        }
    } // HandleNageuseCollision()

    /* Gere la position des bulles*/
    public override void Update()
    {
        ++count;
        pos.X = pos.X + 0.3f * (float)Math.Sin(count / 5.0f);
        pos.X = pos.X + velocity.X;
        pos.Y = pos.Y + velocity.Y;
        velocity.X *= 0.7f;
        velocity.Y *= 0.7f;
        if (velocity.Length() < 1)
        {
            velocity.X = 0;
            velocity.Y = 0;
        }
    }  

    /* Draw*/
    public override void Draw4(CameraInfo cameraInfo){
		Vector2 posOnScreen = new Vector2(pos.X - cameraInfo.Viewport.Left, pos.Y - cameraInfo.Viewport.Top);
        XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, posOnScreen, giSmallBubble.srcRect, Color.White, 0, giSmallBubble.rotCenter, new Vector2(1, 1), SpriteEffects.None, 0);
    } // Draw()
}

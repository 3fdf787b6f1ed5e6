/*
 * A bubble pickup that wobbles sideways and is pulled toward the swimmer. Touching it removes it
 * and boosts the swimmer's speed. Load builds it from a row and starts it at the row's point.
 * Clone reloads from the same row, so a clone starts fresh rather than where the original drifted.
 * The body and hands collision paths share one handler, which either consumes the bubble or sets
 * its velocity. Update then applies that velocity and damps it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class GameItem_SmallBubble : GameItem
{
    DBXRow_SmallBubble m_row;
    Vector2 velocity = new Vector2(0, 0);
    int count;
    Vector2 pos;
    GameImage giSmallBubble;

    private GameItem_SmallBubble(DBXRow_SmallBubble row)
    {
        m_row = row;
    }

    public override GameItem[] Clone()
    {
        return Load(m_row);
    }

    public static GameItem[] Load(DBXRow_SmallBubble row)
    {
        GameItem_SmallBubble gi = new GameItem_SmallBubble(row);
        gi.tag = row.giTag;
        gi.points.Add(row.point);
        gi.giSmallBubble = XNAGame.Inst.GameData.tilesets["char"]["smallBubble"];
        gi.pos.X = gi.points[0].point.X;
        gi.pos.Y =gi.points[0].point.Y;
        return OneToArray(gi);
    }

    public override GameItemType ItemType()
    {
        return GameItemType.SmallBubble;
    }

    public override void registerForCollision(CollisionManager collisionManager)
    {
        // A fixed radius-75 circle is registered at the bubble's position at registration time.
        collisionManager.AddGICercleCol(new Cercle(pos,75));
    }

    public override void HandleNageuseMainsCollision(CollisionManager collisionManager)
    {
        HandleNageuseCollision(collisionManager);
        return;
    }

    public override void HandleNageuseCollision(CollisionManager collisionManager)
    {
        float dx = XNAGame.Inst.CurrentLevel.m_nageuse.Pos.X - pos.X;
        float dy = XNAGame.Inst.CurrentLevel.m_nageuse.Pos.Y - pos.Y;

        Cercle nageuseMains = XNAGame.Inst.CurrentLevel.m_nageuse.CercleMains();
        float mainsDx = nageuseMains.pos.X - pos.X;
        float mainsDy = nageuseMains.pos.Y - pos.Y;


        float dist = (float)Math.Sqrt(dx * dx + dy * dy);
        float mainsDist = (float)Math.Sqrt(mainsDx * mainsDx + mainsDy * mainsDy);
        // The bubble counts as touched when its distance to the body or to the hands is under that
        // circle's radius plus half the sprite width.
        if ((dist < XNAGame.Inst.CurrentLevel.m_nageuse.Cercle().radius + giSmallBubble.srcRect.Width / 2f) || (mainsDist < nageuseMains.radius + giSmallBubble.srcRect.Width / 2f))
        {
            exists = false;
            float baseDist = 2.7f;
            // The boost shrinks as the swimmer gets faster. At speed 4, sqrt(16/4)=2 gives a boost
            // of 5.4, and at speed 16 it gives 2.7. Speeds under 0.5 are clamped, so the boost is
            // at most about 15.3.
            float coef = (float)Math.Sqrt(16f / MathH.clamp(XNAGame.Inst.CurrentLevel.m_nageuse.m_speed, 0.5f, 16));
            XNAGame.Inst.CurrentLevel.m_nageuse.IncreaseSpeed(baseDist * coef, false);
            XNAGame.Inst.PlaySound("smallBubble");
            // The value 0.16 already lies inside 0.1..1, so both motors get 0.16.
            XNAGame.Inst.VibrationLeft = MathH.clamp(0.16f * 1, 0.1f, 1f);
            XNAGame.Inst.VibrationRight = MathH.clamp(0.16f * 1, 0.1f, 1f);
            return;
        }
        else 
        {
            float maxDist;
            float dir;

            // The nearer of body and hands sets both the pull strength and the direction.
            if (dist < mainsDist)
            {
                maxDist = dist;
                dir = MathH.DistanceToRadiant(dx, dy);
            }
            else
            {
                maxDist = mainsDist;
                dir = MathH.DistanceToRadiant(mainsDx, mainsDy);
            }

            // Distance is capped at 200, so the added speed (450-d)/100 is at least 2.5. At d=50
            // it adds 4.
            if (maxDist > 200)
            {
                maxDist = 200;
            }
            float newSpeed = velocity.Length() + (450 - maxDist) / 100;
            // The bubble always ends faster than the swimmer, by at least 1, and never faster than
            // 50.
            if (newSpeed < XNAGame.Inst.CurrentLevel.m_nageuse.m_speed)
            {
                newSpeed = XNAGame.Inst.CurrentLevel.m_nageuse.m_speed + 1;
            }
            if (newSpeed > 50)
            {
                newSpeed = 50;
            }
            velocity.X = newSpeed * (float)Math.Cos(dir);
            velocity.Y = newSpeed * (float)Math.Sin(dir);
        }
    }

    public override void Update()
    {
        count++;
        // The wobble adds up to 0.3 per update, with a period of 10π, about 31 updates.
        pos.X += (.3f) * (float)Math.Sin((count / 5f));

        pos.X += velocity.X;
        pos.Y += velocity.Y;
        // Velocity decays by 0.7 per update, for example 10, 7, 4.9, 3.43, and it snaps to zero
        // once under 1.
        velocity.X *= .7f;
        velocity.Y *= .7f;
        if (velocity.Length() < 1f)
        {
            velocity.X = 0;
            velocity.Y = 0;
        }
    }

    public override void Draw(CameraInfo cameraInfo)
    {
        {
            // Screen position is world position minus the viewport's top-left.
            Vector2 pos = new Vector2(this.pos.X - cameraInfo.Viewport.Left, this.pos.Y - cameraInfo.Viewport.Top);
            XNAGame.Inst.sb.Draw(
                XNAGame.Inst.GameData.mainTex, pos,
                giSmallBubble.srcRect,
                Color.White, 0.0f, giSmallBubble.rotCenter,
                new Vector2(1, 1),
                SpriteEffects.None, 0.0f);
        }
    }

}

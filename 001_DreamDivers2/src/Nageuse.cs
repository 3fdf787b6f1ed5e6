/*
 * Simulates and draws the player's swimmer. Each tick, HandleInput runs HandleMove. HandleMove
 * blends her decaying momentum with the left stick, bounds the step by a cap and by m_speed, and
 * lets the level resolve collisions. HandleInput then advances the swim animation in step with the
 * distance moved. m_speed shrinks every tick and also serves as her air: DrawAirBar turns it into
 * a gauge, and the level is lost once it falls under 0.5. SetForStart drops her from above Y = 20,
 * where input is ignored until she sinks past it.
 */
using System;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;

public class Nageuse
{
    /// <summary>
    /// Cap on the length of one tick's move when no boost is active; HandleMove lets a boosted cap
    /// decay back down to this value.
    /// </summary>
    public const float MAX_USABLE_SPEED = 11; //Peut etre mettre sur nageuse desc
    /// <summary>
    /// Ceiling that IncreaseSpeed can raise the boosted move cap to.
    /// </summary>
    public const float ABSOLUTE_MAX_USABLE_SPEED = 18; //Peut etre mettre sur nageuse desc
    /// <summary>
    /// Upper bound on m_speed itself, however many boosts are added together.
    /// </summary>
    private const float MAX_STACKABLE_SPEED = 80;

    private PlayerIndex m_controllingPlayer;
    private NageuseDescription m_desc;
    /// <summary>
    /// Displacement from the last successful tick; it carries momentum into the next move, sets the
    /// heading and drives the animation rate.
    /// </summary>
    public Vector2 m_lastMove = new Vector2(0,0);

    private Vector2 m_currentPos;
    private float m_radius = 10;
    /// <summary>
    /// Both the upper bound on one tick's move and the air gauge; HandleMove drains it by 0.5% a
    /// tick.
    /// </summary>
    public float m_speed;
    private float m_currentRot;

    /// <summary>
    /// Move cap in effect now: it starts at MAX_USABLE_SPEED, IncreaseSpeed can raise it, and it
    /// sinks by 0.2 per tick back to that floor.
    /// </summary>
    private float m_currentMaxUsableSpeed = MAX_USABLE_SPEED;

    /// <summary>
    /// Set at start so that an A press still held from the previous screen does not brake; cleared
    /// on the first tick A is seen up.
    /// </summary>
    private bool m_waitingForButtonAUp;
    private int m_currentFrameNum;
    private int m_imgPos;
    /// <summary>
    /// Fractional progress toward the next animation frame, built up from the move length.
    /// </summary>
    private float m_currentFrameNumElapsed;

    /// <summary>
    /// Swim animation cycle; entries 0 and 2 hold the same frame, so the order is 1, 2, 1, 3.
    /// </summary>
    public GameImage[] m_gis = new GameImage[4];

    /// <summary>
    /// Twenty-nine sizes of the air gauge, as outline and fill, picked by DrawAirBar from the
    /// remaining speed.
    /// </summary>
    GameImage[] m_gisAirBarEmpty = new GameImage[29];
    GameImage[] m_gisAirBarFull = new GameImage[29];

    /// <summary>
    /// False until she first gets below Y = 20; until then she sinks straight down at m_speed and
    /// stick input has no effect.
    /// </summary>
    private bool wentBelowSeaLevel;
    /// <summary>
    /// One-tick brake flag, set by SlowDown and cleared at the end of every HandleMove.
    /// </summary>
    private bool m_isSlowedDown;

    private Vector2 m_lastInputVec = new Vector2(0, 0);

    public Nageuse(NageuseDescription desc, Vector2 pos, float rot, float speed, PlayerIndex controllingPlayer, int levelNum)
    {
        m_desc = desc;
        m_currentPos = pos;
        // Initial momentum points along rot, with length speed.
        m_lastMove = new Vector2(speed * (float)Math.Cos(rot), speed * (float)Math.Sin(rot));
        m_currentRot = rot;
        m_speed = speed;
        m_controllingPlayer = controllingPlayer;
        // Frame names are built from levelNum, so each level number passed in needs frames named
        // this way in the char tileset.
        m_gis[0] = XNAGame.Inst.GameData.tilesets["char"]["nageuse" + levelNum.ToString() + "1"];
        m_gis[1] = XNAGame.Inst.GameData.tilesets["char"]["nageuse" + levelNum.ToString() + "2"];
        m_gis[2] = XNAGame.Inst.GameData.tilesets["char"]["nageuse" + levelNum.ToString() + "1"];
        m_gis[3] = XNAGame.Inst.GameData.tilesets["char"]["nageuse" + levelNum.ToString() + "3"];
        m_gisAirBarEmpty[0] = XNAGame.Inst.GameData.tilesets["char"]["AirBarEmpty1"];
        m_gisAirBarEmpty[1] = XNAGame.Inst.GameData.tilesets["char"]["AirBarEmpty2"];
        m_gisAirBarEmpty[2] = XNAGame.Inst.GameData.tilesets["char"]["AirBarEmpty3"];
		m_gisAirBarEmpty[3] = XNAGame.Inst.GameData.tilesets["char"]["AirBarEmpty4"];
        m_gisAirBarEmpty[4] = XNAGame.Inst.GameData.tilesets["char"]["AirBarEmpty5"];
        m_gisAirBarEmpty[5] = XNAGame.Inst.GameData.tilesets["char"]["AirBarEmpty6"];
        m_gisAirBarEmpty[6] = XNAGame.Inst.GameData.tilesets["char"]["AirBarEmpty7"];
        m_gisAirBarEmpty[7] = XNAGame.Inst.GameData.tilesets["char"]["AirBarEmpty8"];
        m_gisAirBarEmpty[8] = XNAGame.Inst.GameData.tilesets["char"]["AirBarEmpty9"];
        m_gisAirBarEmpty[9] = XNAGame.Inst.GameData.tilesets["char"]["AirBarEmpty10"];
        m_gisAirBarEmpty[10] = XNAGame.Inst.GameData.tilesets["char"]["AirBarEmpty11"];
        m_gisAirBarEmpty[11] = XNAGame.Inst.GameData.tilesets["char"]["AirBarEmpty12"];
        m_gisAirBarEmpty[12] = XNAGame.Inst.GameData.tilesets["char"]["AirBarEmpty13"];
        m_gisAirBarEmpty[13] = XNAGame.Inst.GameData.tilesets["char"]["AirBarEmpty14"];
        m_gisAirBarEmpty[14] = XNAGame.Inst.GameData.tilesets["char"]["AirBarEmpty15"];
        m_gisAirBarEmpty[15] = XNAGame.Inst.GameData.tilesets["char"]["AirBarEmpty16"];
        m_gisAirBarEmpty[16] = XNAGame.Inst.GameData.tilesets["char"]["AirBarEmpty17"];
        m_gisAirBarEmpty[17] = XNAGame.Inst.GameData.tilesets["char"]["AirBarEmpty18"];
        m_gisAirBarEmpty[18] = XNAGame.Inst.GameData.tilesets["char"]["AirBarEmpty19"];
        m_gisAirBarEmpty[19] = XNAGame.Inst.GameData.tilesets["char"]["AirBarEmpty20"];
        m_gisAirBarEmpty[20] = XNAGame.Inst.GameData.tilesets["char"]["AirBarEmpty21"];
        m_gisAirBarEmpty[21] = XNAGame.Inst.GameData.tilesets["char"]["AirBarEmpty22"];
        m_gisAirBarEmpty[22] = XNAGame.Inst.GameData.tilesets["char"]["AirBarEmpty23"];
        m_gisAirBarEmpty[23] = XNAGame.Inst.GameData.tilesets["char"]["AirBarEmpty24"];
        m_gisAirBarEmpty[24] = XNAGame.Inst.GameData.tilesets["char"]["AirBarEmpty25"];
        m_gisAirBarEmpty[25] = XNAGame.Inst.GameData.tilesets["char"]["AirBarEmpty26"];
        m_gisAirBarEmpty[26] = XNAGame.Inst.GameData.tilesets["char"]["AirBarEmpty27"];
        m_gisAirBarEmpty[27] = XNAGame.Inst.GameData.tilesets["char"]["AirBarEmpty28"];
        m_gisAirBarEmpty[28] = XNAGame.Inst.GameData.tilesets["char"]["AirBarEmpty29"];

        m_gisAirBarFull[0] = XNAGame.Inst.GameData.tilesets["char"]["AirBarFull1"];
        m_gisAirBarFull[1] = XNAGame.Inst.GameData.tilesets["char"]["AirBarFull2"];
        m_gisAirBarFull[2] = XNAGame.Inst.GameData.tilesets["char"]["AirBarFull3"];
        m_gisAirBarFull[3] = XNAGame.Inst.GameData.tilesets["char"]["AirBarFull4"];
        m_gisAirBarFull[4] = XNAGame.Inst.GameData.tilesets["char"]["AirBarFull5"];
        m_gisAirBarFull[5] = XNAGame.Inst.GameData.tilesets["char"]["AirBarFull6"];
        m_gisAirBarFull[6] = XNAGame.Inst.GameData.tilesets["char"]["AirBarFull7"];
        m_gisAirBarFull[7] = XNAGame.Inst.GameData.tilesets["char"]["AirBarFull8"];
        m_gisAirBarFull[8] = XNAGame.Inst.GameData.tilesets["char"]["AirBarFull9"];
        m_gisAirBarFull[9] = XNAGame.Inst.GameData.tilesets["char"]["AirBarFull10"];
        m_gisAirBarFull[10] = XNAGame.Inst.GameData.tilesets["char"]["AirBarFull11"];
        m_gisAirBarFull[11] = XNAGame.Inst.GameData.tilesets["char"]["AirBarFull12"];
        m_gisAirBarFull[12] = XNAGame.Inst.GameData.tilesets["char"]["AirBarFull13"];
        m_gisAirBarFull[13] = XNAGame.Inst.GameData.tilesets["char"]["AirBarFull14"];
        m_gisAirBarFull[14] = XNAGame.Inst.GameData.tilesets["char"]["AirBarFull15"];
        m_gisAirBarFull[15] = XNAGame.Inst.GameData.tilesets["char"]["AirBarFull16"];
        m_gisAirBarFull[16] = XNAGame.Inst.GameData.tilesets["char"]["AirBarFull17"];
        m_gisAirBarFull[17] = XNAGame.Inst.GameData.tilesets["char"]["AirBarFull18"];
        m_gisAirBarFull[18] = XNAGame.Inst.GameData.tilesets["char"]["AirBarFull19"];
        m_gisAirBarFull[19] = XNAGame.Inst.GameData.tilesets["char"]["AirBarFull20"];
        m_gisAirBarFull[20] = XNAGame.Inst.GameData.tilesets["char"]["AirBarFull21"];
        m_gisAirBarFull[21] = XNAGame.Inst.GameData.tilesets["char"]["AirBarFull22"];
        m_gisAirBarFull[22] = XNAGame.Inst.GameData.tilesets["char"]["AirBarFull23"];
        m_gisAirBarFull[23] = XNAGame.Inst.GameData.tilesets["char"]["AirBarFull24"];
        m_gisAirBarFull[24] = XNAGame.Inst.GameData.tilesets["char"]["AirBarFull25"];
        m_gisAirBarFull[25] = XNAGame.Inst.GameData.tilesets["char"]["AirBarFull26"];
        m_gisAirBarFull[26] = XNAGame.Inst.GameData.tilesets["char"]["AirBarFull27"];
        m_gisAirBarFull[27] = XNAGame.Inst.GameData.tilesets["char"]["AirBarFull28"];
        m_gisAirBarFull[28] = XNAGame.Inst.GameData.tilesets["char"]["AirBarFull29"];
    }

    public void SetForStart(float posX, float speed)
    {
        m_currentPos.X = posX;
        // Starts her above the Y = 20 line, so she first falls straight down (see HandleMove)
        // before the player gets control.
        m_currentPos.Y = -139;
        m_speed = speed;
        // Initial momentum points straight down, the same way as the forced fall.
        m_lastMove = new Vector2(0, speed);
        m_lastInputVec = new Vector2(0, -1);
        ((GameplayCamera)XNAGame.Inst.CurrentLevel.m_camera).InitOffSet();
        m_waitingForButtonAUp = true; //Previent du spam de bouton A
        wentBelowSeaLevel = false;
    }

    public NageuseDescription NageuseDescription
    {
        get { return m_desc; }
    }

    public Vector2 Pos
    {
        get { return m_currentPos; }
    }

    public float Rot
    {
        get { return m_currentRot; }
    }

    public void IncreaseSpeed(float value, bool canGoOverMax)
    {
        m_speed += value;
        if(canGoOverMax == true) //Pour monter temporairement la vitesse max de la nageuse
        {
            // Only the part of a boost that fits under ABSOLUTE_MAX_USABLE_SPEED raises the cap.
            // With the cap at 11 and a value of 10, the cap rises by 7 to 18, while m_speed still
            // gains the full 10.
            float realV = MathH.clamp(value, 0, ABSOLUTE_MAX_USABLE_SPEED - m_currentMaxUsableSpeed);
            m_currentMaxUsableSpeed += realV;
        }
        if (m_speed > MAX_STACKABLE_SPEED) //Pour avoir une limite pour le cumulable
        {
            m_speed = MAX_STACKABLE_SPEED;
        }
    }

    /// <summary>
    /// The brake applies to the next HandleMove only, so a caller wanting it to last must call this
    /// every tick.
    /// </summary>
    public void SlowDown()
    {
        m_isSlowedDown = true;
    }

    public Cercle Cercle()
    {
        return new Cercle(m_currentPos, m_radius);
    }

    public Cercle CercleMains()
    {
        // Hand circle, 50 units ahead of the centre along the heading.
        Vector2 pos = new Vector2(Pos.X+50*(float)Math.Cos(m_currentRot), Pos.Y+50*(float)Math.Sin(m_currentRot));
        return new Cercle(pos, 8);
    }

    /// <summary>
    /// The four foot circles step back along the heading at 35, 50, 65 and 80 units, with radii
    /// shrinking from 12 to 5.
    /// </summary>
    public Cercle CerclePieds1()
    {
        Vector2 pos = new Vector2(Pos.X-35*(float)Math.Cos(m_currentRot), Pos.Y-35*(float)Math.Sin(m_currentRot));
        return new Cercle(pos, 12);
    }

    public Cercle CerclePieds2()
    {
        Vector2 pos = new Vector2(Pos.X-50*(float)Math.Cos(m_currentRot), Pos.Y-50*(float)Math.Sin(m_currentRot));
        return new Cercle(pos, 8);
    }

    public Cercle CerclePieds3()
    {
        Vector2 pos = new Vector2(Pos.X - 65 * (float)Math.Cos(m_currentRot), Pos.Y - 65 * (float)Math.Sin(m_currentRot));
        return new Cercle(pos, 7);
    }

    public Cercle CerclePieds4()
    {
        Vector2 pos = new Vector2(Pos.X - 80 * (float)Math.Cos(m_currentRot), Pos.Y - 80 * (float)Math.Sin(m_currentRot));
        return new Cercle(pos, 5);
    }

    public void HandleInput(InputState inputState)
    {
        m_currentFrameNum++;

        HandleMove(inputState);

        // Animation rate follows distance moved. A move of length 11 adds 0.25, so the frame
        // changes every fifth tick and 0.25 carries over.
        m_currentFrameNumElapsed += m_lastMove.Length() / 44f;
        if (m_currentFrameNumElapsed > 1)
        {
            m_currentFrameNumElapsed--;
            m_imgPos++;
            // Wraps after the fourth entry of m_gis.
            if (m_imgPos > 3)
                m_imgPos = 0;
        }
    }

    private void HandleMove(InputState inputState)
    {
        if (!inputState.IsButtonDown(Buttons.A, m_controllingPlayer))
        {
            m_waitingForButtonAUp = false;
        }

        // Boost decay: a cap of 18 returns to 11 after 35 ticks, and the clamp's floor stops it
        // going below MAX_USABLE_SPEED.
        m_currentMaxUsableSpeed = MathH.clamp(m_currentMaxUsableSpeed - 0.2f, MAX_USABLE_SPEED, 99999f);
        
        // The drain is proportional, so m_speed falls about 0.5% each tick, and only IncreaseSpeed
        // raises it again.
        m_speed -= 0.005f * m_speed;

        // Out of air: speed is held at 0.5 and the level is told it is lost.
        if (m_speed < 0.5f)
        {
            m_speed = 0.5f;
			XNAGame.Inst.CurrentLevel.Lose(DeathMockScreen.DeathType.NoAir);
        }

        // Momentum: 90% of the last move carries into this one.
        Vector2 MoveInput = new Vector2(m_lastMove.X * 0.9f, m_lastMove.Y * 0.9f);

        Vector2 controlStick = inputState.LeftThumbstick(m_controllingPlayer);
        // Stick up gives positive Y while screen Y grows downward, so the sign is flipped.
        controlStick.Y = -controlStick.Y;

        bool noStickInput = false;
        if (controlStick.X == 0 && controlStick.Y == 0)
        {
            noStickInput = true;
            // With no stick input the diver keeps her last heading. A zero last move is not
            // normalized, since that gives NaN; it goes to the else branch and she stays put.
            controlStick = new Vector2(m_lastMove.X, m_lastMove.Y);
            if (controlStick != Vector2.Zero)
                controlStick.Normalize();
        }

        Vector2 stickMove = new Vector2(0, 0);
        // The stick's push has length 0.5 plus a tenth of the last move's length. After a move of
        // 10 that is 1.5, added to the 9 carried as momentum.
        if (controlStick.X != 0 || controlStick.Y != 0) // MU9 donc pas possible de faire comme sur PC !=null
        {
            stickMove = controlStick;
            stickMove.Normalize();
            float stickFactor = 0.5f + m_lastMove.Length() * 0.1f;
            stickMove.X = stickMove.X * stickFactor;
            stickMove.Y = stickMove.Y * stickFactor;
        }
        else
        {
            MoveInput = new Vector2(m_lastMove.X, m_lastMove.Y);
        }

		float slowDown = 0.85f;

        // Braking: holding A after the start-up release, or letting go of the stick, scales the
        // whole move by 0.85.
        if ((inputState.IsButtonDown(Buttons.A, m_controllingPlayer) && !m_waitingForButtonAUp) || noStickInput)
        {
            MoveInput.X *= slowDown;
            MoveInput.Y *= slowDown;
            stickMove.X *= slowDown;
            stickMove.Y *= slowDown;
        }

        // SlowDown stacks another factor of 0.9 on top of any braking.
        if (m_isSlowedDown)
        {
            MoveInput.X *= 0.9f; //Mettre en AttackPower
            MoveInput.Y *= 0.9f;
            stickMove.X *= 0.9f;
            stickMove.Y *= 0.9f;
        }

        Vector2 move = new Vector2(MoveInput.X + stickMove.X, MoveInput.Y + stickMove.Y);

        // A move longer than the current, possibly boosted, cap is cut down to it. With a boosted
        // cap of 18 a move of 15 stays 15, and a move of 20 becomes 18.
        if (move.Length() > m_currentMaxUsableSpeed)
        {
            move = Vector2.Multiply(move, m_currentMaxUsableSpeed / move.Length());
        }

        // The step never exceeds m_speed, so low air also means slow swimming.
        if (move.Length() > m_speed)
        {
            move = Vector2.Multiply(move, m_speed / move.Length());
        }

        Vector2 nextPos = new Vector2(m_currentPos.X + move.X, m_currentPos.Y + move.Y);
        bool died = false;
        // Before she first gets under Y = 20, input is ignored and she sinks straight down by
        // m_speed.
        if(wentBelowSeaLevel == false)
        {
            nextPos.X = m_currentPos.X;
            nextPos.Y = m_currentPos.Y + m_speed;
        }
        else
        {
            // Once under, she cannot rise back above Y = 20.
            if (nextPos.Y < 20)
            {
                nextPos.Y = 20;
            }
        }
        // The level resolves the step against obstacles. It returns the position actually reached
        // and sets died on a fatal hit.
        Vector2 realPos = XNAGame.Inst.CurrentLevel.levelDescription.level.ComputeNageuseMove(m_currentPos, nextPos, ref died);
        if (died == true)
        {
            // On death, position, momentum and heading are left as they were.
            XNAGame.Inst.CurrentLevel.Lose(DeathMockScreen.DeathType.Obstacle);
        }
        else
        {
            // Momentum records the intended step, not the step to realPos, so a blocked move keeps
            // its speed for the next tick.
            m_lastMove.X = nextPos.X - m_currentPos.X;
            m_lastMove.Y = nextPos.Y - m_currentPos.Y;
            m_currentPos = realPos;
            m_currentRot = MathH.DistanceToRadiant(m_lastMove.X, m_lastMove.Y);
            // Once set, the surface flag stays set until SetForStart clears it.
            if (m_currentPos.Y > 20)
            {
                wentBelowSeaLevel = true;
            }
        }
        // Cleared here so that SlowDown acts for a single tick.
        m_isSlowedDown = false;
    }

    public void Draw(Rectangle viewport)
    {
        //Nageuse
        Vector2 pos = new Vector2(m_currentPos.X - viewport.Left, m_currentPos.Y - viewport.Top);
        // World position becomes screen position by subtracting the viewport's top-left. The
        // sprite turns about its own rotation centre to face the heading.
        XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, pos, m_gis[m_imgPos].srcRect, Color.White, m_currentRot, m_gis[m_imgPos].rotCenter, new Vector2(1, 1), SpriteEffects.None, 0f);
    }

    /// <summary>
    /// Maps remaining speed to a gauge: the square root of m_speed over 10, less 0.05, picks one of
    /// 29 bar sizes, and that value times 1.45 sets how much is filled. At speed 30: 0.548 − 0.05 =
    /// 0.498, size (0.498 − 0.05) / 0.02 = 22, fill 0.72. The last size is reached from speed about
    /// 44 and a full fill from about 55.
    /// </summary>
    public void DrawAirBar()
    {
        //Constantes

        float scale = 1;

        float pourcentUsable = 0;
        float baseGirond = 0;
        float pourAfficher = 0;
        int pourAfficherTalleImage = 0;
        if (m_speed > 0)
        {
            baseGirond = (float)Math.Sqrt(m_speed);
            pourcentUsable = baseGirond/10;
            pourcentUsable -= 0.05f; //Pour avoir moins de Warning
            
            if (pourcentUsable < 0)
                pourcentUsable = 0;
            if (pourcentUsable > 1)
                pourcentUsable = 1;

            // The size index grows one step per 0.02 above 0.05 and is held within the 29 images.
            pourAfficherTalleImage = (int)((pourcentUsable - 0.05f) / 0.02f);
            
            if (pourAfficherTalleImage < 0)
                pourAfficherTalleImage = 0;
            if (pourAfficherTalleImage > 28)
                pourAfficherTalleImage = 28;

            pourAfficher = pourcentUsable;
            pourAfficher *= 1.45f;

            if (pourAfficher < 0)
                pourAfficher = 0;

            if (pourAfficher > 1)
                pourAfficher = 1;
        }
        
        //DessinEmpty
        Rectangle viewport = new Rectangle(1280-(int)(70+m_gisAirBarEmpty[pourAfficherTalleImage].srcRect.Width*scale), 30, (int)(m_gisAirBarEmpty[pourAfficherTalleImage].srcRect.Width * scale), (int)(m_gisAirBarEmpty[pourAfficherTalleImage].srcRect.Height * scale));
        // The origin is the image's bottom-left and it is drawn at the rectangle's bottom-left, so
        // the bar is anchored at its base. The rectangle puts the right edge 70 pixels left of x =
        // 1280 and the top at y = 30.
        Vector2 rotCenter = new Vector2(0, viewport.Height / scale);
        Vector2 pos = new Vector2((float)viewport.X, (float)viewport.Bottom);
        XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, pos, m_gisAirBarEmpty[pourAfficherTalleImage].srcRect, Color.White, 0, rotCenter, scale, SpriteEffects.None, 0);
        
        //Draw1
        if (pourAfficher > 0)
        {
            //Dessin1
            int firstImageBarDrawHeight = (int)(m_gisAirBarFull[pourAfficherTalleImage].srcRect.Height * pourAfficher);
            // The fill crops the bottom rows of the full image and uses the same bottom anchor, so
            // it rises from the base of the outline.
            rotCenter = new Vector2(0, firstImageBarDrawHeight);

            Rectangle image1CropRect = new Rectangle(m_gisAirBarFull[pourAfficherTalleImage].srcRect.Left, m_gisAirBarFull[pourAfficherTalleImage].srcRect.Bottom - firstImageBarDrawHeight, m_gisAirBarFull[pourAfficherTalleImage].srcRect.Width, firstImageBarDrawHeight);
            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, pos, image1CropRect, Color.White, 0, rotCenter, scale, SpriteEffects.None, 0);
        }
    }
}

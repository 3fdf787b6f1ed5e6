using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

public class Nageuse
{
    /// <summary>
    /// 16 is the floor of the usable movement cap. Boosts may raise that cap up to 22. Speed
    /// itself, the air, is capped at 200.
    /// </summary>
    public const float MAX_USABLE_SPEED = 16;
    public const float ABSOLUTE_MAX_USABLE_SPEED = 22;
    private const float MAX_STACKABLE_SPEED = 200;

    PlayerIndex m_controllingPlayer;

    /// <summary>
    /// La description de la nageuse
    /// </summary>
    NageuseDescription m_desc;

    /// <summary>
    /// La position actuelle de la nageuse
    /// </summary>
    Vector2 m_currentPos;

    /// <summary>
    /// Speed du sprooting. C'est un float.
    /// </summary>
    public float m_speed;

    /// <summary>
    /// Vecteur de déplacement de la nageuse
    /// </summary>
    public Vector2 m_lastMove = new Vector2(0, 0);



    /// <summary>
    /// Rotation en radiant de la nageuse
    /// </summary>
    float m_currentRot;

    /// <summary>
    /// Le rayon de sa hitbox (cercle de detection)
    /// </summary>
    float m_radius = 10;

    /// <summary>
    /// Speed max utilisable pendant la nage
    /// </summary>
    float m_currentMaxUsableSpeed = MAX_USABLE_SPEED;

    /// <summary>
    /// Le ticket qui faut relacher avant de rentrer en mode radeau
    /// </summary>
    bool m_waitingForButtonAUp = false;

    /// <summary>
    /// Le Tableau des images de la sirene
    /// </summary>
    public GameImage[] m_gis = new GameImage[4];

    /// <summary>
    /// Image actuelle
    /// </summary>
    private int m_currentFrameNum = 0;

    /// <summary>
    /// Image de la sirene (l'entier entre 0 et 3)
    /// </summary>
    int m_imgPos = 0;

    /// <summary>
    /// Le surplus d'images (elapsed)
    /// </summary>
    float m_currentFrameNumElapsed = 0;

    /// <summary>
    /// Constructeur de la nageuse
    /// </summary>
    public Nageuse(NageuseDescription desc, Vector2 pos, float rot, float speed, PlayerIndex controllingPlayer)
    {
        m_desc = desc;
        m_currentPos = pos;
        // The initial move vector points along rot and has length equal to speed.
        m_lastMove = new Vector2(speed * (float)Math.Cos(rot), speed * (float)Math.Sin(rot));
        m_currentRot = rot;
        m_speed = speed;
        m_controllingPlayer = controllingPlayer;

        // Four frames play in the order 1, 2, 1, 3; nageuseBar1 appears twice.
        m_gis[0] = XNAGame.Inst.GameData.tilesets["char"]["nageuseBar1"];
        m_gis[1] = XNAGame.Inst.GameData.tilesets["char"]["nageuseBar2"];
        m_gis[2] = XNAGame.Inst.GameData.tilesets["char"]["nageuseBar1"];
        m_gis[3] = XNAGame.Inst.GameData.tilesets["char"]["nageuseBar3"];
    }

    /// <summary>
    /// Remet la nageuse en début de partie
    /// </summary>
    public void SetForStart(float posX, float speed)
    {
        m_currentPos.X = posX;
        // Every start places the swimmer at the same Y, -139.
        m_currentPos.Y = -139f;

        m_speed = speed;
        m_lastMove = new Vector2(speed * (float)Math.Cos(m_currentRot), speed * (float)Math.Sin(m_currentRot));

        // initialiser la caméra
        ((GameplayCamera)XNAGame.Inst.CurrentLevel.m_camera).InitOffSet();

        // A button A still held from the previous screen must be released before it can trigger
        // raft mode.
        m_waitingForButtonAUp = true;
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

    /// <summary>
    /// Incrémenter la speed de la nageuse
    /// </summary>
    public void IncreaseSpeed(float value, bool canGoOverMax)
    {
        // incrément
        m_speed += value;

        // The usable cap rises by value, limited to the room left below ABSOLUTE_MAX_USABLE_SPEED.
        // For example, a cap of 16 with value 10 adds only 6, ending at 22.
        if (canGoOverMax)
        {
            float currentAdd = MathH.clamp(value, 0, ABSOLUTE_MAX_USABLE_SPEED - m_currentMaxUsableSpeed);

            m_currentMaxUsableSpeed += currentAdd;
        }
        
            // Only the upper bound is enforced here. Low speed is handled in HandleMove.
            if (m_speed > MAX_STACKABLE_SPEED)
                m_speed = MAX_STACKABLE_SPEED;


    }

    /// <summary>
    /// Retourner le cervle
    /// </summary>
    public Cercle Cercle()
    {
        return new Cercle(m_currentPos, m_radius);
    }

    /// <summary>
    /// Retourner le cervle de main
    /// </summary>
    public Cercle CercleMains()
    {
        // Hitbox circles lie along the body axis: hands 50 px ahead (r 8), feet 35/50/65/80 px
        // behind (r 12/8/7/5), plus the 10 px body circle.
        return new Cercle(new Vector2(m_currentPos.X + 50 * (float)Math.Cos(m_currentRot), m_currentPos.Y + 50 * (float)Math.Sin(m_currentRot)), 8);
    }

    /// <summary>
    /// Retourner le cervle de pieds
    /// </summary>
    public Cercle CerclePieds1()
    {
        return new Cercle(new Vector2(m_currentPos.X - 35 * (float)Math.Cos(m_currentRot), m_currentPos.Y - 35 * (float)Math.Sin(m_currentRot)), 12);
    }

    /// <summary>
    /// Retourner le cervle de pieds
    /// </summary>
    public Cercle CerclePieds2()
    {
        return new Cercle(new Vector2(m_currentPos.X - 50 * (float)Math.Cos(m_currentRot), m_currentPos.Y - 50 * (float)Math.Sin(m_currentRot)), 8);
    }

    /// <summary>
    /// Retourner le cervle de pieds
    /// </summary>
    public Cercle CerclePieds3()
    {
        return new Cercle(new Vector2(m_currentPos.X - 65 * (float)Math.Cos(m_currentRot), m_currentPos.Y - 65 * (float)Math.Sin(m_currentRot)), 7);
    }

    /// <summary>
    /// Retourner le cervle de pieds
    /// </summary>
    public Cercle CerclePieds4()
    {
        return new Cercle(new Vector2(m_currentPos.X - 80 * (float)Math.Cos(m_currentRot), m_currentPos.Y - 80 * (float)Math.Sin(m_currentRot)), 5);
    }
    /// <summary>
    /// Modifier le vecteur de direction par rapport aux entrées
    /// </summary>
    public void HandleInput(InputState inputState)
    {
        m_currentFrameNum++;

        HandleMove(inputState);

        // The animation advances by move length / 64 per update, at most one image per call. At 16
        // px per update that is one image every 4 updates.
        m_currentFrameNumElapsed += m_lastMove.Length() / 64;
        if (m_currentFrameNumElapsed>1)
        {
            m_currentFrameNumElapsed --;
            m_imgPos++;
            if (m_imgPos>3)
                m_imgPos = 0;
        }
    }

    private void HandleMove(InputState inputState)
    {
        if (!inputState.IsButtonDown(Buttons.A, m_controllingPlayer))
            m_waitingForButtonAUp = false;

        // Diminuer la vitesse max utilisable si besoin
        m_currentMaxUsableSpeed = MathH.clamp(m_currentMaxUsableSpeed - 0.2f, MAX_USABLE_SPEED, 99999);

        // Baisser sa vitesse
        m_speed -= 0.01f * m_speed;
        // Speed loses 1% per update, so 200 drops below 0.5 after about 596 updates. Falling below
        // 0.5 loses the level, and the rest of the move still runs this call.
        if (m_speed < 0.5f)
        {
            // evite un peu les bugs d'arrondi
            m_speed = 0.5f;

            XNAGame.Inst.CurrentLevel.Lose();
        }

        // Baisser le vecteur de déplacement
        Vector2 vectorNextMove_fromPrevious = new Vector2(m_lastMove.X * 0.9f, m_lastMove.Y * 0.9f);

        // Vecteur de déplacement par la pad 
        Vector2 thumbStick = inputState.LeftThumbstick(m_controllingPlayer);
        // Stick up is positive Y while world Y grows downward, so the stick's Y is inverted.
        thumbStick.Y = -thumbStick.Y;
        Vector2 directionVector = new Vector2(0, 0);
        // With stick input, the previous move is damped by 10% and a push of length 0.5 +
        // 0.1·|lastMove| is added; a last move of 10 gives a push of 1.5. Without input, the
        // previous move is kept whole and the swimmer glides.
        if (thumbStick.X != 0 || thumbStick.Y != 0)
        {
            directionVector = thumbStick;
            directionVector.Normalize();

            float coef = (0.5f + m_lastMove.Length() * 0.1f);

            directionVector.X *= coef;
            directionVector.Y *= coef;
        }
        else
        {
            vectorNextMove_fromPrevious = new Vector2(m_lastMove.X, m_lastMove.Y);
        }

        // si bouton A enfoncé, c'est le mode radeau
        if (inputState.IsButtonDown(Buttons.A, m_controllingPlayer) && !m_waitingForButtonAUp)
        {
            // Raft mode trims both the carried move and the push by a further 10%.
            vectorNextMove_fromPrevious.X *= 0.9f;
            vectorNextMove_fromPrevious.Y *= 0.9f;
            directionVector.X *= 0.9f;
            directionVector.Y *= 0.9f;
        }

        // Vecteur de mouvement
        Vector2 nextMove = new Vector2(vectorNextMove_fromPrevious.X + directionVector.X, vectorNextMove_fromPrevious.Y + directionVector.Y);
        if (nextMove.Length() > m_currentMaxUsableSpeed)
        {
            nextMove = Vector2.Multiply(nextMove, m_currentMaxUsableSpeed / nextMove.Length());
        }
        // A step never exceeds the current speed, so low air slows the swimmer. At speed 5 a step
        // is at most 5 px.
        if (nextMove.Length() > m_speed)
        {
            nextMove = Vector2.Multiply(nextMove, m_speed / nextMove.Length());
        }


        // Vecteur position
        Vector2 newNagWishedPos = new Vector2(m_currentPos.X + nextMove.X, m_currentPos.Y + nextMove.Y);

        // Déterminer si la nageuse est morte pour obstacle ou pas. 
        bool isDead = false;
        // The level resolves the wished move against obstacles. It may return an adjusted position
        // and sets isDead.
        Vector2 newNagPos = XNAGame.Inst.CurrentLevel.levelDescription.level.ComputeNageuseMove(m_currentPos, newNagWishedPos, ref isDead);

        // On est mort, boom !
        if (isDead)
        {
            XNAGame.Inst.CurrentLevel.Lose();
        }
        else
        {
            // The wished move is stored, not the resolved one, so momentum and facing keep the
            // intended direction even when blocked.
            m_lastMove.X = newNagWishedPos.X - m_currentPos.X;
            m_lastMove.Y = newNagWishedPos.Y - m_currentPos.Y;

            // Déplacer
            m_currentPos = newNagPos;

            // Nouvelle rotation
            m_currentRot = MathH.DistanceToRadiant(m_lastMove.X, m_lastMove.Y);
        }
    }

    /// <summary>
    /// Affiche la nageuse à l'écran
    /// </summary>
    public void Draw(Rectangle viewport)
    {
        Vector2 posOnScreen = new Vector2(m_currentPos.X - viewport.Left, m_currentPos.Y - viewport.Top);
        XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, posOnScreen, m_gis[m_imgPos].srcRect, Color.White, m_currentRot, m_gis[m_imgPos].rotCenter, new Vector2(1, 1), SpriteEffects.None, 0);
    }

    public void DrawAirBar()
    {

        float coef = 0.5f;

        GameImage emptyBar = XNAGame.Inst.GameData.tilesets["char"]["AirBarEmpty"];
        // The air bar is drawn at half scale, with its right edge 100 px in from the 1280 px
        // screen edge and its top 50 px down.
        Rectangle destRect = new Rectangle(Globals.ScrResX - (int)(100 + emptyBar.srcRect.Width * coef), 50, (int)(emptyBar.srcRect.Width * coef), (int)(emptyBar.srcRect.Height * coef));

        // The origin is the bottom of the source image, given in source pixels and hence divided
        // by the scale. Both bars anchor at the same bottom point.
        Vector2 rotCenter = new Vector2(0, destRect.Height / coef);
        Vector2 pos = new Vector2(destRect.X, destRect.Bottom);
        XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, pos, emptyBar.srcRect, Color.White, 0, rotCenter, coef, SpriteEffects.None, 0);

        if (m_speed > 0)
        {
            // coef speed
            float pourcentValeurMax = (float)Math.Sqrt(m_speed) / 10;
            // Fill = sqrt(speed)/10 - 0.05, clamped to 0..1. Speed 100 gives 0.95, and the bar is
            // full from 110.25 upward.
            pourcentValeurMax -= 0.05f;
            if (pourcentValeurMax < 0) pourcentValeurMax = 0;
            if (pourcentValeurMax > 1) pourcentValeurMax = 1;

            GameImage fullBar = XNAGame.Inst.GameData.tilesets["char"]["AirBarFull"];
            int barHeight = (int)(fullBar.srcRect.Height * (pourcentValeurMax));
            rotCenter = new Vector2(0, barHeight);
            // Takes the bottom barHeight rows of the full image, so the bar fills from the bottom
            // up.
            Rectangle rect = new Rectangle(fullBar.srcRect.Left, fullBar.srcRect.Bottom - barHeight, fullBar.srcRect.Width, barHeight);

            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, pos, rect, Color.White, 0, rotCenter, coef, SpriteEffects.None, 0);
        }
    }
}

/*
 * Runs the dive-start screen, where a swimmer pointer sweeps back and forth along a horizontal
 * bar. A new press of left thumbstick down locks its position and converts it into a level x
 * start. That start and a fixed speed go to the level's swimmer, and the screen is removed at
 * once. HandleInput advances the sweep, the gamepad rumble and the frame counter on every active
 * frame, while Draw only reads that state and layers the pointer between two over-sea passes.
 * m_currentPos is a screen x tied to level x through POS_MIN_X and the level's DiveStartX.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;


public class DiveScreen : GameScreen
{
    /// <summary>
    /// Screen x range of the sweep is 1000 pixels; at 10 pixels per frame one pass end to end takes
    /// 100 frames.
    /// </summary>
    public const int POS_MIN_X = 140;
    private const int POS_MAX_X = 1140;
    private const int SPEED_MIN_Y = 150;
    private const int SPEED_MAX_Y = 540;
    /// <summary>
    /// Base screen y of the pointer, which Draw bobs by plus or minus 10.
    /// </summary>
    private const int POS_NAGEUSE_Y = 611;
    private const int SPEED_NAGEUSE_X = 1071;

    private const int POS_SPEED_1 = 10;
    private const int POS_SPEED_2 = 0;
    private const int SPEED_SPEED_1 = 10;
    private const int SPEED_SPEED_2 = 0;

    public float RetStartX;
    public float RetSpeed;


    private Microsoft.Xna.Framework.PlayerIndex m_controllingPlayer;

    private float m_pauseAlpha;

    private enum state
    {
        position1,
        position2,
        speed1,
        speed2,
        WaitingToDive
    }
    private int frameCount = 0;
    private float m_pos1;
    private float m_pos2;
    private float m_speed1;
    private float m_speed2;

    private float m_currentPos = POS_MIN_X;
    private float m_currentDirection = 1;
    private Vector2 posBar = new Vector2(POS_MIN_X, 630);
    private Vector2 speedBar = new Vector2(1095, 150);
    private state m_state;

    private GameImage giBarrePosition;
    private GameImage giBarreSpeed;
    private GameImage giPointeur;

    private Texture2D m_texTip;

    public DiveScreen(PlayerIndex pControllingPlayer)
    {
        this.m_controllingPlayer = pControllingPlayer;
        ControllingPlayer = pControllingPlayer;


        TransitionOnTime = TimeSpan.FromSeconds(1.5);
        TransitionOffTime = TimeSpan.FromSeconds(.5);

        giBarrePosition = XNAGame.Inst.GameData.tilesets["char"]["barrePosition"];
        // The key is "nageuse", the level number and "1"; level 3 gives "nageuse31".
        giPointeur = XNAGame.Inst.GameData.tilesets["char"]["nageuse" + XNAGame.Inst.CurrentLevel.levelDescription.level.levelNumber.ToString() + "1"];

        // Each value from 1 to 6 picks the matching tip texture; any other value leaves m_texTip
        // null.
        int tipNum = MathH.RandomInt(1, 6);

        if (tipNum == 1)
        {
            m_texTip = XNAGame.Inst.GameData.texMenuTip1;
        }
        else if (tipNum == 2)
        {
            m_texTip = XNAGame.Inst.GameData.texMenuTip2;
        }
        else if (tipNum == 3)
        {
            m_texTip = XNAGame.Inst.GameData.texMenuTip3;
        }
        else if (tipNum == 4)
        {
            m_texTip = XNAGame.Inst.GameData.texMenuTip4;
        }
        else if (tipNum == 5)
        {
            m_texTip = XNAGame.Inst.GameData.texMenuTip5;
        }
        else if (tipNum == 6)
        {
            m_texTip = XNAGame.Inst.GameData.texMenuTip6;
        }

        // Starts the pointer where it maps back to the diver's current x. With DiverX 400 and
        // DiveStartX 300 it starts at 140 + 100 = 240, and diving immediately passes 300 + 240 -
        // 140 = 400 to SetForStart.
        m_currentPos = POS_MIN_X + XNAGame.Inst.CurrentLevel.levelDescription.level.DiverX - XNAGame.Inst.CurrentLevel.levelDescription.level.DiveStartX;
    }


    public override void LoadContent()
    {
        // Resets the game's elapsed time so time spent loading is not counted as one long first
        // frame.
        ScreenManager.Game.ResetElapsedTime();
    }


    public override void UnloadContent()
    {
    }



    public override void Update(GameTime gameTime, InputState inputState,
                                       bool otherScreenHasFocus,
                                       bool coveredByOtherScreen)
    {
        // Passing false for coveredByOtherScreen keeps the base transition moving toward Active
        // even under the pause menu; only m_pauseAlpha reacts to being covered.
        base.Update(gameTime, inputState, otherScreenHasFocus, false);

        // Steps of 1/32 take 32 updates to go fully from 0 to 1 or back.
        if (coveredByOtherScreen)
            m_pauseAlpha = Math.Min(m_pauseAlpha + 1f / 32, 1);
        else
            m_pauseAlpha = Math.Max(m_pauseAlpha - 1f / 32, 0);
    }


    public override void HandleInput(InputState input)
    {
        if (input == null)
            throw new ArgumentNullException("input");
        int playerIndex = (int)ControllingPlayer.Value;

        KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
        GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

        // Counts as a disconnect when the pad is not connected now but the input state reports it
        // as connected before.
        bool gamePadDisconnected = !gamePadState.IsConnected &&
                                    input.GamePadWasConnected[playerIndex];
        PlayerIndex player;

        // frameCount drives the bobbing in Draw, so the bob holds still whenever this screen
        // receives no input calls.
        frameCount++;

        // The pause menu is pushed but this call carries on, so this frame's sweep and dive check
        // still run.
        if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
        {
            ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
        }

        float InitialVibration = 1f;
        float VibrationRange = 500;

        // Rumble follows the pointer: the left motor uses 500 - pos and the right uses pos - 500,
        // each divided by 500. At pos 140 left is 0.72 and right 0; at 1140 left is 0 and right
        // 1.28. Both use the position from before this frame's move.
        XNAGame.Inst.VibrationLeft = MathH.clamp(VibrationRange - m_currentPos, 0, 9999) / VibrationRange * InitialVibration;
        XNAGame.Inst.VibrationRight = MathH.clamp(m_currentPos - VibrationRange, 0, 9999) / VibrationRange * InitialVibration;

        //Position

        m_currentPos += m_currentDirection * POS_SPEED_1;
        // Overshoot is reflected back: 1135 + 10 = 1145 becomes 1140 - 5 = 1135 and the direction
        // turns negative. The lower bound mirrors this at 140.
        if (m_currentPos > POS_MAX_X)
        {
            m_currentPos = POS_MAX_X - (m_currentPos - POS_MAX_X);
            m_currentDirection = -1;
        }
        if (m_currentPos < POS_MIN_X)
        {
            m_currentPos = POS_MIN_X + (POS_MIN_X - m_currentPos);
            m_currentDirection = 1;
        }

        if (input.IsNewButtonPress(Buttons.LeftThumbstickDown, m_controllingPlayer, out player))
        {
            m_pos2 = m_currentPos;
            m_state = state.WaitingToDive;
            m_currentPos = SPEED_MAX_Y;
            m_currentDirection = -1;

            // Converts the locked screen x to level x: DiveStartX 300 and pos 640 give 940.
            // SetForStart then gets 940 - 140 = 800, which is the pointer's offset along the bar
            // added to DiveStartX.
            RetStartX = XNAGame.Inst.CurrentLevel.levelDescription.level.DiveStartX + (float)m_pos2;
            RetSpeed = 11;

            XNAGame.Inst.PlayRandomGameMusic();

            GamePad.SetVibration(m_controllingPlayer, 0f, 0f);

            XNAGame.Inst.CurrentLevel.m_nageuse.SetForStart(RetStartX - POS_MIN_X, RetSpeed);
            // RemoveScreen drops the screen at once, without the 0.5 s transition-off set in the
            // constructor.
            XNAGame.Inst.screenManager.RemoveScreen(this);
        }
    }

    public override void Draw(GameTime gameTime)
    {
        // Immediate mode draws each sprite as it is submitted, so the order of calls below is the
        // layering order.
        XNAGame.Inst.sb.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

        XNAGame.Inst.sb.Draw(XNAGame.Inst.CurrentLevel.texGirlDiving,
            new Vector2(0, 0),
            new Rectangle(0, 0, 1280, 720),
            Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0);

        CameraInfo cameraInfo = XNAGame.Inst.CurrentLevel.m_camera.getCameraInfo(GamePlayState.IsSailing);

        // The over-sea layer is drawn in two passes with opposite flags so the pointer lands
        // between them.
        XNAGame.Inst.CurrentLevel.m_overSea.Draw(cameraInfo, true, false, false, false);

        // Bobs between 601 and 621, one full cycle every 14π, about 44, frames.
        float Y = POS_NAGEUSE_Y + 10 * (float)Math.Cos((frameCount / 7f));

        if (m_state == state.position1)
        {
            // A color of 0.85 on all four channels scales the sprite uniformly, drawing it at 85%
            // under AlphaBlend's premultiplied blending; π/2 turns the pointer a quarter turn.
            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2(m_currentPos, Y), giPointeur.srcRect, new Color(0.85f, 0.85f, 0.85f, 0.85f), (float)Math.PI / 2, giPointeur.rotCenter, 1, SpriteEffects.None, 0);
        }
        else if (m_state == state.position2)
        {
            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2(m_pos1, Y), giPointeur.srcRect, new Color(255, 255, 255, 100), (float)Math.PI / 2, giPointeur.rotCenter, 1, SpriteEffects.None, 0);
            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2(m_currentPos, Y), giPointeur.srcRect, new Color(255, 255, 255, 255), (float)Math.PI / 2, giPointeur.rotCenter, 1, SpriteEffects.None, 0);
        }
        else if (m_state == state.speed1)
        {
            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2(m_pos1, Y), giPointeur.srcRect, new Color(255, 255, 255, 100), (float)Math.PI / 2, giPointeur.rotCenter, 1, SpriteEffects.None, 0);
            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2(m_pos2, Y), giPointeur.srcRect, new Color(255, 255, 255, 100), (float)Math.PI / 2, giPointeur.rotCenter, 1, SpriteEffects.None, 0);
            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2((float)(RetStartX - XNAGame.Inst.CurrentLevel.levelDescription.level.DiveStartX), Y), giPointeur.srcRect, new Color(255, 255, 255, 255), (float)Math.PI / 2, giPointeur.rotCenter, 1, SpriteEffects.None, 0);
            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2(SPEED_NAGEUSE_X, m_currentPos), giPointeur.srcRect, new Color(255, 255, 255, 255), 0, giPointeur.rotCenter, 1, SpriteEffects.None, 0);
        }
        else if (m_state == state.speed2)
        {
            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2(m_pos1, Y), giPointeur.srcRect, new Color(255, 255, 255, 100), (float)Math.PI / 2, giPointeur.rotCenter, 1, SpriteEffects.None, 0);
            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2(m_pos2, Y), giPointeur.srcRect, new Color(255, 255, 255, 100), (float)Math.PI / 2, giPointeur.rotCenter, 1, SpriteEffects.None, 0);
            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2((float)(RetStartX - XNAGame.Inst.CurrentLevel.levelDescription.level.DiveStartX), Y), giPointeur.srcRect, new Color(255, 255, 255, 255), (float)Math.PI / 2, giPointeur.rotCenter, 1, SpriteEffects.None, 0);
            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2(SPEED_NAGEUSE_X, m_speed1), giPointeur.srcRect, new Color(255, 255, 255, 100), 0, giPointeur.rotCenter, 1, SpriteEffects.None, 0);
            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2(SPEED_NAGEUSE_X, m_currentPos), giPointeur.srcRect, new Color(255, 255, 255, 255), 0, giPointeur.rotCenter, 1, SpriteEffects.None, 0);
        }
        else
        {
            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2(m_pos1, Y), giPointeur.srcRect, new Color(255, 255, 255, 100), (float)Math.PI / 2, giPointeur.rotCenter, 1, SpriteEffects.None, 0);
            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2(m_pos2, Y), giPointeur.srcRect, new Color(255, 255, 255, 100), (float)Math.PI / 2, giPointeur.rotCenter, 1, SpriteEffects.None, 0);
        }

        XNAGame.Inst.CurrentLevel.m_overSea.Draw(cameraInfo, false, true, true, true);

        XNAGame.Inst.sb.End();
    }

}

/*
 * Shows the dive picture with a position bar over the level and lets the controlling player choose
 * where the dive starts. A pointer sweeps back and forth along the bar, once per HandleInput call,
 * while the rumble motors follow its position; the first A press stores a position and speeds the
 * sweep up, the second stores another one. Their midpoint, offset by the level's DiveStartX,
 * becomes the start point, after which the screen starts the music, stops the rumble, sets up the
 * swimmer and removes itself. Pause or a lost gamepad opens the pause menu instead.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GameStateManagementSample
{
    /// <summary>
    /// Background screen behind the in-game. The player picks two positions on the bar;
    /// their middle sets the starting point of the dive. Press A twice to select both positions
    /// </summary>
    class DiveScreen : GameScreen
    {
        /// <summary>
        /// Left and right ends of the sweep in screen pixels, and the pointer's row; POS_MIN_X is
        /// also subtracted from the start passed to the swimmer.
        /// </summary>
        public const int POS_MIN_X = 140;
        const int POS_MAX_X = 1140;
        const int POS_NAGEUSE_Y = 581;
        /// <summary>
        /// Pixels the pointer moves per input call in the first and second pick.
        /// </summary>
        const int POS_SPEED_1 = 10;
        const int POS_SPEED_2 = 25;
        const int SPEED_MIN_Y = 150;
        const int SPEED_MAX_Y = 540;
        const int SPEED_NAGEUSE_X = 1071;
        const int SPEED_SPEED_1 = 10;
        const int SPEED_SPEED_2 = 25;


        enum state {position1, position2, speed1, speed2, WaitingToDive};
        PlayerIndex m_controllingPlayer;
        float m_pauseAlpha;

        /// <summary>
        /// Results filled on the second A press: the start x in level terms and the speed handed to
        /// the swimmer.
        /// </summary>
        public float RetStartX;
        public float RetSpeed;

        /// <summary>
        /// Sweep state shared by HandleInput and Draw: the pointer starts at the left end heading
        /// right, and m_currentDirection is +1 or -1.
        /// </summary>
        float m_currentPos = POS_MIN_X;
        float m_pos1;
        float m_pos2;
        float m_speed1;
        float m_speed2;
        float m_currentDirection = 1;

        state m_state = state.position1;

        GameImage giBarrePosition;
        GameImage giBarreSpeed;
        GameImage giPointeur;
        
        /// <summary>
        /// The position bar sits 19 pixels below the pointer row with its left edge at the sweep's
        /// minimum.
        /// </summary>
        Vector2 posBar = new Vector2(POS_MIN_X, POS_NAGEUSE_Y + 19);
        Vector2 speedBar = new Vector2(SPEED_NAGEUSE_X + 24, SPEED_MIN_Y);
        Texture2D m_texTip;


        public DiveScreen(PlayerIndex m_controllingPlayer)
        {
            this.m_controllingPlayer = m_controllingPlayer;
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            giBarrePosition = XNAGame.Inst.GameData.tilesets["char"]["barrePosition"];
            giBarreSpeed = XNAGame.Inst.GameData.tilesets["char"]["barreSpeed"];
            giPointeur = XNAGame.Inst.GameData.tilesets["char"]["nageuseBar"];

            // Each instance shows one tip texture chosen at random.
            int i = MathH.RandomInt(1, 6);
            if (i == 1) this.m_texTip = XNAGame.Inst.GameData.texMenuTip1;
            else if (i == 2) this.m_texTip = XNAGame.Inst.GameData.texMenuTip2;
            else if (i == 3) this.m_texTip = XNAGame.Inst.GameData.texMenuTip3;
            else if (i == 4) this.m_texTip = XNAGame.Inst.GameData.texMenuTip4;
            else if (i == 5) this.m_texTip = XNAGame.Inst.GameData.texMenuTip5;
            else if (i == 6) this.m_texTip = XNAGame.Inst.GameData.texMenuTip6;
        }

        public override void LoadContent()
        {
            // Resets the game clock so the time spent loading is not caught up in a burst of
            // updates.
            ScreenManager.Game.ResetElapsedTime();
        }


        public override void UnloadContent()
        { }


        public override void Update(GameTime gameTime, InputState inputState, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Passing false keeps the base class from transitioning this screen off while the
            // pause menu covers it.
            base.Update(gameTime, inputState, otherScreenHasFocus, false);

            // Gradually fade in or out depending on whether we are covered by the pause screen.
            if (coveredByOtherScreen)
            {
                // Steps 1/32 per update, so a full fade takes 32 updates, clamped to 0..1.
                m_pauseAlpha = Math.Min(m_pauseAlpha + 1f / 32, 1);
            }
            else
                m_pauseAlpha = Math.Max(m_pauseAlpha - 1f / 32, 0);
        }


        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // ControllingPlayer must have a value, so the screen has to be added with a
            // controlling player.
            int playerIndex = (int)ControllingPlayer.Value;

            PlayerIndex player;


            // Look up inputs for the active player profile.
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];
            // Counts as disconnected only if the pad was connected earlier, so a pad that was
            // never connected does not trigger the pause menu.
            bool gamePadDisconnected = !gamePadState.IsConnected && input.GamePadWasConnected[playerIndex];

            // Pausing takes precedence: the pointer does not move and no A press is read on that
            // call.
            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
            }
            else
            {
                if (m_state == state.position1)
                {
                    float proximiteBord = 0.5f;
                    float positionDansBande = 500;
                    // Left rumble grows as the pointer goes left of x 500 and right rumble as it
                    // goes right: at x 140 left is 360 / 500 * 0.5 = 0.36, at x 1140 right is 640
                    // / 500 * 0.5 = 0.64, and both are 0 at x 500.
                    XNAGame.Inst.VibrationLeft = MathH.clamp(positionDansBande - m_currentPos, 0, 9999) / positionDansBande * proximiteBord;
                    XNAGame.Inst.VibrationRight = MathH.clamp(m_currentPos - positionDansBande, 0, 9999) / positionDansBande * proximiteBord;

                    m_currentPos += m_currentDirection * POS_SPEED_1;

                    // Overshoot is reflected back: from 1135 moving +10 the pointer reaches 1145,
                    // is set to 1140 - 5 = 1135 and turns left.
                    if (m_currentPos > POS_MAX_X)
                    {
                        m_currentPos = POS_MAX_X - (m_currentPos - POS_MAX_X);
                        m_currentDirection = -1;
                    }
                    if (m_currentPos < POS_MIN_X)
                    {
                        // Mirror case at the left end: 145 moving -10 becomes 140 + 5 = 145
                        // heading right.
                        m_currentPos = POS_MIN_X + (POS_MIN_X - m_currentPos);
                        m_currentDirection = 1;
                    }

                    // IsNewButtonPress reports only the press edge, so a held A does not also take
                    // the second pick on the next call.
                    if (input.IsNewButtonPress(Buttons.A, m_controllingPlayer, out player))
                    {
                        m_pos1 = m_currentPos;
                        m_state = state.position2;
                    }
                }
                else
                    if (m_state == state.position2)
                    {
                        // With a factor of 1 the rumble is twice as strong as in the first pick
                        // for the same position.
                        float proximiteBord = 1;
                        float positionDansBande = 500;
                        XNAGame.Inst.VibrationLeft = MathH.clamp(positionDansBande - m_currentPos, 0, 9999) / positionDansBande * proximiteBord;
                        XNAGame.Inst.VibrationRight = MathH.clamp(m_currentPos - positionDansBande, 0, 9999) / positionDansBande * proximiteBord;

                        // The direction carries over from the first pick; only the step grows to
                        // 25.
                        m_currentPos += m_currentDirection * POS_SPEED_2;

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

                        if (input.IsNewButtonPress(Buttons.A, m_controllingPlayer, out player))
                        {
                            m_pos2 = m_currentPos;
                            m_state = state.WaitingToDive;

                            m_currentPos = SPEED_MAX_Y;
                            m_currentDirection = -1;

                            // Example: picks at 300 and 500 give p = 400, RetStartX = DiveStartX +
                            // 400, and the swimmer receives DiveStartX + 260 after POS_MIN_X is
                            // taken off, so the bar's left end maps to DiveStartX.
                            float p = (m_pos1 + m_pos2) / 2;
                            RetStartX = XNAGame.Inst.CurrentLevel.levelDescription.level.DiveStartX + p;
                            RetSpeed = 16;

                            XNAGame.Inst.PlayRandomGameMusic();

                            // Stops the controller rumble directly for this player before the
                            // screen is removed.
                            Microsoft.Xna.Framework.Input.GamePad.SetVibration(m_controllingPlayer, 0.0f, 0.0f); 
                            
                            XNAGame.Inst.CurrentLevel.m_nageuse.SetForStart(RetStartX - POS_MIN_X, RetSpeed);
                            XNAGame.Inst.screenManager.RemoveScreen(this);
                        }
                    }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // Immediate mode draws sprites in call order, so the background goes first and the
            // pointers last.
            XNAGame.Inst.sb.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

            XNAGame.Inst.sb.Draw(
                XNAGame.Inst.CurrentLevel.texGirlDiving,
                new Vector2(0, 0), new Rectangle(0,0, Globals.ScrResX, Globals.ScrResY), Color.White, 0.0f, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0f);

            XNAGame.Inst.sb.Draw(
                XNAGame.Inst.GameData.mainTex,
                posBar, giBarrePosition.srcRect, Color.White, 0.0f, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0f);

            
            XNAGame.Inst.sb.Draw(m_texTip, new Vector2(93, 37), null, Color.White, 0f, Vector2.Zero, Vector2.One, SpriteEffects.None, 1f);
            
            // Enum order puts speed1, speed2 and WaitingToDive at or above speed1, so the speed
            // bar shows in each of them.
            if (m_state >= state.speed1)
            {
                XNAGame.Inst.sb.Draw(
                    XNAGame.Inst.GameData.mainTex,
                    speedBar, giBarreSpeed.srcRect, Color.White, 0.0f, giBarreSpeed.rotCenter, 1.0f, SpriteEffects.None, 0f);
            }

            if (m_state == state.position1)
            {
                // The pointer image is rotated a quarter turn about its rotCenter.
                XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2(m_currentPos, POS_NAGEUSE_Y), giPointeur.srcRect, Color.White, MathH.PI / 2, giPointeur.rotCenter, 1.0f, SpriteEffects.None, 0f);
            }
            else if (m_state == state.position2)
            {
                // During the second pick the first choice stays visible at alpha 100 beside the
                // live pointer.
                XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2(m_pos1, POS_NAGEUSE_Y), giPointeur.srcRect, new Color(255, 255, 255, 100), MathH.PI / 2, giPointeur.rotCenter, 1.0f, SpriteEffects.None, 0f);
                XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2(m_currentPos, POS_NAGEUSE_Y), giPointeur.srcRect, Color.White, MathH.PI / 2, giPointeur.rotCenter, 1.0f, SpriteEffects.None, 0f);
            }

            else if (m_state == state.speed1)
            {
                XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2(m_pos1, POS_NAGEUSE_Y), giPointeur.srcRect, new Color(255, 255, 255, 100), MathH.PI / 2, giPointeur.rotCenter, 1.0f, SpriteEffects.None, 0f);
                XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2(m_pos2, POS_NAGEUSE_Y), giPointeur.srcRect, new Color(255, 255, 255, 100), MathH.PI / 2, giPointeur.rotCenter, 1.0f, SpriteEffects.None, 0f);
                XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2( RetStartX - XNAGame.Inst.CurrentLevel.levelDescription.level.DiveStartX, POS_NAGEUSE_Y), giPointeur.srcRect, Color.White, MathH.PI / 2, giPointeur.rotCenter, 1.0f, SpriteEffects.None, 0f);
                XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2(SPEED_NAGEUSE_X, m_currentPos), giPointeur.srcRect, Color.White, 0, giPointeur.rotCenter, 1.0f, SpriteEffects.None, 0f);
            }
            else if (m_state == state.speed2)
            {
                XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2(m_pos1, POS_NAGEUSE_Y), giPointeur.srcRect, new Color(255, 255, 255, 100), MathH.PI / 2, giPointeur.rotCenter, 1.0f, SpriteEffects.None, 0f);
                XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2(m_pos2, POS_NAGEUSE_Y), giPointeur.srcRect, new Color(255, 255, 255, 100), MathH.PI / 2, giPointeur.rotCenter, 1.0f, SpriteEffects.None, 0f);
                XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2( RetStartX - XNAGame.Inst.CurrentLevel.levelDescription.level.DiveStartX, POS_NAGEUSE_Y), giPointeur.srcRect, Color.White, MathH.PI / 2, giPointeur.rotCenter, 1.0f, SpriteEffects.None, 0f);
                XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2(SPEED_NAGEUSE_X, m_speed1), giPointeur.srcRect, new Color(255, 255, 255, 100), 0, giPointeur.rotCenter, 1.0f, SpriteEffects.None, 0f);
                XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2(SPEED_NAGEUSE_X, m_currentPos), giPointeur.srcRect, Color.White, 0, giPointeur.rotCenter, 1.0f, SpriteEffects.None, 0f);
            }
            else
            {
                // Fallback for WaitingToDive: both picks drawn faint and no live pointer.
                XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2(m_pos1, POS_NAGEUSE_Y), giPointeur.srcRect, new Color(255, 255, 255, 100), MathH.PI / 2, giPointeur.rotCenter, 1.0f, SpriteEffects.None, 0f);
                XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2(m_pos2, POS_NAGEUSE_Y), giPointeur.srcRect, new Color(255, 255, 255, 100), MathH.PI / 2, giPointeur.rotCenter, 1.0f, SpriteEffects.None, 0f);
            }

            XNAGame.Inst.sb.End();
        }
    }
}

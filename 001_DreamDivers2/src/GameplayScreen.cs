using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

    /// <summary>
    /// This screen runs the actual game logic.
    /// </summary>
    public class GameplayScreen : GameScreen
    {
        #region Fields
        GamePlayState m_gpState = GamePlayState.IsSwimming;
        float pauseAlpha;
        PlayerIndex controllingPlayer;

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public GameplayScreen(PlayerIndex pControllingPlayer, int levelNum)
        {
            controllingPlayer = pControllingPlayer;
            XNAGame.Inst.ControllingPlayer = controllingPlayer;
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(1.5);

            m_gpState = GamePlayState.IsSwimming;
            initCurrentLevel(levelNum, controllingPlayer);
        }

        /// <summary>
        /// Static so a level can be rebuilt without constructing a new screen.
        /// </summary>
        public static void initCurrentLevel(int levelNum, PlayerIndex controllingPlayer)
        {   
            // Create a new instance of the current level.
            XNAGame.Inst.CurrentLevel = new GameLevel(
                 new LevelDescription(levelNum),
                new NageuseDescription(),
                controllingPlayer);

            XNAGame.Inst.CurrentLevel.levelDescription.level.InitSectors();

            // Collect after the level is built, then reset elapsed time. Otherwise the load time
            // would count as one long frame that the game tries to catch up on.
            System.GC.Collect();
            XNAGame.Inst.ResetElapsedTime();
        }

        public void AddPreviewScreen()
        {   // Add the preview screen to the screens.
            XNAGame.Inst.screenManager.AddScreen(new PreviewScreen(controllingPlayer), controllingPlayer);
        }

        public void StartGame(float startX, float speed)
        {
            XNAGame.Inst.CurrentLevel.m_nageuse.SetForStart(startX, speed);
        }

        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            // Reset the elapsed time counter.
            ScreenManager.Game.ResetElapsedTime();
        }


        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
        }


        #endregion

        #region Update and Draw
        /// <summary>
        /// Updates the state of the game.
        /// </summary>
        public override void Update(GameTime gameTime, InputState inputState,
                                       bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Passing false keeps the base class from treating this screen as covered. The pause
            // popup then doesn't transition gameplay off.
            base.Update(gameTime, inputState, otherScreenHasFocus, false);

            // Gradually fade in or out depending on whether we are covered by the pause screen.
            if (coveredByOtherScreen)
                pauseAlpha = Math.Min(pauseAlpha + 1f / 32, 1);
            else
                pauseAlpha = Math.Max(pauseAlpha - 1f / 32, 0);
        }

        /// <summary>
        /// Lets the game respond to player input. Unlike the Update method,
        /// this will only be called when the gameplay screen is active.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            // The game pauses either if the user presses the pause button, or if
            // they unplug the active gamepad. This requires us to keep track of
            // whether a gamepad was ever plugged in, because we don't want to pause
            // on PC if they are playing with a keyboard and have no gamepad at all!
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            // Once the pause screen is on top, this screen loses focus, so this isn't re-run each
            // frame.
            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
            }
            else
            {
                // Otherwise pass the input to the level.
                if (!IsCoveredByNonPopUp())
                    XNAGame.Inst.CurrentLevel.HandleInput(input, m_gpState);
             }
        }


        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (!IsCoveredByNonPopUp()) XNAGame.Inst.CurrentLevel.Draw(false, m_gpState);
        }

        #endregion
    }

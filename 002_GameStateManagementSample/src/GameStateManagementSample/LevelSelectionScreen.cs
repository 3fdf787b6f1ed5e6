/*
 * A horizontally scrolling level picker covering levels MIN_LEVEL to MAX_LEVEL (4..13), keeping
 * three full-screen portrait textures loaded: the selected level and its left and right
 * neighbours. HandleInput moves the selection and calls ShiftSelection, which rotates the three
 * textures, loads the new neighbour, and starts a 15-step slide. Draw advances that slide once per
 * drawn frame and then renders either the still picker (arrows and found stars) or the two sliding
 * portraits. A level can be started only when the total number of found treasures reaches that
 * level's TreasureReq, and getTex uses the same test to choose the "_Avail" or "_NotAvail" image.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace GameStateManagementSample
{
    public class LevelSelectionScreen : GameScreen
    {
        #region Fields
        const int MIN_LEVEL = 4;
        const int MAX_LEVEL = 13;
        /// <summary>
        /// The number of drawn frames a slide lasts; Draw counts down from it.
        /// </summary>
        const int SHIFT_LENGTH = 15;

        PlayerIndex m_controllingPlayer;
        int m_selectedLevelNum;

        private State m_state;
        /// <summary>
        /// Counts down in Draw, not in Update, so a slide lasts 15 drawn frames and pauses while
        /// Draw skips its body.
        /// </summary>
        private int m_shiftStepsRemaining;

        Texture2D m_texBack, m_texStar, m_texStarFound, m_texFlecheDroite, m_texFlecheGauche, m_texSelectedGirl, m_texLeftSideGirl, m_texRightSideGirl;
        float m_pauseAlpha;

        enum State
        {
            NoShift,ShiftingLeft,ShiftingRight
        }

        #endregion

        #region Initialization

        public LevelSelectionScreen(PlayerIndex m_controllingPlayer, int selectedLevelNum)
        {
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            m_selectedLevelNum = selectedLevelNum;

            m_texBack = XNAGame.Inst.Content.Load<Texture2D>("Sprites\\menuSel_Back");
            m_texStar = XNAGame.Inst.Content.Load<Texture2D>("Sprites\\menuSel_Star");
            m_texStarFound = XNAGame.Inst.Content.Load<Texture2D>("Sprites\\menuSel_StarFound");
            m_texFlecheDroite = XNAGame.Inst.Content.Load<Texture2D>("Sprites\\menuSel_FlecheDroite");
            m_texFlecheGauche = XNAGame.Inst.Content.Load<Texture2D>("Sprites\\menuSel_FlecheGauche");

            // NoShift loads all three portraits for the starting level. At level 4 the left
            // neighbour is null because getTex refuses levels below MIN_LEVEL.
            ShiftSelection(State.NoShift);
        }

        /// <summary>
        /// In both shift branches the portrait that drops off the far side is disposed, the other
        /// two move one slot over, and only the new neighbour is loaded. Example: moving right from
        /// 6 to 7 disposes portrait 5, reuses 6 and 7, and loads 8. Any other state disposes and
        /// reloads all three.
        /// </summary>
        private void ShiftSelection(State state)
        {
            this.m_state = state;

            if (state == State.ShiftingRight)
            {
                    m_selectedLevelNum++;

                    m_shiftStepsRemaining = SHIFT_LENGTH;

                    SafeDisposeTex(m_texLeftSideGirl);

                    m_texLeftSideGirl = m_texSelectedGirl;

                    m_texSelectedGirl = m_texRightSideGirl;

                    // At MAX_LEVEL this gives null, because getTex returns null beyond the range.
                    m_texRightSideGirl = getTex(m_selectedLevelNum + 1);
            }
            else if (state == State.ShiftingLeft)
            {
                    m_selectedLevelNum--;

                    m_shiftStepsRemaining = SHIFT_LENGTH;

                    SafeDisposeTex(m_texRightSideGirl);

                    m_texRightSideGirl = m_texSelectedGirl;

                    m_texSelectedGirl = m_texLeftSideGirl;

                    m_texLeftSideGirl = getTex(m_selectedLevelNum - 1);
            }
            else
            {
                SafeDisposeTex(m_texLeftSideGirl);
                SafeDisposeTex(m_texSelectedGirl);
                SafeDisposeTex(m_texRightSideGirl);
                m_texLeftSideGirl = getTex(m_selectedLevelNum - 1);
                m_texSelectedGirl = getTex(m_selectedLevelNum);
                m_texRightSideGirl = getTex(m_selectedLevelNum + 1);
            }
        }

        /// <summary>
        /// Null is ignored, which matters because the neighbour slots are null at either end of the
        /// range. Any exception thrown by Dispose is swallowed.
        /// </summary>
        private void SafeDisposeTex(Texture2D tex)
        {
            if (tex != null)
            {
                try
                {
                    tex.Dispose();
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Each call makes its own ContentManager, so the texture it returns is not shared with the
        /// game's main content cache. That is why disposing it through SafeDisposeTex affects only
        /// this screen.
        /// </summary>
        private Texture2D getTex(int levelNum)
        {
            if (levelNum < MIN_LEVEL || levelNum > MAX_LEVEL)
            {
                return null;
            }
            ContentManager contentManager = new ContentManager(XNAGame.Inst.Services);
            contentManager.RootDirectory = "Content";

            if (XNAGame.Inst.GameData.SavedData.TotalFoundTreasureCount() >= XNAGame.Inst.GameData.levels[levelNum].TreasureReq)
            {

                // The asset number counts from 1: level 4 gives "menuSel_Girl1" and level 13 gives
                // "menuSel_Girl10".
                return contentManager.Load<Texture2D>("Sprites\\menuSel_Girl" + (levelNum - (MIN_LEVEL - 1)) + "_Avail");
            }
            else
            {
                return contentManager.Load<Texture2D>("Sprites\\menuSel_Girl" + (levelNum - (MIN_LEVEL - 1)) + "_NotAvail");
            }
        }

        /// <summary>
        /// Load the content used by this screen.
        /// </summary>
        public override void LoadContent()
        {
            // Resets the game clock so the time spent loading is not treated as elapsed game time.
            ScreenManager.Game.ResetElapsedTime();
        }

        /// <summary>
        /// Only the three per-level portraits are disposed; the fixed textures came from the shared
        /// Content manager.
        /// </summary>
        public override void UnloadContent()
        {
            SafeDisposeTex(m_texLeftSideGirl);
            SafeDisposeTex(m_texSelectedGirl);
            SafeDisposeTex(m_texRightSideGirl);
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Updates the screen. This overload forces the
        /// coveredByOtherScreen parameter to false in order to stop the base
        /// Update method wanting to transition off.
        /// </summary>
        public override void Update(GameTime gameTime, InputState inputState, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, inputState, otherScreenHasFocus, false);

            if (coveredByOtherScreen)
            {
                // Steps by 1/32 per update and is clamped to 0..1, so a full fade in either
                // direction takes 32 updates.
                this.m_pauseAlpha = Math.Min(this.m_pauseAlpha + 1.0f / 32, 1);
            }
            else
            {
                this.m_pauseAlpha = Math.Max(this.m_pauseAlpha - 1.0f / 32, 0);
            }
        }


        /// <summary>
        /// Lets the game respond to player input. Unlike the Update method,
        /// this will only be called when the gameplay screen is active.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");


            int playerIndex = (int)ControllingPlayer.Value;

            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            PlayerIndex player;
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];
            // Pausing does not return early, so the selection checks below still run in the same
            // call.
            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
            }

            // Buttons react to a new press, but Enter reacts when the key is released. The chain
            // is an if/else, so at most one of confirm, back, left or right acts per call.
            if (    input.IsNewButtonPress(Buttons.A, ControllingPlayer,out player)
                || input.IsNewButtonPress(Buttons.Start,ControllingPlayer, out player)
                 || input.IsKeyReleased(Keys.Enter))
                 {
                // If the level is locked, confirming does nothing; the same test in getTex picked
                // the "_NotAvail" image shown for it.
                if (XNAGame.Inst.GameData.SavedData.TotalFoundTreasureCount() >= XNAGame.Inst.GameData.levels[m_selectedLevelNum].TreasureReq)
                {
                    GameplayScreen gps = new GameplayScreen(ControllingPlayer.Value, m_selectedLevelNum);
                    XNAGame.Inst.screenManager.AddScreen(gps, ControllingPlayer);
                    gps.AddPreviewScreen();
                }               
            }
            else if (input.IsNewButtonPress(Buttons.B, ControllingPlayer, out player) || input.IsKeyReleased(Keys.Escape))
            {
                XNAGame.Inst.screenManager.RemoveScreen(this);
            }
            else if (input.IsNewButtonPress(Buttons.LeftThumbstickLeft, ControllingPlayer, out player)
                || input.IsNewButtonPress(Buttons.LeftThumbstickUp, ControllingPlayer, out player)
                || input.IsNewButtonPress(Buttons.DPadLeft, ControllingPlayer, out player) || input.IsKeyReleased(Keys.Left))
            {
                // The bound check keeps the selection inside 4..13, so the level index and getTex
                // never go out of range through this screen.
                if (m_selectedLevelNum > MIN_LEVEL)
                {
                    ShiftSelection(State.ShiftingLeft);

                }
            }
            else if (input.IsNewButtonPress(Buttons.LeftThumbstickRight, ControllingPlayer, out player)
                || input.IsNewButtonPress(Buttons.LeftThumbstickDown, ControllingPlayer, out player)
              || input.IsNewButtonPress(Buttons.DPadRight, ControllingPlayer, out player) || input.IsKeyReleased(Keys.Right))
            {
                if (m_selectedLevelNum < MAX_LEVEL)
                {
                    ShiftSelection(State.ShiftingRight);
                }
            }
        }

        /// <summary>
        /// Draws the level selection screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (!IsCoveredByNonPopUp())
            {
                XNAGame.Inst.sb.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend);
                XNAGame.Inst.sb.Draw(m_texBack, new Rectangle(0, 0, Globals.ScrResX, Globals.ScrResY), Color.White);

                XNAGame.Inst.sb.Draw(m_texStar, new Rectangle(940, 50, 106, 112), Color.White);

                // The counter is decremented before it is tested. The frame right after a shift
                // therefore already shows step 14, and on the frame that reaches 0 the picker is
                // drawn still again.
                if (m_shiftStepsRemaining > 0)
                {
                    m_shiftStepsRemaining -= 1;
                }
                if (m_shiftStepsRemaining == 0)
                {
                    m_state = State.NoShift;
                }


                if (m_state == State.NoShift)
                {
                    XNAGame.Inst.sb.Draw(m_texSelectedGirl, new Rectangle(0, 0, Globals.ScrResX, Globals.ScrResY), Color.White);

                    if (m_selectedLevelNum > MIN_LEVEL)
                    {
                        XNAGame.Inst.sb.Draw(m_texFlecheGauche, new Rectangle(115, 260, 61, 234), Color.White);
                    }

                    if (m_selectedLevelNum < MAX_LEVEL)
                    {
                        XNAGame.Inst.sb.Draw(m_texFlecheDroite, new Rectangle(1090, 260, 61, 234), Color.White);
                    }

                    // The five star slots are filled from left to right, one for each treasure
                    // found in this level; a count of 3 lights the first three.
                    int starFound = XNAGame.Inst.GameData.SavedData.LevelFoundTreasureCount(m_selectedLevelNum);

                    if (starFound >= 1)
                    {
                        XNAGame.Inst.sb.Draw(m_texStarFound, new Rectangle(616, 521, 126,126), Color.White);
                    }
                    if (starFound >= 2)
                    {
                        XNAGame.Inst.sb.Draw(m_texStarFound, new Rectangle(701, 521, 126, 126), Color.White);
                    }
                    if (starFound >= 3)
                    {
                        XNAGame.Inst.sb.Draw(m_texStarFound, new Rectangle(786, 521, 126, 126), Color.White);
                    }
                    if (starFound >= 4)
                    {
                        XNAGame.Inst.sb.Draw(m_texStarFound, new Rectangle(870, 521, 126, 126), Color.White);
                    }
                    if (starFound >= 5)
                    {
                        XNAGame.Inst.sb.Draw(m_texStarFound, new Rectangle(955, 521, 126, 126), Color.White);
                    }
                }
                else if (m_state == State.ShiftingLeft)
                {
                    // The offset starts at the screen width and is divided by 1.5 once for each
                    // step already taken. For a 1280-pixel screen: 853 px at 14 steps left, 569 at
                    // 13, and about 4 px at step 1, so the slide slows down as it settles.
                    double pixelsShifted = Globals.ScrResX;

                    for (int i = SHIFT_LENGTH; i > m_shiftStepsRemaining; i--)
                    {
                        pixelsShifted = pixelsShifted / 1.5;
                    }

                    // The new selection slides in from the left toward x = 0. The portrait that
                    // was selected before sits one screen width to its right.
                    XNAGame.Inst.sb.Draw(m_texSelectedGirl, new Rectangle((int)-pixelsShifted, 0, Globals.ScrResX, Globals.ScrResY), Color.White);
                    XNAGame.Inst.sb.Draw(m_texRightSideGirl, new Rectangle((int)(-pixelsShifted + Globals.ScrResX), 0, Globals.ScrResX, Globals.ScrResY), Color.White);
                }
                else if (m_state == State.ShiftingRight)
                {
                    double pixelsShifted = Globals.ScrResX;

                    for (int i = SHIFT_LENGTH; i > m_shiftStepsRemaining; i--)
                    {
                        pixelsShifted = pixelsShifted / 1.5;
                    }

                    // Mirror of the left slide: the new selection comes in from the right and the
                    // previous one trails one screen width to its left.
                    XNAGame.Inst.sb.Draw(m_texSelectedGirl, new Rectangle((int)pixelsShifted, 0, Globals.ScrResX, Globals.ScrResY), Color.White);
                    XNAGame.Inst.sb.Draw(m_texLeftSideGirl, new Rectangle((int)(pixelsShifted - Globals.ScrResX), 0, Globals.ScrResX, Globals.ScrResY), Color.White);
                }
                
                // The total treasure count is drawn on every frame, next to the star icon, whether
                // or not a slide is running.
                XNAGame.Inst.sb.DrawString(XNAGame.Inst.GameData.hitTheRoad, " : " + XNAGame.Inst.GameData.SavedData.TotalFoundTreasureCount().ToString(), new Vector2(1020, 90), Color.White);

                XNAGame.Inst.sb.End();
            }
        }

        #endregion
    }
}

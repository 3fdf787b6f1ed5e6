/*
 * The screen shown after a treasure is picked up in a level. The constructor does its work right
 * away: if the treasure had not been found before, it records it through FindTreasure, which also
 * saves the file, and it checks whether the new total exactly equals some level's TreasureReq. It
 * then stores the level and overall counts for Draw. Draw renders them over the current level's
 * star-found image. Input either replays the same level (A) or leaves it and releases the level's
 * textures (B).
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
    public class StarFoundScreen : GameScreen
    {
        #region Fields

        PlayerIndex m_controllingPlayer;
        float m_pauseAlpha;
        GameImage giNewStarFound, giNewDiveAreaUnlocked;
        bool m_isNewStarFound, m_isNewLevelUnlocked;
        int m_areaStarFound, m_totalStarFound, m_levelNum;

        #endregion

        public StarFoundScreen(PlayerIndex m_controllingPlayer, int levelNum, int treasureIndex)
        {
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            XNAGame.Inst.PlayMusic("Fierce_Loyalty");
            giNewStarFound = XNAGame.Inst.GameData.tilesets["char"]["StarFound_NewStarFound"];
            giNewDiveAreaUnlocked = XNAGame.Inst.GameData.tilesets["char"]["StarFound_NewDiveAreaUnlocked"];

            this.m_levelNum = levelNum;

            // The flags and the unlock check apply only the first time a treasure is found.
            // Collecting it again shows the screen without the "new" banners.
            if (!XNAGame.Inst.GameData.SavedData.IsTreasureFound(levelNum, treasureIndex))
            {
                m_isNewStarFound = true;
                XNAGame.Inst.GameData.SavedData.FindTreasure(levelNum, treasureIndex);
                int totalTreasureFoundCount = XNAGame.Inst.GameData.SavedData.TotalFoundTreasureCount();
                // Equality rather than ≥ means only the level whose requirement was just reached
                // counts as newly unlocked. Example: if a level needs 10 and the total goes from 9
                // to 10, the banner shows; the jump from 10 to 11 does not show it for that level.
                foreach (Level l in XNAGame.Inst.GameData.levels)
                {
                    if (l.TreasureReq == totalTreasureFoundCount)
                    {
                        m_isNewLevelUnlocked = true;
                    }
                }
            }

            // Read after FindTreasure, so both counts already include the treasure just found.
            m_areaStarFound = XNAGame.Inst.GameData.SavedData.LevelFoundTreasureCount(levelNum);
            m_totalStarFound = XNAGame.Inst.GameData.SavedData.TotalFoundTreasureCount();
        }

        #region Initialization

        public override void LoadContent()
        {
            ScreenManager.Game.ResetElapsedTime();
        }

        public override void UnloadContent()
        {
            
        }

        #endregion

        #region Update and Draw

        public override void Update(GameTime gameTime, InputState inputState, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Like the level picker, passes false so the base class does not start a transition
            // off when another screen covers this one.
            base.Update(gameTime, inputState, otherScreenHasFocus, false);

            if (coveredByOtherScreen)
            {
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
            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
            }

            // Removes this screen, then starts a new GameplayScreen for the same level with its
            // preview screen. There is no keyboard mapping here, unlike the level picker.
            if (input.IsNewButtonPress(Buttons.A, ControllingPlayer, out player))
            {
                XNAGame.Inst.screenManager.RemoveScreen(this);
                GameplayScreen gps = new GameplayScreen(ControllingPlayer.Value, m_levelNum);
                XNAGame.Inst.screenManager.AddScreen(gps, ControllingPlayer);
                gps.AddPreviewScreen();
            }
            else if (input.IsNewButtonPress(Buttons.B, ControllingPlayer, out player))
            {
                XNAGame.Inst.screenManager.RemoveScreen(this);
                // Releases the finished level's textures and clears CurrentLevel. Draw reads
                // CurrentLevel.texGirlStarFound, so this happens only as the screen is removed.
                XNAGame.Inst.CurrentLevel.UnloadTex();
                XNAGame.Inst.CurrentLevel = null;
            }
        }

        /// <summary>
        /// Draws the star found screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (!IsCoveredByNonPopUp())
            {
                XNAGame.Inst.sb.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend);
                // The background comes from the current level rather than from this screen, so
                // CurrentLevel must still be set when Draw runs.
                XNAGame.Inst.sb.Draw(XNAGame.Inst.CurrentLevel.texGirlStarFound, new Vector2(0f, 0f), new Rectangle(0,0, Globals.ScrResX, Globals.ScrResY), Color.White, 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 0f);

                    if (m_isNewStarFound)
                    {
                        XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2(665f, 210f), giNewStarFound.srcRect, Color.White, 0f, new Vector2(0f,0f), 1f, SpriteEffects.None, 0f);
                    }
                    if(m_isNewLevelUnlocked)
                    {
                        XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2(630f, 500f), giNewDiveAreaUnlocked.srcRect, Color.White, 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 0f);
                    }

                    // The "/ 5" matches the five treasure slots per level that GameSavedData
                    // keeps.
                    XNAGame.Inst.sb.DrawString(XNAGame.Inst.GameData.hitTheRoad, m_areaStarFound.ToString() + " / 5", new Vector2(1060, 340), Color.White);
                    XNAGame.Inst.sb.DrawString(XNAGame.Inst.GameData.hitTheRoad, m_totalStarFound.ToString(), new Vector2(1060, 410), Color.White);

                XNAGame.Inst.sb.End();
            }
        }

        #endregion
    }
}

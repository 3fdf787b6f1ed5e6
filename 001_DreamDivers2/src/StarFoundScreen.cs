/*
 * Screen shown after a star is found. It draws the level's star-found picture. For levels above 4
 * it also shows the unlock banner, the level's star count out of 5 and the total, read from saved
 * data when the screen is built. A leads on to level selection or a DeathScreen. B returns toward
 * the menu and releases the current level's textures. Levels 4 and below show no counters and use
 * fixed destinations.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;

public class StarFoundScreen : GameScreen
{
    private PlayerIndex m_controllingPlayer;
    private float m_pauseAlpha;

    private GameImage giNewStarFound;
    private GameImage giNewDiveAreaUnlocked;
    private GameImage giButtonsNormal;
    private GameImage giButtonsNewDiveAreaUnlocked;
    private GameImage giButtonsNextTutorialStep;

    bool m_isNewStarFound;
    bool m_isNewLevelUnlocked;
    /// <summary>
    /// Both counts are read once in the constructor, so they show saved data as it was at that
    /// moment.
    /// </summary>
    int m_areaStarFound;
    int m_totalStarFound;
    int m_levelNum;

    public StarFoundScreen(PlayerIndex m_controllingPlayer, int levelNum, bool newStarFound, bool newLevelUnlocked)
    {
        TransitionOnTime = TimeSpan.FromSeconds(1.5);
        TransitionOffTime = TimeSpan.FromSeconds(0.5);

        giNewStarFound = XNAGame.Inst.GameData.tilesets["char"]["StarFound_NewStarFound"];
        giNewDiveAreaUnlocked = XNAGame.Inst.GameData.tilesets["char"]["StarFound_NewDiveAreaUnlocked"];
        giButtonsNormal = XNAGame.Inst.GameData.tilesets["char"]["StarFound_NormalButtons"];
        giButtonsNewDiveAreaUnlocked = XNAGame.Inst.GameData.tilesets["char"]["StarFound_NewLevelUnlocked"];
        giButtonsNextTutorialStep = XNAGame.Inst.GameData.tilesets["char"]["StarFound_NextTutorialStep"];

        m_levelNum = levelNum;
        m_isNewStarFound = newStarFound;
        m_isNewLevelUnlocked = newLevelUnlocked;
        m_areaStarFound = XNAGame.Inst.GameData.SavedData.LevelFoundTreasureCount(levelNum);
        m_totalStarFound = XNAGame.Inst.GameData.SavedData.TotalFoundTreasureCount();
    }

    public override void LoadContent()
    {
        ScreenManager.Game.ResetElapsedTime();
    }

    public override void UnloadContent()
    {
    }

    public override void Update(GameTime gameTime, InputState inputState, bool otherScreenHasFocus, bool coveredByOtherScreen)
    {
        // Passes false for coveredByOtherScreen so the base class does not transition this screen
        // off while something covers it. The pause fade moves 1/32 per update, so it takes 32
        // updates to go fully in or out.
        base.Update(gameTime, inputState, otherScreenHasFocus, false);

        // Gradually fade in or out depending on whether we are covered by the pause screen.
        if (coveredByOtherScreen)
            m_pauseAlpha = Math.Min(m_pauseAlpha + 1f / 32, 1);
        else
            m_pauseAlpha = Math.Max(m_pauseAlpha - 1f / 32, 0);
    }

    public override void HandleInput(InputState input)
    {
        if (input == null)
            throw new ArgumentNullException("input");
        // Look up inputs for the active player profile.
        int playerIndex = (int)ControllingPlayer.Value;

        KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
        GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

        // The game pauses either if the user presses the pause button, or if
        // they unplug the active gamepad. This requires us to keep track of
        // whether a gamepad was ever plugged in, because we don't want to pause
        // on PC if they are playing with a keyboard and have no gamepad at all!
        bool gamePadDisconnected = !gamePadState.IsConnected &&
                                   input.GamePadWasConnected[playerIndex];
        PlayerIndex player;

        if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
        {
            // The pause menu is pushed on top, and this screen stays beneath it.
            ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
        }
        else if (input.IsNewButtonPress(Buttons.A, ControllingPlayer, out player))
        {
            // Levels 4 and below always go to level selection screen 5.
            if (m_levelNum <= 4)
            {
                XNAGame.Inst.screenManager.RemoveScreen(this);
                XNAGame.Inst.screenManager.AddScreen(new LevelSelectionScreen(this.ControllingPlayer.Value, 5), ControllingPlayer);
            }
            else
            {
                XNAGame.Inst.screenManager.RemoveScreen(this);
                // Saved data is read again here: completing a level's fifth star opens selection
                // on the next level, never past 8; otherwise a DeathScreen follows.
                if (m_isNewStarFound == true && XNAGame.Inst.GameData.SavedData.LevelFoundTreasureCount(m_levelNum) == 5)
                {
                    int screenToAdd = m_levelNum + 1;
                    if (screenToAdd > 8)
                        screenToAdd = 8;
                    XNAGame.Inst.screenManager.AddScreen(new LevelSelectionScreen(this.ControllingPlayer.Value, screenToAdd), ControllingPlayer);
                }
                else
                {
                    DeathScreen d = new DeathScreen(ControllingPlayer.Value, m_levelNum);
                    XNAGame.Inst.screenManager.AddScreen(d, ControllingPlayer);
                }
            }
        }
        else if (input.IsNewButtonPress(Buttons.B, ControllingPlayer, out player))
        {
            if (m_levelNum <= 4)
            {
                XNAGame.Inst.screenManager.RemoveScreen(this);

                // Pops screens off the top until a MainMenuScreen is on top.
                GameScreen[] screens = XNAGame.Inst.screenManager.GetScreens();

                while (screens[screens.Length - 1] is MainMenuScreen == false)
                {
                    XNAGame.Inst.screenManager.RemoveScreen(screens[screens.Length - 1]);
                    screens = XNAGame.Inst.screenManager.GetScreens();
                }
            }
            else
            {
                // Higher levels only close this screen, revealing whatever lies beneath it.
                XNAGame.Inst.screenManager.RemoveScreen(this);
            }
            // Both branches release the level's textures and clear CurrentLevel. Draw reads
            // CurrentLevel, so this screen has to be off the stack before this runs.
            XNAGame.Inst.CurrentLevel.UnloadTex();
            XNAGame.Inst.CurrentLevel = null;
        }
    }

    public override void Draw(GameTime gameTime)
    {
        // Skipped when a full screen covers it; pop-ups still see it drawn behind them.
        if (IsCoveredByNonPopUp() == false)
        {
            XNAGame.Inst.sb.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

            // Full 1280 by 720 backdrop supplied by the current level.
            XNAGame.Inst.sb.Draw(XNAGame.Inst.CurrentLevel.texGirlStarFound, new Vector2(0, 0), new Rectangle(0, 0, 1280, 720), Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0);
            if (m_levelNum > 4)
            {
                // The unlock banner appears only when this find opened a new dive area.
                if (m_isNewLevelUnlocked == true)
                {
                    XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2(655, 158), giNewDiveAreaUnlocked.srcRect, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0);
                }
                XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, new Vector2(629, 460), giButtonsNormal.srcRect, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0);
                // Shows this area's count out of 5, then the overall total below it.
                XNAGame.Inst.sb.DrawString(XNAGame.Inst.GameData.hitTheRoad, m_areaStarFound.ToString() + " / 5", new Vector2(1090, 283), Color.Navy);
                XNAGame.Inst.sb.DrawString(XNAGame.Inst.GameData.hitTheRoad, m_totalStarFound.ToString(), new Vector2(1090, 353), Color.Navy);
            }

            XNAGame.Inst.sb.End();
        }
    }
}

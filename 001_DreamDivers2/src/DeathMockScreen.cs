/*
 * Shows a full-screen mocking image after the player dies, then leads on to the next screen.
 * getRandomMockImageName picks an image path, which the caller passes to the constructor; the
 * constructor loads it through a ContentManager owned by this screen, and UnloadContent frees it.
 * When A is pressed, level 0 restarts straight into a new GameplayScreen with its preview, while
 * other levels go to a DeathScreen.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


public class DeathMockScreen : GameScreen
{
    public enum DeathType
    {
        NoAir = 1,
        Shark = 2,
        Medusa = 3,
        Obstacle = 4,
    }

    /// <summary>
    /// Last pick for each pool, kept static so the no-repeat rule holds across screens; the
    /// starting value -1 lets any value through on the first call.
    /// </summary>
    static int lastRndValShark = -1;
    static int lastRndValMedusa = -1;
    static int lastRndValAutre = -1;
    PlayerIndex m_controllingPlayer;
    ContentManager m_contentManager;
    Texture2D m_tex;
    int m_levelNumber;
    float m_pauseAlpha;

    public DeathMockScreen(PlayerIndex m_controllingPlayer, string imageName, int levelNumber)
    {
        this.TransitionOnTime = TimeSpan.FromSeconds(1.5);
        this.TransitionOffTime = TimeSpan.FromSeconds(0.5);

        m_levelNumber = levelNumber;

        // A private ContentManager lets UnloadContent release this screen's texture without
        // touching the game's shared content.
        m_contentManager = new ContentManager(XNAGame.Inst.Services, XNAGame.Inst.Content.RootDirectory);

        m_tex = m_contentManager.Load<Texture2D>(imageName);
    }

    public static string getRandomMockImageName(DeathType deathType)
    {
        int rVal;

        // Shark and medusa deaths get one draw from their own pool: value 0 returns the specific
        // image, and any other value falls through to the generic pool. NoAir, Obstacle and any
        // other type go to the generic pool directly.
        if (deathType == DeathType.Shark)
        {
            do
            {
                // Redraws until the value differs from the previous shark draw, so the shark image
                // never appears twice in a row.
                rVal = MathH.RandomInt(0, 3);
            } while (rVal == lastRndValShark);
            lastRndValShark = rVal;

            if (rVal == 0)
                return "Menus\\DeathMock_shark";
        }
        else if (deathType == DeathType.Medusa)
        {
            do
            {
                rVal = MathH.RandomInt(0, 3);
            } while (rVal == lastRndValMedusa);
            lastRndValMedusa = rVal;

            if (rVal == 0)
                return "Menus\\DeathMock_medusa";
        }

            

        do
        {
            rVal = MathH.RandomInt(0, 8);
        } while (rVal == lastRndValAutre);
        lastRndValAutre = rVal;
        // A draw of 5, for example, gives "Menus\\DeathMock_5"; the loop above keeps the same
        // generic image from showing twice in a row.
        return "Menus\\DeathMock_" + rVal.ToString();
    }

    public override void LoadContent()
    {
        //Reset the difference between the last update() time and now
        this.ScreenManager.Game.ResetElapsedTime();
    }


    public override void UnloadContent()
    {
        // Libérer la mémoire consommée par les contenus
        m_contentManager.Unload();
    }


    /// <summary>
    /// Passing false for coveredByOtherScreen keeps the base transition running even when another
    /// screen is on top. The pause fade moves in steps of 1/32, so going from 0 to 1 takes 32
    /// updates.
    /// </summary>
    public override void Update(GameTime gameTime, InputState inputState,
                                                   bool otherScreenHasFocus, bool coveredByOtherScreen)
    {
        // The game should not be running any more in this screen : it must frozen at game over
        base.Update(gameTime, inputState, otherScreenHasFocus, false);

        // Gradually fade in or out depending on whether we are covered by another screen.
        if (coveredByOtherScreen)
            m_pauseAlpha = Math.Min(m_pauseAlpha + (1f / 32), 1);
        else
            m_pauseAlpha = Math.Max(m_pauseAlpha - (1f / 32), 0);

        if (IsActive)
        {
        }
    }

    public override void HandleInput(InputState input)
    {
        if (input == null)
            throw new ArgumentNullException("input");

        // Casting the nullable ControllingPlayer to int throws if it is null, so the screen must
        // be added with a controlling player.
        int playerIndex = (int)this.ControllingPlayer;
        PlayerIndex pi = PlayerIndex.One;

        KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
        GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

        bool gamePadDisconnected = !gamePadState.IsConnected &&
                                    input.GamePadWasConnected[playerIndex];

        if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
        {
            ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
        }
        else
        {
            if (input.IsNewButtonPress(Buttons.A, ControllingPlayer, out pi) )
            {
                ExitScreen();

                // For level 0 this screen is removed at once and the level starts again, with no
                // DeathScreen in between.
                if (m_levelNumber == 0)
                {
                    XNAGame.Inst.screenManager.RemoveScreen(this);

                    PlayerIndex p = (PlayerIndex)ControllingPlayer;
                    var gameplayScreen = new GameplayScreen(p, m_levelNumber);

                    XNAGame.Inst.screenManager.AddScreen(gameplayScreen, p);
                    gameplayScreen.AddPreviewScreen();
                }
                else
                {
                    var deathScreen = new DeathScreen(ControllingPlayer.Value, m_levelNumber);
                    XNAGame.Inst.screenManager.AddScreen(deathScreen, ControllingPlayer);
                }
               
            }
        }
    }

    

    /// <summary>
    /// Draws the screen.
    /// </summary>
    public override void Draw(GameTime gameTime)
    {
        if (IsCoveredByNonPopUp())
            return;

        {
            XNAGame.Inst.sb.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

            // Draws the top-left 1280x720 region of the loaded texture at the screen origin.
            XNAGame.Inst.sb.Draw(m_tex, new Vector2(0, 0),
                                new Rectangle(0, 0, 1280, 720),
                                Color.White,
                                0f, new Vector2(0, 0),
                                1f, SpriteEffects.None, 0);

            XNAGame.Inst.sb.End();
        }
    }
}

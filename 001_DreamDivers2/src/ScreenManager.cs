/*
 * Keeps an ordered list of GameScreen objects and drives them as an XNA drawable component, where
 * the last screen added counts as the top. Each frame Update walks the screens from top to bottom,
 * and only the first screen that is active or transitioning on receives input. Any such screen
 * that is not a popup marks every screen below it as covered. Draw runs bottom to top, so later
 * screens paint over earlier ones. It also owns the SpriteBatch, font and blank texture that
 * screens share, including for FadeBackBufferToBlack.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

/// <summary>
/// Manageur d'écran.
/// </summary>
public class ScreenManager : DrawableGameComponent
{
    SpriteBatch spriteBatch;

    SpriteFont font;

    Texture2D blankTexture;

    public SpriteBatch SpriteBatch
    {
        get { return spriteBatch; }
    }

    public SpriteFont Font
    {
        get { return font; }
    }

    List<GameScreen> screens = new List<GameScreen>();

    List<GameScreen> screensToUpdate = new List<GameScreen>();

    InputState input = new InputState();

    bool isInitialized;

    bool traceEnabled;

    public double distToDisp = 1;

    double ms1;
    double ms2;
    double ms3;
    double ms4;
    double ms5;
    double ms6;
    double ms7;
    double ms8;
    double ms9;
    double ms10;
    public string FPS;

    public bool TraceEnabled
    {
        get { return traceEnabled; }
        set { traceEnabled = value; }
    }

    public ScreenManager(Game game) : base(game)
    {
        TouchPanel.EnabledGestures = GestureType.None;
    }

    public override void Initialize()
    {
        base.Initialize();

        isInitialized = true;
    }

    protected override void LoadContent()
    {
        // Load content belonging to the screen manager.
        ContentManager content = Game.Content;

        spriteBatch = new SpriteBatch(GraphicsDevice);
        font = content.Load<SpriteFont>("menufont");
        blankTexture = content.Load<Texture2D>("blank");

        // Tell each of the screens to load their content.
        for (int i = 0; i < screens.Count; i++)
        {
            screens[i].LoadContent();
        }
    }

    protected override void UnloadContent()
    {
        foreach (GameScreen screen in screens)
        {
            screen.UnloadContent();
        }
    }
    
    public override void Update(GameTime gameTime)
    {
        // Read the keyboard and gamepad.
        input.Update();
        // The list is copied first, so screens added during this pass wait for the next frame.
        // RemoveScreen also drops entries from this copy.
        screensToUpdate.Clear();
        int i;
        for (i = 0; i < screens.Count; i++)
        {
            screensToUpdate.Add(screens[i]);
        }

        // When the game window is inactive, every screen is told another screen has focus, so none
        // of them handles input.
        bool otherScreenHasFocus = !Game.IsActive;
        bool coveredByOtherScreen = false;

        while (screensToUpdate.Count > 0)
        {
           
            // Taking from the end of the copy visits the most recently added screen first.
            GameScreen screen = screensToUpdate[screensToUpdate.Count - 1];
            screensToUpdate.RemoveAt(screensToUpdate.Count - 1);
            screen.Update(gameTime, input, otherScreenHasFocus, coveredByOtherScreen);
            if (screen.ScreenState == ScreenState.TransitionOn || screen.ScreenState == ScreenState.Active)
            {
                if (!otherScreenHasFocus)
                {
                    screen.HandleInput(input);

                    // After one screen has taken the input, every screen below it sees
                    // otherScreenHasFocus as true.
                    otherScreenHasFocus = true;
                }
                // A popup leaves the screens beneath it uncovered, so they keep running normally.
                if (!screen.IsPopup)
                {
                    coveredByOtherScreen = true;
                }
            }
        }

        // Print debug trace?
        if (traceEnabled)
        {
            TraceScreens();
        }
       

    }

    void TraceScreens()
    {
        List<string> screenNames = new List<string>();

        foreach (GameScreen screen in screens)
        {
            screenNames.Add(screen.GetType().Name);
        }
    }

    public override void Draw(GameTime gameTime)
    {
        for (int i = 0; i < screens.Count; i++)
        {
            // Hidden screens are skipped. List order is drawing order, so the last screen added
            // ends up on top.
            if (screens[i].ScreenState == ScreenState.Hidden)
                continue;

            screens[i].Draw(gameTime);
        }
    }

    public void AddScreen(GameScreen screen, PlayerIndex? controllingPlayer)
    {
        screen.ControllingPlayer = controllingPlayer;

        // If we have a graphics device, tell the screen to load content.
        screen.ScreenManager = this;
        screen.IsExiting = false;
        // Before initialization, LoadContent loads this screen later along with the others.
        if (isInitialized)
        {
            screen.LoadContent();
        }

        screens.Add(screen);
    }

    /// <summary>
    /// Retire un ecran.
    /// </summary>
    public void RemoveScreen(GameScreen screen)
    {
        if (isInitialized)
        {
            screen.UnloadContent();
        }

        screens.Remove(screen);
        // Removing the screen from the update copy too keeps a screen removed mid-frame from still
        // being updated later in the same Update.
        screensToUpdate.Remove(screen);
    }

    public GameScreen[] GetScreens()
    {
        return screens.ToArray();
    }

    /// <summary>
    /// Retourne l'index du dernier ecran dont IsExiting==false.
    /// </summary>
    /// <returns></returns>
    public int GetLastNonExitingScreenIdx()
    {
        for (int i = screens.Count-1; i >= 0; i--)
        {
            if (screens[i].IsExiting == false)
            {
                return i;
            }
        }
        // Returns 0 both when only screen 0 is still live and when every screen is exiting or the
        // list is empty. For example, with three screens where only index 2 is exiting, the result
        // is 1.
        return 0;
    }


    public void FadeBackBufferToBlack(float alpha)
    {
        Viewport viewport = GraphicsDevice.Viewport;

        spriteBatch.Begin();
        // Multiplying Color.Black by alpha scales its alpha too, so 0.5 draws a half-transparent
        // black quad over the whole viewport.
        spriteBatch.Draw(blankTexture,
                            new Rectangle(0, 0, viewport.Width, viewport.Height),
                            Color.Black * alpha);
        spriteBatch.End();
    }
}

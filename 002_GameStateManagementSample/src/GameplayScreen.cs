using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

public class GameplayScreen : GameScreen
{
    PlayerIndex m_controllingPlayer;

    float m_pauseAlpha;

    
    /// <summary>
    /// The level is built as soon as this screen is created, not in LoadContent. The controlling
    /// player is also copied onto the game for code that reads it there.
    /// </summary>
    public GameplayScreen(PlayerIndex m_controllingPlayer, int levelNum)
    {
        this.m_controllingPlayer = m_controllingPlayer;
        XNAGame.Inst.ControllingPlayer = m_controllingPlayer;

        TransitionOnTime = TimeSpan.FromSeconds(1.5);
        TransitionOffTime = TimeSpan.FromSeconds(0.5);

        XNAGame.Inst.CurrentLevel = new GameLevel(new LevelDescription(levelNum), new NageuseDescription(), m_controllingPlayer);
    }

    public void AddPreviewScreen()
    {
        XNAGame.Inst.screenManager.AddScreen(new PreviewScreen(m_controllingPlayer), m_controllingPlayer);
    }
    /// <summary>
    /// Delegates to the swimmer of the current level, which must exist (the constructor creates
    /// it).
    /// </summary>
    public void StartGame(float startX, float speed)
    {
        XNAGame.Inst.CurrentLevel.m_nageuse.SetForStart(startX, speed);
    }

    public override void LoadContent()
    {
        // This keeps the game loop from trying to catch up on the time spent loading.
        ScreenManager.Game.ResetElapsedTime();
    }


    /// <summary>
    /// Unloads graphics content used by the game.
    /// </summary>
    public override void UnloadContent()
    {
    }

    public override void Update(GameTime gameTime, InputState inputState,
                                   bool otherScreenHasFocus, bool coveredByOtherScreen)
    {
        // Passing false means the base never treats this screen as covered. The real flag only
        // drives m_pauseAlpha.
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

        // On the frame the pause screen is added, no input reaches the level.
        if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
        {
            ScreenManager.AddScreen(new PauseMenuScreen (), ControllingPlayer);
        }
        else
        {
            XNAGame.Inst.CurrentLevel.HandleInput(input);
        }
    }

    public override void Draw(GameTime gameTime)
    {
        // Popup screens such as the pause menu leave the level drawn underneath.
        if (!IsCoveredByNonPopUp())
        {
            XNAGame.Inst.CurrentLevel.Draw(false);
        }
    }
}

/*
 * A camera fly-over shown before the dive. The constructor places a PreviewCamera 140 left of the
 * level's dive start at the preview height, installs it as the level camera, updates every game
 * item once and starts music. HandleInput drives the camera each pass, with A speeding it up. When
 * the camera finishes, it swaps in a GameplayCamera that follows the swimmer and replaces this
 * screen with a DiveScreen. Draw renders the level through CurrentLevel.Draw(true).
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GameStateManagement;

public class PreviewScreen : GameScreen
{
    private float m_pauseAlpha;
    PlayerIndex m_controllingPlayer;
    PreviewCamera m_camera;

    public PreviewScreen(PlayerIndex m_controllingPlayer)
    {
        // This stored player, not ControllingPlayer, is the one handed to the DiveScreen.
        this.m_controllingPlayer = m_controllingPlayer;

        TransitionOnTime = TimeSpan.FromSeconds(1.5);
        TransitionOffTime = TimeSpan.FromSeconds(0.5);
        m_camera = new PreviewCamera(new Vector2(XNAGame.Inst.CurrentLevel.levelDescription.level.DiveStartX - 140, XNAGame.Inst.CurrentLevel.levelDescription.level.DivePreviewY));
        // The level draws through whatever camera is installed here, until it is swapped at the
        // end.
        XNAGame.Inst.CurrentLevel.m_camera = m_camera;
        foreach (GameItem gi in XNAGame.Inst.CurrentLevel.levelDescription.level.gameItems)
        {
            // Each item is stepped once before the first draw.
            gi.Update();
        }
        XNAGame.Inst.PlayMusic("Mind_Over_Matter");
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
        base.Update(gameTime, inputState, otherScreenHasFocus, false);

        // The alpha fades by 1/32 per update, clamped to 0..1.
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

        bool gamePadDisconnected = !gamePadState.IsConnected &&
                                   input.GamePadWasConnected[playerIndex];


        if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
        {
            ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
            // Returning early means the camera does not tick on the frame the pause menu opens.
            return;
        }
        // The initial value is always overwritten by the out parameter.
        PlayerIndex throwawayPlayerIndex = PlayerIndex.Three;

        if (input.IsNewButtonPress(Buttons.A, ControllingPlayer, out throwawayPlayerIndex))
        {
            m_camera.GoFast();
        }
        // The camera advances from HandleInput, once per input pass, not from Update.
        m_camera.Tick();
        if (m_camera.isDone())
        {
            // This screen is removed first, then the camera is replaced, and only then is the
            // DiveScreen pushed.
            XNAGame.Inst.screenManager.RemoveScreen(this);
            XNAGame.Inst.CurrentLevel.m_camera = new GameplayCamera(XNAGame.Inst.CurrentLevel.levelDescription ,XNAGame.Inst.CurrentLevel.m_nageuse);
            XNAGame.Inst.screenManager.AddScreen(new DiveScreen(m_controllingPlayer), m_controllingPlayer);
        }
    }

    public override void Draw(GameTime gameTime)
    {
        if (IsCoveredByNonPopUp() == false)
        {
            XNAGame.Inst.CurrentLevel.Draw(true);   
        }
      }
 }

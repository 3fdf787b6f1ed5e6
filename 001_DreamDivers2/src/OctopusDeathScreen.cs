/*
 * Shows the octopus death picture as a popup, fading in over 1.5 seconds while the
 * "Casting_Out_Demons" music starts. Once the transition has finished, a press of A, B, X, Y,
 * Start or Back from the controlling player removes this screen and adds a DeathScreen for the
 * same level. Update keeps the screen's transition running even when it is covered, and Draw skips
 * drawing while a non-popup screen covers it.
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


public class OctopusDeathScreen : GameScreen
{
    PlayerIndex m_controllingPlayer;
    float m_pauseAlpha;

    int m_levelNum;



    public OctopusDeathScreen(PlayerIndex m_controllingPlayer, int levelNum)
    {
        this.TransitionOnTime = TimeSpan.FromSeconds(1.5);
        this.TransitionOffTime = TimeSpan.FromSeconds(0.5);
        this.IsPopup = true;

        // The music starts in the constructor, not in LoadContent, so it plays as soon as the
        // screen object is created.
        XNAGame.Inst.PlayMusic("Casting_Out_Demons");

        m_levelNum = levelNum;

     }

    
    public override void LoadContent()
    {
        //Reset the difference between the last update() time and now
        this.ScreenManager.Game.ResetElapsedTime();
    }


    public override void UnloadContent()
    {
    }


    /// <summary>
    /// The base update is given false for coveredByOtherScreen, so the fade transition keeps going
    /// even while another screen sits on top.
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

        // A pause press, or a pad that was connected before and is not now, opens the pause menu
        // instead of moving on.
        if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
        {
            ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
        }
        else
        {
            // A TransitionPosition of 0 means the fade-in is complete, so presses made during the
            // fade are ignored.
            if (TransitionPosition == 0.0f)
            {
                if (input.IsNewButtonPress(Buttons.A, ControllingPlayer, out pi) ||
                    input.IsNewButtonPress(Buttons.B, ControllingPlayer, out pi) ||
                    input.IsNewButtonPress(Buttons.X, ControllingPlayer, out pi) ||
                    input.IsNewButtonPress(Buttons.Y, ControllingPlayer, out pi) ||
                    input.IsNewButtonPress(Buttons.Start, ControllingPlayer, out pi) ||
                    input.IsNewButtonPress(Buttons.Back, ControllingPlayer, out pi))
                {
                    // The screen is removed directly with RemoveScreen, and the DeathScreen for
                    // the same level is then added in its place.
                    XNAGame.Inst.screenManager.RemoveScreen(this);

                    var deathScreen = new DeathScreen(ControllingPlayer.Value, m_levelNum);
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
        {
            return;
        }

        XNAGame.Inst.sb.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

        // All four channels take the same value from TransitionAlpha, so the picture is tinted and
        // faded evenly as the transition moves.
        Color currentColor = new Color((int)TransitionAlpha, (int)TransitionAlpha, (int)TransitionAlpha, (int)TransitionAlpha);

        XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.texOctopusDeath, new Vector2(0, 0),
                        new Rectangle(0, 0, 1280, 720),
                        currentColor,
                        0f, new Vector2(0f, 0f),
                        1f, SpriteEffects.None, 0);

        XNAGame.Inst.sb.End();
    }


    
}

/*
 * Runs the startup screen: it waits on a warning until a player confirms, then obtains a storage
 * device and opens the game's container before moving to the main menu. All the work happens in
 * HandleInput, which moves one step per frame through two asynchronous requests, first the device
 * selector and then the container open. Each request is started once and finished when its
 * IAsyncResult completes. Any failure sets StorageDeviceDiscarded on the game, which also counts
 * as finished, so the game can go on without storage. Once a container exists or storage is
 * discarded, saved data is loaded, the main menu is added for the confirming pad, and this screen
 * removes itself.
 */
#region using statements

using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.Threading;

#endregion

class IntroScreen : GameScreen
{

    #region Fields

    ContentManager contentIntro;

    ContentManager contentMenu;

    /// <summary>
    /// Pending device selector request; null when none is running.
    /// </summary>
    IAsyncResult m_storageDeviceRequestResult;


    double m_introStartTick = double.MaxValue;

    bool m_warningPassed = false;
    bool m_startWanted = false;
    public bool m_loadingComplete = false;


    /// <summary>
    /// Pending container open request; cleared once it has been handled.
    /// </summary>
    IAsyncResult m_openContainerRequestResult;

    bool m_containerOpenStarted = false;

    /// <summary>
    /// Written by each IsNewButtonPress call; because an || chain stops at the first match, it ends
    /// up holding the pad that pressed.
    /// </summary>
    PlayerIndex controllingPlayer;

    #endregion

    #region Initialization


    /// <summary>
    /// Constructor.
    /// </summary>
    public IntroScreen()
    {
        // Zero transition times make the screen appear and leave at once.
        TransitionOnTime = TimeSpan.Zero;
        TransitionOffTime = TimeSpan.Zero;
    }


    /// <summary>
    /// Load graphics content for the game.
    /// </summary>
    public override void LoadContent()
    {
        if (contentIntro == null)
            contentIntro = new ContentManager(XNAGame.Inst.Services, "Content");

        // Resets elapsed time so the time spent loading is not treated as lag to catch up.
        XNAGame.Inst.ResetElapsedTime();
    }


    /// <summary>
    /// Unload graphics content used by the game.
    /// </summary>
    public override void UnloadContent()
    {
    }

    #endregion

    #region Update and Draw

    protected virtual void OnCancel(PlayerIndex playerIndex)
    {
        ExitScreen();
    }

    protected void OnCancel(object sender, PlayerIndexEventArgs e)
    {
        OnCancel(e.PlayerIndex);
    }


    public override void HandleInput(InputState input)
    {
        base.HandleInput(input);

        if(!m_warningPassed)
        {
            // B on any of the four pads quits the game while the warning is shown.
            if (input.IsNewButtonPress(Buttons.B, PlayerIndex.One, out controllingPlayer)
                || input.IsNewButtonPress(Buttons.B, PlayerIndex.Two, out controllingPlayer)
                || input.IsNewButtonPress(Buttons.B, PlayerIndex.Three, out controllingPlayer)
                || input.IsNewButtonPress(Buttons.B, PlayerIndex.Four, out controllingPlayer))
            {
                XNAGame.Inst.Exit();
            }

            // Start or A on any pad passes the warning and records that pad in controllingPlayer
            // for the main menu.
            if (input.IsNewButtonPress(Buttons.Start, PlayerIndex.One, out controllingPlayer)
                || input.IsNewButtonPress(Buttons.A, PlayerIndex.One, out controllingPlayer)

                || input.IsNewButtonPress(Buttons.Start, PlayerIndex.Two, out controllingPlayer)
                || input.IsNewButtonPress(Buttons.A, PlayerIndex.Two, out controllingPlayer)

                || input.IsNewButtonPress(Buttons.Start, PlayerIndex.Three, out controllingPlayer)
                || input.IsNewButtonPress(Buttons.A, PlayerIndex.Three, out controllingPlayer)

                || input.IsNewButtonPress(Buttons.Start, PlayerIndex.Four, out controllingPlayer)
                || input.IsNewButtonPress(Buttons.A, PlayerIndex.Four, out controllingPlayer))
            {
                m_warningPassed = true;
            }

        }
        if(m_warningPassed)
        {
            // Starts the selector only when nothing is pending, no device is chosen, storage was
            // not discarded and the Guide is closed.
            if (m_storageDeviceRequestResult == null &&
               XNAGame.Inst.StorageDevice == null &&
               !XNAGame.Inst.StorageDeviceDiscarded
               && !Guide.IsVisible)
            {
                try
                {
                    // If this throws, the rest of the frame is skipped and the request is tried
                    // again next frame.
                    m_storageDeviceRequestResult = StorageDevice.BeginShowSelector(null, null);
                }
                catch { return; }
            }

            // m_containerOpenStarted keeps this from running again once a container open has
            // begun.
            if (m_storageDeviceRequestResult != null && m_storageDeviceRequestResult.IsCompleted
                && !m_containerOpenStarted)
            {
                try
                {
                    XNAGame.Inst.StorageDevice = StorageDevice.EndShowSelector(m_storageDeviceRequestResult);
                    if (XNAGame.Inst.StorageDevice != null && XNAGame.Inst.StorageDevice.IsConnected)
                    {

                        m_openContainerRequestResult = XNAGame.Inst.StorageDevice.BeginOpenContainer("Dream Divers", null, null);
                        m_containerOpenStarted = true;
                    }
                    else
                    {
                        XNAGame.Inst.StorageDeviceDiscarded = true;
                    }

                }
                catch { XNAGame.Inst.StorageDeviceDiscarded = true; }
                // Cleared on success or failure; the check above then stays false because a device
                // is set or storage is discarded.
                m_storageDeviceRequestResult = null;
            }

            if (m_openContainerRequestResult != null && m_openContainerRequestResult.IsCompleted)
            {
                try
                {
                    // The device is checked again because it can be disconnected while the open is
                    // pending.
                    if (XNAGame.Inst.StorageDevice != null && XNAGame.Inst.StorageDevice.IsConnected)
                    {
                        XNAGame.Inst.StorageContainer = XNAGame.Inst.StorageDevice.EndOpenContainer(m_openContainerRequestResult);
                        if (XNAGame.Inst.StorageContainer == null)
                        {
                            XNAGame.Inst.StorageDeviceDiscarded = true;
                        }
                    }
                    else
                    {
                        XNAGame.Inst.StorageDeviceDiscarded = true;
                    }

                }
                catch { XNAGame.Inst.StorageDeviceDiscarded = true; }
                m_openContainerRequestResult = null;
            }


            // Both outcomes lead to the main menu, with or without a container.
            if (XNAGame.Inst.StorageContainer != null || XNAGame.Inst.StorageDeviceDiscarded)
            {
                XNAGame.Inst.GameData.SavedData = new GameSavedData();
                XNAGame.Inst.GameData.SavedData.Load();

                ScreenManager.AddScreen(new MainMenuScreen(), controllingPlayer);

                ScreenManager.RemoveScreen(this);
            }
        }
       

    }

    public override void Update(GameTime gameTime, InputState inputState, bool otherScreenHasFocus, bool coveredByOtherScreen)
    {
        base.Update(gameTime, inputState, otherScreenHasFocus, coveredByOtherScreen);
        
    }


    public override void Draw(GameTime gameTime)
    {
        //on attend histoire qu'il y ait de la charge processeur.
        Thread.Sleep(15);
    }

    #endregion
}

#region Using Statements
using System;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
#endregion

/// <summary>
/// Event arguments carrying a player index.
/// </summary>
public class PlayerIndexEventArgs : EventArgs
{
    public PlayerIndexEventArgs(PlayerIndex playerIndex)
    {
        this.playerIndex = playerIndex;
    }


    PlayerIndex playerIndex;
    /// <summary>
    /// Gets the index of the player.
    /// </summary>
    public PlayerIndex PlayerIndex
    {
        get { return playerIndex; }
    }
}

/// <summary>
/// Intro screen: waits for a button press, selects the storage device,
/// loads the saved data and then opens the main menu.
/// </summary>
 
class IntroScreen : GameScreen
{
    #region Fields

    ContentManager contentIntro;
    ContentManager contentMenu;

    IAsyncResult m_storageDeviceRequestResult;
    bool m_warningPassed = false;
    bool m_startWanted = false;
    public bool m_loadingComplete = false;

    private IAsyncResult m_openContainerRequestResult;
    private bool m_containerOpenStarted = false;

    PlayerIndex controllingPlayer;
    double m_introStartTick = double.MaxValue;

    #endregion

    #region Initialization


    /// <summary>
    /// Constructor.
    /// </summary>
    public IntroScreen()
    {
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

        XNAGame.Inst.ResetElapsedTime();
    }


    /// <summary>
    /// Unload graphics content used by the game.
    /// </summary>
    public override void UnloadContent()
    {
    }

    #endregion


    #region Handle Input
    /// <summary>
    /// Handle the cancel command sent by one of the initialized controllers.
    /// Derived classes can override this method to handle the Cancel event.
    /// </summary>
    /// <param name="playerIndex">Supplies the player index of the controller
    /// that sent the event.</param>
    protected virtual void OnCancel(PlayerIndex playerIndex)
    {
        ExitScreen();
    }


    /// <summary>
    /// Helper overload makes it easy to use OnCancel as an InputAction.
    /// </summary>
    protected void OnCancel(object sender, PlayerIndexEventArgs e)
    {
        OnCancel(e.PlayerIndex);
    }


    /// <summary>
    /// Waits for a start press, then handles storage selection and moves on to the main menu.
    /// </summary>
    public override void HandleInput( InputState input )

    {
        base.HandleInput(input);

        // Look up inputs for the active player profile.
        if ( !m_warningPassed )
        {
            // Back on any pad exits the game, but only before start has been pressed.
            if (    input.IsNewButtonPress(Buttons.Back, PlayerIndex.One, out controllingPlayer)
                 || input.IsNewButtonPress(Buttons.Back, PlayerIndex.Two, out controllingPlayer)
                 || input.IsNewButtonPress(Buttons.Back, PlayerIndex.Three, out controllingPlayer)
                 || input.IsNewButtonPress(Buttons.Back, PlayerIndex.Four, out controllingPlayer))
            {
                XNAGame.Inst.Exit();
            }

            // The pad that presses A or Start becomes controllingPlayer.
            if (    input.IsNewButtonPress(Buttons.A, PlayerIndex.One, out controllingPlayer)
                 || input.IsNewButtonPress(Buttons.Start, PlayerIndex.One, out controllingPlayer)
                 || input.IsNewButtonPress(Buttons.A, PlayerIndex.Two, out controllingPlayer)
                 || input.IsNewButtonPress(Buttons.Start, PlayerIndex.Two, out controllingPlayer)
                 || input.IsNewButtonPress(Buttons.A, PlayerIndex.Three, out controllingPlayer)
                 || input.IsNewButtonPress(Buttons.Start, PlayerIndex.Three, out controllingPlayer)
                 || input.IsNewButtonPress(Buttons.A, PlayerIndex.Four, out controllingPlayer)
                 || input.IsNewButtonPress(Buttons.Start, PlayerIndex.Four, out controllingPlayer))
            {
                // go into the process to start the game.
                m_warningPassed = true;
            }
        }

        if ( m_warningPassed )
        {
            // If we don't have a storage device and we aren't asking for one, ask for one
            if (m_storageDeviceRequestResult == null &&
                XNAGame.Inst.StorageDevice == null && !XNAGame.Inst.StorageDeviceDiscarded && !Guide.IsVisible)
            {
                try
                {
                    m_storageDeviceRequestResult =
                        Microsoft.Xna.Framework.Storage.StorageDevice.
                        BeginShowSelector(null,
                                          null);
                }
                catch
                {
                    // If the request fails, the method returns and the request is retried on the
                    // next input poll.
                    return;
                }
            }

            // If we have requested a storage device, but haven't gotten one yet, 
            // then poll to see if we are done
            if (m_storageDeviceRequestResult != null &&
                m_storageDeviceRequestResult.IsCompleted && !m_containerOpenStarted)
            {
                try
                {
                    XNAGame.Inst.StorageDevice =
                        Microsoft.Xna.Framework.Storage.StorageDevice.
                        EndShowSelector(m_storageDeviceRequestResult);
                    // A cancelled or unplugged device marks storage as discarded, so the game goes
                    // on without saving.
                    if (XNAGame.Inst.StorageDevice != null && XNAGame.Inst.StorageDevice.IsConnected)
                    {
                        m_openContainerRequestResult =
                        XNAGame.Inst.StorageDevice.BeginOpenContainer("Dream Divers 2", null, null);
                        m_containerOpenStarted = true;
                    }
                    else
                        XNAGame.Inst.StorageDeviceDiscarded = true;
                }
                catch
                {
                    XNAGame.Inst.StorageDeviceDiscarded = true;
                }

                // The request is cleared even on failure, so it is never ended twice.
                m_storageDeviceRequestResult = null;
            }

            if (m_openContainerRequestResult != null &&
                m_openContainerRequestResult.IsCompleted)
            {
                try
                {
                    if (XNAGame.Inst.StorageDevice != null && XNAGame.Inst.StorageDevice.IsConnected)
                    {
                        XNAGame.Inst.StorageContainer =
                        XNAGame.Inst.StorageDevice.EndOpenContainer(m_openContainerRequestResult);

                        if (XNAGame.Inst.StorageContainer == null)
                            XNAGame.Inst.StorageDeviceDiscarded = true;
                    }
                    else
                        XNAGame.Inst.StorageDeviceDiscarded = true;
                }
                catch
                {
                    XNAGame.Inst.StorageDeviceDiscarded = true;
                }
                // The request is cleared so EndOpenContainer is called only once.
                m_openContainerRequestResult = null;
            }


            // The flow moves on once a container is open or storage has been abandoned; in both
            // cases the save data is loaded before the menu opens.
            if ( XNAGame.Inst.StorageContainer != null || XNAGame.Inst.StorageDeviceDiscarded )
            {
                XNAGame.Inst.GameData.SavedData = new GameSavedData();
                XNAGame.Inst.GameData.SavedData.Load();

                this.ScreenManager.AddScreen(new MainMenuScreen(), controllingPlayer );
                this.ScreenManager.RemoveScreen(this);
            }
        }
    }

    #endregion


    #region Update and Draw


    /// <summary>
    /// Updates the state of the screen.
    /// </summary>
    public override void Update( GameTime gameTime, InputState inputState, bool otherScreenHasFocus, bool coveredByOtherScreen )
    {
        base.Update( gameTime, inputState, otherScreenHasFocus, coveredByOtherScreen );
    }


    /// <summary>
    /// Draws nothing; only yields for a short time.
    /// </summary>
    public override void Draw(GameTime gameTime)
    {
        // Nothing is drawn; the sleep throttles the loop while waiting on input and storage.
        Thread.Sleep( 15 );
    }

    #endregion
}

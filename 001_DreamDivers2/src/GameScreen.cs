using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

/// <summary>
/// Base for every screen in the manager's stack. Update moves TransitionPosition between 0 (on) and
/// 1 (off) and sets ScreenState from where it ends up.
/// </summary>
public abstract class GameScreen
{
    /// Indicates if the game is covered by a non-pop-up screen.
    ///  Used to determine if pausing or other actions on the underlying game screen are appropriate
    public bool IsCoveredByNonPopUp()
    {
        // Stays -1 when this screen is not in the manager's list; such a screen is reported as not
        // covered.
        int GameScreenIndex = -1;

        for (int i = 0; i < XNAGame.Inst.screenManager.GetScreens().GetLength(0); i++)
            if (XNAGame.Inst.screenManager.GetScreens()[i] == this)
                GameScreenIndex = i;

        if (GameScreenIndex == -1)
            return false;

        // Only screens later in the list count as being above this one, and pop-ups above it are
        // ignored, so a pause pop-up alone returns false.
        for (int i = GameScreenIndex + 1; i < XNAGame.Inst.screenManager.GetScreens().GetLength(0); i++)
            if (XNAGame.Inst.screenManager.GetScreens()[i].IsPopup == false)
                return true;

        return false;
    }

    #region Properties

    /// <summary>
    /// Returns true if the screen is serving as overlay/popup for
    /// another screen.
    /// </summary>
    public bool IsPopup
    {
        get { return isPopup; }
        protected set { isPopup = value; }
    }
    bool isPopup;

    /// <summary>
    /// Indicates how long the screen takes to
    /// transition on when it is activated.
    /// </summary>
    public TimeSpan TransitionOnTime
    {
        get { return transitionOnTime; }
        protected set { transitionOnTime = value; }
    }
    TimeSpan transitionOnTime = TimeSpan.Zero;

    /// <summary>
    /// Normally when one screen is brought up over the top of another,
    /// the first screen will transition off to make room for the new
    /// one. This property indicates how long the screen takes to
    /// do that.
    /// </summary>
    public TimeSpan TransitionOffTime
    {
        get { return transitionOffTime; }
        protected set { transitionOffTime = value; }
    }
    TimeSpan transitionOffTime = TimeSpan.Zero;

    /// <summary>
    /// Gets the current position of the screen transition, ranging
    /// from zero (fully active, no transition) to one (transitioned
    /// fully off to nothing).
    /// </summary>
    public float TransitionPosition
    {
        get { return transitionPosition; }
        protected set { transitionPosition = value; }
    }
    /// <summary>
    /// Starts at 1 (fully off) with state TransitionOn, so a newly added screen fades in from
    /// nothing.
    /// </summary>
    float transitionPosition = 1;


    /// <summary>
    /// Gets the current alpha of the screen transition, ranging
    /// from 255 (fully active, no transition) to 0 (transitioned fully off to nothing).
    /// </summary>
    public byte TransitionAlpha
    {
        // The byte cast truncates. For example, a position of 0.5 gives 127, not 128. This relies
        // on the position being clamped to 0..1 so the result stays within 0..255.
        get { return (byte)(255f - TransitionPosition * 255f); }
    }


    /// <summary>
    /// Gets the current screen transition state.
    /// </summary>
    public ScreenState ScreenState
    {
        get { return screenState; }
        protected set { screenState = value; }
    }
    ScreenState screenState = ScreenState.TransitionOn;

    /// <summary>
    /// There are two possible reasons why a screen might be transitioning
    /// off. It could be temporarily going away to make room for another
    /// screen that is on top of it, or it could be going away for good.
    /// This property indicates whether the screen is exiting for real:
    /// if set, the screen will automatically remove itself as soon as the
    /// transition finishes.
    /// </summary>
    public bool IsExiting
    {
        get { return isExiting; }
        protected internal set { isExiting = value; }
    }
    bool isExiting = false;

    bool otherScreenHasFocus;

    /// <summary>
    /// Checks whether this screen is active and can respond to user input.
    /// </summary>
    public bool IsActive
    {
        get
        {
            return !otherScreenHasFocus &&
                   (screenState == ScreenState.TransitionOn ||
                    screenState == ScreenState.Active);
        }
    }


    /// <summary>
    /// Gets the manager that this screen belongs to.
    /// </summary>
    public ScreenManager ScreenManager
    {
        get { return screenManager; }
        internal set { screenManager = value; }
    }
    ScreenManager screenManager;


    /// <summary>
    /// Gets the index of the player who is currently controlling this screen,
    /// or null if it is accepting input from any player. This is used to lock
    /// the game to a specific player profile. The main menu responds to input
    /// from any connected gamepad, but whichever player makes a selection from
    /// this menu is considered to be the active player for the rest of the game.
    /// </summary>
    public PlayerIndex? ControllingPlayer
    {
        get { return controllingPlayer; }
        internal set { controllingPlayer = value; }
    }
    PlayerIndex? controllingPlayer;

    #endregion

    #region Initialization

    /// <summary>
    /// Load graphics content for the screen.
    /// </summary>
    public virtual void LoadContent() { }


    /// <summary>
    /// Unload content for the screen.
    /// </summary>
    public virtual void UnloadContent() { }


    #endregion

    #region Update and Draw


    /// <summary>
    /// Allows the screen to run logic, such as updating the transition position.
    /// Unlike HandleInput, this method is called regardless of whether the screen
    /// is active, hidden, or in the middle of a transition.
    /// </summary>
    public virtual void Update(GameTime gameTime, InputState inputState, bool otherScreenHasFocus, bool coveredByOtherScreen)
    {
        // Stored every frame so that IsActive reflects the focus given in the latest Update.
        this.otherScreenHasFocus = otherScreenHasFocus;

        if (isExiting)
        {
            // If the screen is going away to die, it should transition off.
            screenState = ScreenState.TransitionOff;

            // An exiting screen is removed only on the frame its position reaches 1. Until then it
            // keeps fading out.
            if (!UpdateTransition(gameTime, transitionOffTime, 1))
            {
                // When the transition finishes, remove the screen.
                ScreenManager.RemoveScreen(this);
            }
        }
        else if (coveredByOtherScreen)
        {
            // If the screen is covered by another, it should transition off.
            if (UpdateTransition(gameTime, transitionOffTime, 1))
            {
                // Still busy transitioning.
                screenState = ScreenState.TransitionOff;
            }
            else
            {
                // Transition finished!
                screenState = ScreenState.Hidden;
            }
        }
        else
        {
            // Otherwise the screen should transition on and become active.
            if (UpdateTransition(gameTime, transitionOnTime, -1))
            {
                // Still busy transitioning.
                screenState = ScreenState.TransitionOn;
            }
            else
            {
                // Transition finished!
                screenState = ScreenState.Active;
            }
        }
    }


    /// <summary>
    /// Helper for updating the screen transition position.
    /// </summary>
    bool UpdateTransition(GameTime gameTime, TimeSpan time, int direction)
    {
        // How much should we move by?
        float transitionDelta;

        // A zero duration moves the whole range in one frame and avoids dividing by zero.
        // Otherwise the step is the frame time over the duration. For example, 16.7 ms over 500 ms
        // is about 0.033, so roughly 30 frames.
        if (time == TimeSpan.Zero)
            transitionDelta = 1;
        else
            transitionDelta = (float)(gameTime.ElapsedGameTime.TotalMilliseconds /
                                      time.TotalMilliseconds);

        // Update the transition position.
        transitionPosition += transitionDelta * direction;

        // Did we reach the end of the transition?
        if (((direction < 0) && (transitionPosition <= 0)) ||
            ((direction > 0) && (transitionPosition >= 1)))
        {
            // Overshoot is clamped so that TransitionAlpha and the menu slide never see a position
            // outside 0..1.
            transitionPosition = MathHelper.Clamp(transitionPosition, 0, 1);
            return false;
        }

        // Otherwise we are still busy transitioning.
        return true;
    }


    /// <summary>
    /// Allows the screen to handle user input. Unlike Update, this method
    /// is only called when the screen is active, and not when some other
    /// screen has taken the focus.
    /// </summary>
    public virtual void HandleInput(InputState input) { }


    /// <summary>
    /// This is called when the screen should draw itself.
    /// </summary>
    public virtual void Draw(GameTime gameTime) { }

    #endregion

    #region Public Methods


    /// <summary>
    /// Tells the screen to go away. Unlike ScreenManager.RemoveScreen, which
    /// instantly kills the screen, this method respects the transition timings
    /// and will give the screen a chance to gradually transition off.
    /// </summary>
    public void ExitScreen()
    {
        // With no off time, the screen is removed at once instead of spending a frame in the
        // exiting state.
        if (TransitionOffTime == TimeSpan.Zero)
        {
            // If the screen has a zero transition time, remove it immediately.
            ScreenManager.RemoveScreen(this);
        }
        else
        {
            // Otherwise flag that it should transition off and then exit.
            isExiting = true;
        }
    }
    #endregion
}

using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

/// <summary>
/// Reads the keyboard and the four gamepads once a frame, and keeps last frame's states so that a
/// new press (down now, up last frame) can be told from a held button. A PC has no pad, so the
/// keyboard also drives player One: each button below answers to one key.
/// </summary>
public class InputState
{
    public const int MaxInputs = 4;

    public readonly KeyboardState[] CurrentKeyboardStates = new KeyboardState[MaxInputs];
    public readonly GamePadState[] CurrentGamePadStates = new GamePadState[MaxInputs];

    public readonly KeyboardState[] LastKeyboardStates = new KeyboardState[MaxInputs];
    public readonly GamePadState[] LastGamePadStates = new GamePadState[MaxInputs];

    /// <summary>
    /// Set once a pad has been seen connected, so that unplugging it can pause the game.
    /// </summary>
    public readonly bool[] GamePadWasConnected = new bool[MaxInputs];

    static readonly Dictionary<Buttons, Keys> ButtonKeys = new Dictionary<Buttons, Keys>
    {
        { Buttons.A, Keys.Enter },
        { Buttons.B, Keys.Escape },
        { Buttons.Start, Keys.Space },
        { Buttons.Back, Keys.Back },
        { Buttons.X, Keys.X },
        { Buttons.Y, Keys.Y },
        { Buttons.DPadUp, Keys.Up },
        { Buttons.DPadDown, Keys.Down },
        { Buttons.DPadLeft, Keys.Left },
        { Buttons.DPadRight, Keys.Right },
        { Buttons.LeftThumbstickUp, Keys.Up },
        { Buttons.LeftThumbstickDown, Keys.Down },
        { Buttons.LeftThumbstickLeft, Keys.Left },
        { Buttons.LeftThumbstickRight, Keys.Right },
    };

    public void Update()
    {
        for (int i = 0; i < MaxInputs; i++)
        {
            LastKeyboardStates[i] = CurrentKeyboardStates[i];
            LastGamePadStates[i] = CurrentGamePadStates[i];

            CurrentKeyboardStates[i] = Keyboard.GetState();
            CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);

            if (CurrentGamePadStates[i].IsConnected)
            {
                GamePadWasConnected[i] = true;
            }
        }
    }

    static bool IsDown(GamePadState gamePadState, KeyboardState keyboardState, int i, Buttons button)
    {
        Keys key;
        return gamePadState.IsButtonDown(button) ||
               (i == (int)PlayerIndex.One && ButtonKeys.TryGetValue(button, out key) && keyboardState.IsKeyDown(key));
    }

    public bool IsButtonDown(Buttons button, PlayerIndex playerIndex)
    {
        int i = (int)playerIndex;
        return IsDown(CurrentGamePadStates[i], CurrentKeyboardStates[i], i, button);
    }

    /// <summary>
    /// With a null controlling player any player counts, and playerIndex tells which one did it.
    /// </summary>
    public bool IsNewButtonPress(Buttons button, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
    {
        if (controllingPlayer.HasValue)
        {
            playerIndex = controllingPlayer.Value;
            int i = (int)playerIndex;
            return IsDown(CurrentGamePadStates[i], CurrentKeyboardStates[i], i, button) &&
                   !IsDown(LastGamePadStates[i], LastKeyboardStates[i], i, button);
        }
        for (playerIndex = PlayerIndex.One; playerIndex <= PlayerIndex.Four; playerIndex++)
        {
            PlayerIndex unused;
            if (IsNewButtonPress(button, playerIndex, out unused))
                return true;
        }
        playerIndex = PlayerIndex.One;
        return false;
    }

    /// <summary>
    /// The pad's left stick, up as +Y; when it is still, the keys that stand in for its four
    /// directions, as a unit vector.
    /// </summary>
    public Vector2 LeftThumbstick(PlayerIndex playerIndex)
    {
        Vector2 stick = CurrentGamePadStates[(int)playerIndex].ThumbSticks.Left;
        if (stick == Vector2.Zero)
        {
            stick = new Vector2((IsButtonDown(Buttons.LeftThumbstickRight, playerIndex) ? 1 : 0) - (IsButtonDown(Buttons.LeftThumbstickLeft, playerIndex) ? 1 : 0),
                                (IsButtonDown(Buttons.LeftThumbstickUp, playerIndex) ? 1 : 0) - (IsButtonDown(Buttons.LeftThumbstickDown, playerIndex) ? 1 : 0));
            if (stick != Vector2.Zero)
                stick.Normalize();
        }
        return stick;
    }

    /// <summary>
    /// Down last frame and up now. A key that stands in for a button is read as that button alone,
    /// so that one press does not act twice, once down as the button and once up as the key.
    /// </summary>
    public bool IsKeyReleased(Keys key)
    {
        return !ButtonKeys.ContainsValue(key) &&
               LastKeyboardStates[0].IsKeyDown(key) && CurrentKeyboardStates[0].IsKeyUp(key);
    }

    public bool IsMenuUp(PlayerIndex? controllingPlayer)
    {
        PlayerIndex playerIndex;
        return IsNewButtonPress(Buttons.DPadUp, controllingPlayer, out playerIndex) ||
               IsNewButtonPress(Buttons.LeftThumbstickUp, controllingPlayer, out playerIndex);
    }

    public bool IsMenuDown(PlayerIndex? controllingPlayer)
    {
        PlayerIndex playerIndex;
        return IsNewButtonPress(Buttons.DPadDown, controllingPlayer, out playerIndex) ||
               IsNewButtonPress(Buttons.LeftThumbstickDown, controllingPlayer, out playerIndex);
    }

    public bool IsMenuSelect(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
    {
        return IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex) ||
               IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
    }

    public bool IsPauseGame(PlayerIndex? controllingPlayer)
    {
        PlayerIndex playerIndex;
        return IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex) ||
               IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex);
    }
}

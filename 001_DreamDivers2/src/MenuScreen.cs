using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

/// <summary>
/// Base class for screens that contain a menu of options. The user can
/// move up and down to select an entry, or cancel to back out of the screen.
/// </summary>
public abstract class MenuScreen : GameScreen
{
    /// <summary>
    /// Index into menuEntries. Up and down wrap it around both ends.
    /// </summary>
    public int selectedEntry = 0;
    string menuTitle;

    public IList<MenuEntry> MenuEntries
    {
        get { return menuEntries; }
    }
    List<MenuEntry> menuEntries = new List<MenuEntry>();

    public bool drawBlood = true;

    public Vector2 FirstItemPos = new Vector2(930, 150);

    public bool DoTransition = true;

    public MenuScreen(string menuTitle)
    {
        this.menuTitle = menuTitle;

        TransitionOnTime = TimeSpan.FromSeconds(0.5);
        TransitionOffTime = TimeSpan.FromSeconds(0.5);
    }

    public override void HandleInput(InputState input)
    {
        // accept input for player to navigate the menu
        if (input.IsMenuUp(ControllingPlayer))
        {
            selectedEntry--;

            if (selectedEntry < 0) selectedEntry = menuEntries.Count - 1;
        }

        if (input.IsMenuDown(ControllingPlayer))
        {
            selectedEntry++;

            if (selectedEntry >= menuEntries.Count) selectedEntry = 0;
        }

        // Receives the player who actually pressed select. That player can differ from any
        // particular pad when ControllingPlayer is null.
        PlayerIndex playerIndex;

        // accept selection input if not disabled
        if (input.IsMenuSelect(ControllingPlayer, out playerIndex) &&
            MenuEntries[selectedEntry].enabled)
        {
            // Reached only when the selected entry is enabled. Disabled entries swallow the select
            // press.
            OnSelectEntry(selectedEntry, playerIndex);
        }
    }

    protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
    {
        // Guards the list access in case entries were removed after selectedEntry was set.
        if (selectedEntry < menuEntries.Count)
            menuEntries[selectedEntry].OnSelectEntry(playerIndex);
    }

    protected virtual void OnCancel(PlayerIndex playerIndex)
    {
        ExitScreen();
    }

    protected void OnCancel(object sender, PlayerIndexEventArgs e)
    {
        OnCancel(e.PlayerIndex);
    }

    public override void Update(GameTime gameTime, InputState inputState, bool otherScreenHasFocus, bool coveredByOtherScreen)
    {
        base.Update(gameTime, inputState, otherScreenHasFocus, coveredByOtherScreen);

        for (int i = 0; i < menuEntries.Count; i++)
        {
            // An entry is highlighted only while the screen is active, so a menu that is covered
            // or has lost focus shows no selection.
            bool isSelected = IsActive && (i == selectedEntry);

            menuEntries[i].Update(this, isSelected, gameTime);
        }
    }

    public override void Draw(GameTime gameTime)
    {
        // make the menu slide into place during transitions, using a
        // power curve to make things look more interesting (this makes
        // the movement slow down as it nears the end).
        Vector2 pos = FirstItemPos;

        // Squaring eases the slide. For example, a position of 0.5 gives 0.25, which is a 64 px
        // offset while coming on and 256 px while going off.
        float transitionOffset = (float)Math.Pow(TransitionPosition, 2);
        if (DoTransition)
        {
            if (ScreenState == ScreenState.TransitionOn)
                pos.X += transitionOffset * 256;
            else
                pos.X += transitionOffset * 1024;
        }

        XNAGame.Inst.sb.Begin();

        // Draw each menu entry in turn.
        for (int i = 0; i < menuEntries.Count; i++)
        {
            MenuEntry menuEntry = menuEntries[i];

            bool isSelected = IsActive && (i == selectedEntry);

            menuEntry.Draw(this, pos, isSelected, gameTime);

            // Each entry reports its own height, so entries of mixed size stack without
            // overlapping.
            pos.Y += menuEntry.GetHeight(this);
        }



        XNAGame.Inst.sb.End();
    }
}

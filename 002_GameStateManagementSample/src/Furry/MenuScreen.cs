using System;

using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GameStateManagement;

namespace Furry
{
    /// <summary>
    /// Base class for screens that contain a menu of options. The user can
    /// move up and down to select an entry, or cancel to back out of the screen.
    /// </summary>
    public abstract class MenuScreen : GameScreen
    {
        #region Fields
        /// <summary>
        /// The currently active MenuEntry
        /// </summary>
        public int selectedEntry;
        string menuTitle;
        readonly List<MenuEntry> menuEntries = new List<MenuEntry>();

        public bool drawBlood = true;

        /// <summary>
        /// The screen position of the first menu entry
        /// </summary>
        public Vector2 FirstItemPos = new Vector2(930, 150);

        /// <summary>
        /// When set, the MenuScreen has a transition effect that moves
        /// the menu items across the screen
        /// </summary>
        public bool DoTransition = true;
        #endregion
        #region Properties
        /// <summary>
        /// Gets an enumerator to iterate the menu entries. 
        /// </summary>
        /// <remarks>
        /// Use this instead of exposing the raw list to other classes.
        /// </remarks>
        public IList<MenuEntry> MenuEntries
        {
            get
            {
                return menuEntries;
            }
        }
        #endregion
        #region Constructor and Initialization
        /// <summary>
        /// Constructor.
        /// </summary>
        public MenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }
        #endregion

        #region Handle Input
        /// <summary>
        /// Responds to user input, changing the selected entry and accepting
        /// the menu.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Move to the previous menu entry?
            if (input.IsMenuUp(ControllingPlayer))
            {
                selectedEntry--;

                // Up from the first entry wraps to the last.
                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }

            // Move to the next menu entry?
            if (input.IsMenuDown(ControllingPlayer))
            {
                selectedEntry++;

                // Down from the last entry wraps to the first.
                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }

            PlayerIndex playerIndex;

            // Accept the menu? We pass in our ControllingPlayer, which may
            // either be null (to accept input from any player) or a specific index.
            // If we pass a null controlling player, the InputState helper returns to
            // us which player actually provided the input. We pass that through to
            // OnSelectEntry, so it can tell which player triggered it.

            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // Disabled entries ignore selection; this throws if the menu has no entries.
                if (this.MenuEntries[selectedEntry].enabled == true)
                {
                    OnSelectEntry(selectedEntry, playerIndex);
                }
            }
        }


        /// <summary>
        /// Handler for when the user has chosen a menu entry.
        /// </summary>
        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            // Uses selectedEntry rather than entryIndex; both are the same when called from
            // HandleInput.
            if (this.selectedEntry < this.menuEntries.Count)
            {
                menuEntries[selectedEntry].OnSelectEntry(playerIndex);
            }
        }


        /// <summary>
        /// Handler for when the user has cancelled the menu.
        /// </summary>
        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
        }


        /// <summary>
        /// Helper overload makes it easy to use OnCancel as a MenuEntry event handler.
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            OnCancel(e.PlayerIndex);
        }

        #endregion

        #region Update and Draw
        /// <summary>
        /// Allows the screen the chance to update the state of the menu. The
        /// menu is also given a chance to react to input. However, if the sub-class
        /// has any choice in the matter, they should override the input handling
        /// methods instead of this function.
        /// </summary>
        public override void Update(GameTime gameTime, InputState inputState,
                             bool otherScreenHasFocus,
                             bool coveredByOtherScreen)
        {
            base.Update(gameTime, inputState, otherScreenHasFocus, coveredByOtherScreen);

            for (int i = 0; i < menuEntries.Count; i++)
            {
                // Entries are shown as selected only while the screen is active.
                bool isSelected = IsActive && (i == selectedEntry);
                menuEntries[i].Update(this, isSelected, gameTime);
            }
        }    


        /// <summary>
        /// Draws the menu.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Set the draw position of the menu to the first item position
            Vector2 position = FirstItemPos;

            // Move the menu across the screen while it transitions.
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);
            if (DoTransition)
            {
                if (ScreenState == ScreenState.TransitionOn)
                {
                    // Sliding in covers 256 pixels; sliding out covers 1024, so the exit sweep is
                    // faster and wider.
                    position.X += transitionOffset * 256;
                }
                else
                {
                    position.X += transitionOffset * 1024;
                }
            }

            XNAGame.Inst.sb.Begin();

            // Draw each menu entry in turn.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntry.Draw(this, position, isSelected, gameTime);

                // Move the draw position down for the next entry
                position.Y += menuEntry.GetHeight(this);
            }

            XNAGame.Inst.sb.End();
        }
        #endregion
    }
}

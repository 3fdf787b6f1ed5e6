using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

namespace GameStateManagementSample
{
    /// <summary>
    /// The credits screen shows the credits picture until the player selects to go back.
    /// </summary>
    class CreditsScreen : MenuScreen
    {
        #region Initialization

        /// <summary>
        /// Constructor fills in the menu contents.
        /// </summary>
        public CreditsScreen()
            : base("")
        {
            // Create our menu entries.
            MenuEntry retMenuEntry = new MenuEntry(null, null);

            // The one entry carries no text; selecting it closes the credits screen.
            retMenuEntry.Selected +=
                   new EventHandler<PlayerIndexEventArgs>(retMenuEntrySelected);

            
            MenuEntries.Add(retMenuEntry);
        }

        /// <summary>
        /// Event handler for when the return menu entry is selected.
        /// </summary>
        void retMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.RemoveScreen(this);
        }

        public override void Draw(GameTime gameTime)
        {
            // Clears to black and draws the credits picture over the whole 1280x720 screen in
            // place of the usual menu drawing.
            XNAGame.Inst.GraphicsDevice.Clear(Color.Black);
            XNAGame.Inst.sb.Begin();
            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.texCredits, new Rectangle(0, 0, Globals.ScrResX, Globals.ScrResY), Color.White);
            XNAGame.Inst.sb.End();
        }

        #endregion
    }
}

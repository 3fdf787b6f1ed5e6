/*
 * Shows a full-screen credits image and removes itself from the ScreenManager either when the menu
 * entry added in the constructor is selected or when the menu is cancelled.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

    /// <summary>
    /// Shows the credits until the player leaves the screen.
    /// </summary>
    public class CreditsScreen : MenuScreen
    {

        #region Initialization

        public CreditsScreen()
            : base("")
        {
            // The entry is built with null arguments; its Selected handler removes this screen.
            MenuEntry retMenuEntry = new MenuEntry(null, null);
            retMenuEntry.Selected += retMenuEntrySelected;

            MenuEntries.Add(retMenuEntry);
        }

        void retMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.RemoveScreen(this);
        }

        #endregion

        public override void Draw(GameTime gameTime)
        {
            XNAGame.Inst.GraphicsDevice.Clear(Color.Black);

            XNAGame.Inst.sb.Begin();

            // The image is stretched to a fixed 1280x720 rectangle, whatever the viewport size.
            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.texCredits, new Rectangle(0, 0, 1280, 720), Color.White);
            
            XNAGame.Inst.sb.End();
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            base.OnCancel(playerIndex);
            ScreenManager.RemoveScreen(this);   
        }
    }

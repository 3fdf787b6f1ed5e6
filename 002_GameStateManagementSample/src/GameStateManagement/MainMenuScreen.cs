#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
#endregion

namespace GameStateManagement
{
    /// <summary>
    /// The main menu screen is the first thing displayed when the game starts up.
    /// </summary>
    class MainMenuScreen : MenuScreen
    {
        #region Fields


        MenuEntry purchase;

        #endregion


        #region Initialization

        /// <summary>
        /// Constructor initializes the menu contents.
        /// </summary>
        public MainMenuScreen()
            : base("")
        {
            // Screen position of the first menu item on the 1280x720 layout.
            FirstItemPos = new Vector2(1010, 300);

            MenuEntry playGameMenuEntry = new MenuEntry(XNAGame.Inst.GameData.texMenuItem_NewGameEnabled, null);
            MenuEntry creditMenuEntry = new MenuEntry(XNAGame.Inst.GameData.texMenuItem_CreditsEnabled, null);
            // Kept in a field, unlike the other entries, so Update can find and remove it later.
            purchase = new MenuEntry(XNAGame.Inst.GameData.texMenuItem_PurchaseEnabled, null);
            MenuEntry quitMenuEntry = new MenuEntry(XNAGame.Inst.GameData.texMenuItem_QuitEnabled, null);

            //On impose une valeur dans le rectangle écrant pour choise de l'item
            playGameMenuEntry.m_height = 59;
            creditMenuEntry.m_height = 59;
            purchase.m_height = 59;
            quitMenuEntry.m_height = 59;


            // Hook up menu event handlers.
            playGameMenuEntry.Selected += newGameMenuEntrySelected;
            creditMenuEntry.Selected += creditsMenuEntrySelected;
            purchase.Selected += purchaseMenuEntrySelected;
            quitMenuEntry.Selected += quitEntrySelected;


            // Add entries to the menu.
            MenuEntries.Add(playGameMenuEntry);
            MenuEntries.Add(creditMenuEntry);
            // The purchase entry exists only in trial mode. A full version shows three entries:
            // new game, credits and quit.
            if (Guide.IsTrialMode)
                MenuEntries.Add(purchase);
            MenuEntries.Add(quitMenuEntry);
        }

        public override void Update(GameTime gameTime, InputState inputState, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Trial mode can end while this screen is open, for example after buying from the
            // marketplace. The entry is then dropped before base.Update runs, so the base menu
            // only sees the shortened list.
            if (MenuEntries.Contains(purchase) && !Guide.IsTrialMode)
            {
                // The selection goes back to the first entry so the index cannot point at the
                // removed entry or past the end of the list.
                selectedEntry = 0;
                MenuEntries.Remove(purchase);
            }
            base.Update(gameTime, inputState, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void LoadContent()
        {
        }

        public override void UnloadContent()
        {
        }

        #endregion

        #region Handle Input

        void newGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            LevelSelectionScreen lScreen = new LevelSelectionScreen(e.PlayerIndex, 4); 
            XNAGame.Inst.screenManager.AddScreen(lScreen, e.PlayerIndex);
        }

        /// <summary>
        /// Event handler for when the "Credits" menu entry is selected.
        /// </summary>
        void creditsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new CreditsScreen(), e.PlayerIndex);
        }

        void purchaseMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Guide calls such as ShowMarketplace can throw, for instance when the guide is
            // already visible. An exception here leaves the menu as it was.
            try
            {
                if (CanPlayerBuyGame(e.PlayerIndex))
                    Guide.ShowMarketplace(e.PlayerIndex);
                else
                    ScreenManager.AddScreen(new NoBuyRightsErrorMenuScreen(XNAGame.Inst.GameData.texMainMenu, e.PlayerIndex), e.PlayerIndex);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Buying requires all three conditions: a gamer signed in on that controller, signed in to
        /// Live, and holding the purchase-content privilege.
        /// </summary>
        bool CanPlayerBuyGame(PlayerIndex player)
        {
            // The indexer gives null when no gamer is signed in on this controller, which the
            // first check below handles.
            SignedInGamer gamer = Gamer.SignedInGamers[player];

            // pas connecté ? on ne peut pas acheter
            if (gamer == null)
                return false;

            // la personne connecté n'est pas sur LIVE ? on ne peut pas acheter
            if (!gamer.IsSignedInToLive)
                return false;

            // sinon, il reste la possibilité qu'on ait pas les droits d'achat
            return gamer.Privileges.AllowPurchaseContent;
        }


        /// <summary>
        /// Event handler for when the Quit menu entry is selected.
        /// </summary>
        void quitEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            XNAGame.Inst.Exit();
        }

        /// <summary>
        /// Cancelling the main menu does nothing.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
        }

        /// <summary>
        /// Event handler for when the user selects ok on the "are you sure
        /// you want to exit" message box.
        /// </summary>
        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            XNAGame.Inst.Exit();
        }

        #endregion

        public override void Draw(GameTime gameTime)
        {
            // Nothing is drawn while a non-popup screen covers the menu.
            if (!IsCoveredByNonPopUp())
            {
                base.Draw(gameTime);

                XNAGame.Inst.sb.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
                // The background fills the whole 1280x720 screen. All four channels use
                // TransitionAlpha, so with XNA 4's premultiplied AlphaBlend the image fades evenly
                // during transitions.
                XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.texMainMenu, new Rectangle(0, 0, Globals.ScrResX, Globals.ScrResY), new Color((int)TransitionAlpha, (int)TransitionAlpha, (int)TransitionAlpha, (int)TransitionAlpha));
                XNAGame.Inst.sb.End();

                base.Draw(gameTime);
            }
        }


    }
}

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

    /// <summary>
    /// The pause menu comes up over the top of the game,
    /// giving the player options to resume or quit.
    /// </summary>
    class PauseMenuScreen : MenuScreen
    {
        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public PauseMenuScreen()
            : base("Paused")
        {
            // As a popup, the screen beneath keeps drawing behind the menu.
            IsPopup = true;
            FirstItemPos.X = 650;
            // Create our menu entries.
            MenuEntry resumeGameMenuEntry = new MenuEntry(XNAGame.Inst.GameData.texMenuItem_ResumeGametEnabled, null);
            MenuEntry restartGameMenuEntry = new MenuEntry(XNAGame.Inst.GameData.texMenuItem_RestartEnabled, null);
            MenuEntry helpGameMenuEntry = new MenuEntry(XNAGame.Inst.GameData.texMenuItem_HelpEnabled, null);
            MenuEntry quitGameMenuEntry = new MenuEntry(XNAGame.Inst.GameData.texMenuItem_QuitGameEnabled, null);
            

            // Hook up menu event handlers.
            resumeGameMenuEntry.Selected += OnCancel;
            restartGameMenuEntry.Selected += RestartGameMenuEntrySelected;
            helpGameMenuEntry.Selected += HelpGameMenuEntrySelected;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;

            // Add entries to the menu.
            MenuEntries.Add(resumeGameMenuEntry);
            // This screen is not yet added, so the top of the stack is the screen that opened the
            // pause. Restart is offered only over gameplay.
            if (XNAGame.Inst.screenManager.GetScreens()[XNAGame.Inst.screenManager.GetScreens().GetUpperBound(0)] is GameplayScreen)
                MenuEntries.Add(restartGameMenuEntry);
            // Help is left out when pausing from the help screen itself.
            if (!(XNAGame.Inst.screenManager.GetScreens()[XNAGame.Inst.screenManager.GetScreens().GetUpperBound(0)] is HelpScreen))
                MenuEntries.Add(helpGameMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);
        }

        void RestartGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // remove all screens above the gameplay screen, then lose the current level

            while (!(XNAGame.Inst.screenManager.GetScreens()[XNAGame.Inst.screenManager.GetScreens().Length - 1] is GameplayScreen))
                XNAGame.Inst.screenManager.RemoveScreen(XNAGame.Inst.screenManager.GetScreens()[XNAGame.Inst.screenManager.GetScreens().Length - 1]);
            
            // Restart goes through the level's lose path after the gameplay screen is back on top.
            XNAGame.Inst.CurrentLevel.Lose(DeathMockScreen.DeathType.NoAir);
        }

        void HelpGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            XNAGame.Inst.screenManager.AddScreen(new HelpScreen(), ControllingPlayer);
        }

        void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // remove all screens above the mainmenu
            while (!(XNAGame.Inst.screenManager.GetScreens()[XNAGame.Inst.screenManager.GetScreens().Length - 1] is MainMenuScreen))
                XNAGame.Inst.screenManager.RemoveScreen(XNAGame.Inst.screenManager.GetScreens()[XNAGame.Inst.screenManager.GetScreens().Length - 1]);
        }

    #endregion
    }

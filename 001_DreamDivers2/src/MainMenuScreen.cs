/*
 * Builds the main menu from saved progress and trial state, then keeps it current each frame.
 * Purchase appears only in trial mode, and Congrats only after 20 treasures in levels 5 to 14.
 * Update drops Purchase once the trial ends and enables New Game only after a tutorial treasure
 * has been found. Each handler pushes another screen, except Quit, which exits the game.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

#pragma warning disable 1591

/// <summary>
/// The main menu screen is the first thing displayed when the game starts up.
/// </summary>
class MainMenuScreen : MenuScreen
{
	#region Fields


	MenuEntry purchase;
	MenuEntry newGame;

	#endregion

	#region Initialization


	/// <summary>
	/// Constructor fills in the menu contents.
	/// </summary>
	public MainMenuScreen()
		: base("")
	{
		FirstItemPos = new Vector2(1010,365);

		MenuEntry tutorial = new MenuEntry(XNAGame.Inst.GameData.texMenuItem_TutorialEnabled, null);
		newGame = new MenuEntry(XNAGame.Inst.GameData.texMenuItem_NewGameEnabled, XNAGame.Inst.GameData.texMenuItem_NewGameDisabled);
		MenuEntry credits = new MenuEntry(XNAGame.Inst.GameData.texMenuItem_CreditsEnabled, null);
		purchase = new MenuEntry(XNAGame.Inst.GameData.texMenuItem_PurchaseEnabled, null);
		MenuEntry congrats = new MenuEntry(XNAGame.Inst.GameData.texMenuItem_CongratsEnabled, null);
		MenuEntry quit = new MenuEntry(XNAGame.Inst.GameData.texMenuItem_QuitEnabled, null);
		tutorial.m_height = 52;
		newGame.m_height = 52;
		credits.m_height = 52;
		purchase.m_height = 52;
		congrats.m_height = 52;
		quit.m_height = 52;

		// Hook up menu event handlers.
		tutorial.Selected += tutorialMenuEntrySelected;
		newGame.Selected += newGameMenuEntrySelected;
		credits.Selected += creditsMenuEntrySelected;
		purchase.Selected += purchaseMenuEntrySelected;
		congrats.Selected += congratsMenuEntrySelected;
		quit.Selected += quitEntrySelected;

		// Add entries to the menu.
		MenuEntries.Add(tutorial);
		MenuEntries.Add(newGame);
		MenuEntries.Add(credits);
		// Entry order decides the indices: Tutorial 0, New Game 1, Credits 2, then the optional
		// Purchase and Congrats, then Quit last.
		if (Guide.IsTrialMode)
		{
			MenuEntries.Add(purchase);
		}
		// The count covers only levels 5 to 14 and is checked once, here, so Congrats shows up
		// only when the menu is built again.
		if (XNAGame.Inst.GameData.SavedData.TotalFoundTreasureCount() >= 20)
		{
			MenuEntries.Add(congrats);
		}
		MenuEntries.Add(quit);

		if (XNAGame.Inst.GameData.SavedData.TutorialDone() == true)
		{
			// Index 1 is New Game, which Update also enables once the same check passes.
			selectedEntry = 1;
		}

	}

	#endregion


	#region Overrides

	public override void Update(GameTime gameTime, InputState inputState, bool otherScreenHasFocus, bool coveredByOtherScreen)
	{
		// Purchase is only ever removed, never re-added, so the code first checks that it is still
		// in the list.
		if (MenuEntries.Contains(purchase) && (Guide.IsTrialMode == false))
		{
			// Removing an entry shifts later indices down, so the selection resets to the first
			// entry to stay in range.
			selectedEntry = 0;
			MenuEntries.Remove(purchase);
		}

		// Re-read every frame, so finishing the tutorial enables New Game without rebuilding the
		// menu.
		newGame.enabled = XNAGame.Inst.GameData.SavedData.TutorialDone();

		base.Update(gameTime, inputState, otherScreenHasFocus, coveredByOtherScreen);
	}
	
	#endregion

	public override void LoadContent()
	{}

	public override void UnloadContent()
	{}

	#region Handle Input

	/// <summary>
	/// Event handler for when the Tutorial menu entry is selected.
	/// </summary>
	void tutorialMenuEntrySelected(object sender, PlayerIndexEventArgs e)
	{
		GameplayScreen gs = new GameplayScreen(e.PlayerIndex, 0);
		XNAGame.Inst.screenManager.AddScreen(gs, e.PlayerIndex);
		gs.AddPreviewScreen();
	}

	void newGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
	{
		LevelSelectionScreen lss = new LevelSelectionScreen(e.PlayerIndex, 5);
		XNAGame.Inst.screenManager.AddScreen(lss, e.PlayerIndex);
	}


	void creditsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
	{
		ScreenManager.AddScreen(new CreditsScreen(), e.PlayerIndex);
	}


	void congratsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
	{
		ScreenManager.AddScreen(new NewLevelUnlockedScreen(-1), e.PlayerIndex);
	}


	void purchaseMenuEntrySelected(object sender, PlayerIndexEventArgs e)
	{
		try
		{
			// Any exception from the guide or the screen push is swallowed, leaving the menu as it
			// was.
			if (CanPlayerBuyGame(e.PlayerIndex))
			{
				Guide.ShowMarketplace(e.PlayerIndex);
			}
			else
			{
				NoBuyRightsErrorMenuScreen nbree = new NoBuyRightsErrorMenuScreen(XNAGame.Inst.GameData.texMainMenu, e.PlayerIndex);
				ScreenManager.AddScreen(nbree, e.PlayerIndex);
			}
		}
		catch (Exception)
		{

		}
	}

	private bool CanPlayerBuyGame(PlayerIndex player)
	{
		// Needs a signed-in gamer on that controller, connected to Live, with purchase privileges;
		// if any of these is missing, it returns false.
		SignedInGamer gamer = Gamer.SignedInGamers[player];
		if (gamer == null)
			return false;
		if (gamer.IsSignedInToLive == false)
			return false;
		return gamer.Privileges.AllowPurchaseContent;
	}


	/// <summary>
	/// Event handler for when the Exit menu entry is selected.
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

	#region Draw

	public override void Draw(GameTime gameTime)
	{
		// Nothing is drawn while a non-popup screen covers the menu.
		if (IsCoveredByNonPopUp() == false)
		{
			base.Draw(gameTime);
			XNAGame.Inst.sb.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
			// All four channels use TransitionAlpha, so the background fades in and out with the
			// screen transition.
			XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.texMainMenu, new Rectangle(0, 0, 1280, 720), new Color((int)TransitionAlpha, (int)TransitionAlpha, (int)TransitionAlpha, (int)TransitionAlpha));
			XNAGame.Inst.sb.End();
			base.Draw(gameTime);
		}
	}
	#endregion
}

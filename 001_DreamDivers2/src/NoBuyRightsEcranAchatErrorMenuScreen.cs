/*
 * A popup that shows a system message box about missing purchase rights and closes itself after
 * the box is dismissed. HandleInput steps through showing the box, waiting for it to complete,
 * ending it, waiting for the guide to hide, then exiting. Each step waits until no guide is
 * visible. Selecting its own menu entry does nothing, so the screen closes only through this
 * sequence.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

/// <summary>
/// Popup telling the player that purchase rights are required.
/// </summary>
class NoBuyRightsEcranAchatErrorMenuScreen : MenuScreen
{
	#region Fields
	const int REQ_HEIGHT = 310;

	Texture2D m_texMenu;
	IAsyncResult m_msgBoxRes;
	IAsyncResult m_devSelRes;
	bool m_loadLevelSelectMenuAfter;

	bool m_isWaitingForMsgBoxToShow = true;
	bool m_isWaitingForMsgBoxToDisapear = false;
	bool m_isDone = false;
	
	PlayerIndex m_playerIndex;
	#endregion

	#region Initialization

	/// <summary>
	/// Constructs the purchase rights error screen.
	/// </summary>
	public NoBuyRightsEcranAchatErrorMenuScreen(Texture2D pTexMenu, PlayerIndex pPlayerIndex)
		: base("")
	{
		m_texMenu = pTexMenu;
		m_playerIndex = pPlayerIndex;
		IsPopup = true;

		FirstItemPos = new Vector2(600, 370);
		DoTransition = false;

		MenuEntry quit = new MenuEntry(m_texMenu, null);
		quit.m_height = 75;
		quit.Selected += yesMenuEntrySelected;
		MenuEntries.Add(quit);
	}
	#endregion

	public override void HandleInput(InputState input)
	{
		base.HandleInput(input);
		// m_msgBoxRes is assigned before this flag turns false, so the later branches that read it
		// never see null.
		if (m_isWaitingForMsgBoxToShow)
		{
			if (Guide.IsVisible == false)
			{
				// If showing the box throws, the flag stays set and the call is retried on the
				// next input.
				try
				{
					List<string> btns = new List<string>();
					btns.Add("Ok");
					m_msgBoxRes = Guide.BeginShowMessageBox(m_playerIndex,
						"Buy priviledges required",
						"This controller is either not signed in to xbox live, or the account it is linked to does not have the rights necessary to purchase this game. After closing this message, please try again with a signed in controller that has purchase rights.",
						btns, // buttons
						0,  // focused button
						MessageBoxIcon.Alert,
						null,
						null);
					m_isWaitingForMsgBoxToShow = false;
				}
				catch
				{
				}
			}
		}
		else if (m_isWaitingForMsgBoxToDisapear && (Guide.IsVisible == false))
		{
			m_isWaitingForMsgBoxToDisapear = false;
			m_isDone = true;
		}
		else if (m_isWaitingForMsgBoxToDisapear == false && m_msgBoxRes.IsCompleted && (Guide.IsVisible == false))
		{
			// After ending the box, a later call must still see the guide hidden before m_isDone
			// is set.
			Guide.EndShowMessageBox(m_msgBoxRes);
			m_isWaitingForMsgBoxToDisapear = true;
		}


		if (m_isDone)
		{
			ExitScreen();
		}
	}



	#region Handle Input

	void yesMenuEntrySelected(object sender, PlayerIndexEventArgs e)
	{
	}


	#endregion

	#region Draw

	public override void Draw(GameTime gameTime)
	{
		ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 3 / 7);

		base.Draw(gameTime);

		XNAGame.Inst.GraphicsDevice.Clear(Color.Black);
		XNAGame.Inst.sb.Begin();
		// Draws texEcranAchat stretched over the full 1280 × 720 screen.
		XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.texEcranAchat, new Rectangle(0, 0, 1280, 720), Color.White);
		XNAGame.Inst.sb.End();
	}

	#endregion
}

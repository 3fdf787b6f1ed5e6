/*
 * Shows a popup that asks the system guide for a one-button alert message box, then exits once
 * that box has been answered and closed. HandleInput walks a sequence of flags each frame: it
 * waits for the guide to be hidden and opens the box, then waits for the async result and ends it.
 * After that it waits for the guide to hide again and calls ExitScreen. Draw fades the screens
 * below and then covers the frame with the main-menu image.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

class NoBuyRightsErrorMenuScreen : MenuScreen
{
    private const int REQ_HEIGHT = 310;

    private Microsoft.Xna.Framework.Graphics.Texture2D m_texMenu;
    private System.IAsyncResult m_msgBoxRes;
    private System.IAsyncResult m_devSelRes;
    private bool m_loadLevelSelectMenuAfter = false;
    private bool m_isWaitingForMsgBoxToShow = true;
    private bool m_isWaitingForMsgBoxToDisapear = false;
    private bool m_isDone = false;
    private PlayerIndex m_playerIndex;

    public NoBuyRightsErrorMenuScreen(Texture2D pTexMenu, PlayerIndex pPlayerIndex)
        : base("")
    {
        this.m_texMenu = pTexMenu;
        this.m_playerIndex = pPlayerIndex;

        // As a popup it does not count as covering the screens beneath it; with the slide
        // transition off, the single entry is drawn exactly at FirstItemPos.
        IsPopup = true;
        FirstItemPos = new Vector2(600, 370);
        DoTransition = false;

        MenuEntry yes = new MenuEntry(m_texMenu, null);
        yes.m_height = 75;
        yes.Selected += new EventHandler<PlayerIndexEventArgs>(yesMenuEntrySelected);
        MenuEntries.Add(yes);
    }


    public override void HandleInput(InputState input)
    {
        base.HandleInput(input);
        if (m_isWaitingForMsgBoxToShow)
        {
            if (!Guide.IsVisible)
            {
                // If opening the box throws, m_isWaitingForMsgBoxToShow stays true and the attempt
                // repeats on a later frame.
                try
                {
                    List<string> l = new List<string>();
                    l.Add("Ok");

                    m_msgBoxRes = Guide.BeginShowMessageBox(
                        m_playerIndex,
                        "Buy priviledges required",
                        "This controller is either not signed in to xbox live, or the account it is linked to does not have the rights necessary to purchase this game. After closing this message, please sign in to an account that has purchase rights and try again.",
                        l,
                        0,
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
        else if (m_isWaitingForMsgBoxToDisapear)
        {
            if (!Guide.IsVisible)
            {
                m_isWaitingForMsgBoxToDisapear = false;
                m_isDone = true;
            }
        }
        else if (m_msgBoxRes.IsCompleted && !Guide.IsVisible)
        {
            // This is reached only after BeginShowMessageBox succeeded, so m_msgBoxRes is set;
            // ending it completes the async call before the screen waits for the guide to hide.
            Guide.EndShowMessageBox(m_msgBoxRes);
            m_isWaitingForMsgBoxToDisapear = true;
        }

        if (m_isDone)
        {
            ExitScreen();
        }
    }


    void yesMenuEntrySelected(object sender, PlayerIndexEventArgs e)
    {
    }

    public override void Draw(GameTime gameTime)
    {
        // Integer math: at full TransitionAlpha of 255 the value passed is 765 / 7 = 109.
        this.ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 3 / 7);
        base.Draw(gameTime);

        // Clearing after the fade and the menu, then drawing texMainMenu over the full 1280x720,
        // leaves that image as what this frame shows.
        XNAGame.Inst.GraphicsDevice.Clear(Color.Black);
        XNAGame.Inst.sb.Begin();
        XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.texMainMenu, new Rectangle(0, 0, 1280, 720), Color.White);
        XNAGame.Inst.sb.End();
    }
}

/*
 * Shows a buy-rights error as a popup by opening a system message box through the Guide, and
 * closes itself after the player dismisses it. HandleInput moves through three states one frame at
 * a time: start the message box once the Guide is free, end it when its result completes, then
 * wait for the Guide to close before exiting. The single menu entry's handler does nothing, so the
 * screen leaves only through this sequence. Draw fades what lies behind, draws the menu, then
 * clears to black and draws the main menu texture across the full screen.
 */
#region using statements

using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
#endregion

class NoBuyRightsErrorMenuScreen : MenuScreen
{
    const int REQ_HEIGHT = 310;

    Texture2D m_texMenu;
    IAsyncResult m_msgBoxRes;
    IAsyncResult m_devSelRes;

    private bool m_loadLevelSelectMenuAfter = false;

    private bool m_isWaitingForMsgBoxToShow = true;
    private bool m_isWaitingForMsgBoxToDisapear = false;
    private bool m_isDone = false;

    PlayerIndex m_playerIndex;

    public NoBuyRightsErrorMenuScreen(Texture2D pTexMenu, PlayerIndex pPlayerIndex)
        : base("")
    {
        m_texMenu = pTexMenu;
        m_playerIndex = pPlayerIndex; 

        IsPopup = true;
        FirstItemPos = new Vector2(600f, 370f);
        DoTransition = false;

        // Create our menu entries.
        MenuEntry okMenuEntry = new MenuEntry(m_texMenu, null);
        okMenuEntry.m_height = 75;
        okMenuEntry.Selected += yesMenuEntrySelected;
        MenuEntries.Add(okMenuEntry);
    }

    public override void HandleInput(InputState input)
    {
        base.HandleInput(input);
        // Retried every frame until BeginShowMessageBox succeeds, since the Guide must not already
        // be visible.
        if (m_isWaitingForMsgBoxToShow)
        {
            if (!Guide.IsVisible)
            {
                try
                {
                    List<String> m_choices = new List<string>();
                    m_choices.Add("Ok");

                    m_msgBoxRes = Guide.BeginShowMessageBox(
                        m_playerIndex,
                        "Buy priviledges required",
                        "This controller is either not signed in to xbox live, or the account it is linked to does not have the rights necessary to purchase this game. After closing this message, please sign in to an account that has purchase rights and try again.",
                        m_choices,
                        0,
                        MessageBoxIcon.Alert,
                        null,
                        null);

                    // Cleared only after the call returns, so an exception leaves the flag set for
                    // another try next frame.
                    m_isWaitingForMsgBoxToShow = false;
                }
                catch { }
            }
        }
        else if (m_isWaitingForMsgBoxToDisapear == true && !Guide.IsVisible)
        {
            // Reached on a later frame than EndShowMessageBox, once the Guide is hidden.
            m_isWaitingForMsgBoxToDisapear = false;
            m_isDone = true;
        }
        else if (m_isWaitingForMsgBoxToDisapear == false && m_msgBoxRes.IsCompleted == true && !Guide.IsVisible)
        {
            // Finishes the asynchronous request; the branch order puts ending the box and exiting
            // on separate frames.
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
        // Fades the screens behind by 3/7 of the transition alpha, e.g. about 0.43 when fully
        // shown.
        ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 3 / 7);

        base.Draw(gameTime);

        XNAGame.Inst.GraphicsDevice.Clear(Color.Black);
        XNAGame.Inst.sb.Begin();

        XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.texMainMenu, new Rectangle(0, 0, Globals.ScrResX, Globals.ScrResY), Color.White);

        XNAGame.Inst.sb.End();
    }
}

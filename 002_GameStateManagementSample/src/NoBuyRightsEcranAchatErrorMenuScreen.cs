/*
 * A pop-up purchase-error screen that shows a Guide message box and closes itself after the box is
 * dismissed. Each frame, HandleInput moves through three stages: it opens the box when the Guide
 * is hidden, then ends the box once its result completes, then waits for the Guide to hide and
 * exits. Draw shows the full-screen purchase image.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Storage;
#endregion

class NoBuyRightsEcranAchatErrorMenuScreen : MenuScreen
{

    const int REQ_HEIGHT = 310;
    Texture2D m_texMenu;

    IAsyncResult m_msgBoxRes = null, m_devSelRes = null;
    bool m_loadLevelSelectMenuAfter = false;
    /// <summary>
    /// These flags drive the stages in HandleInput. The final else branch is the stage that waits
    /// for the box's result.
    /// </summary>
    bool m_isWaitingForMsgBoxToShow = true;
    bool m_isWaitingForMsgBoxToDisapear = false,
             m_isDone = false;
    PlayerIndex m_playerIndex;
    /// <summary>
    /// Constructor.
    /// </summary>
    public NoBuyRightsEcranAchatErrorMenuScreen(Texture2D pTexMenu, PlayerIndex pPlayerIndex)
        : base("")
    {
        
        m_texMenu = pTexMenu;
        m_playerIndex = pPlayerIndex;

        IsPopup = true;

       FirstItemPos = new Vector2(600, 370);
       DoTransition = false;

       
        // Create our menu entries.
       MenuEntry menuOkEntry = new MenuEntry(m_texMenu, null);
       menuOkEntry.m_height = 75;

       

        // Hook up menu event handlers.
        menuOkEntry.Selected += yesMenuEntrySelected;
      

        // Add entries to the menu.
        MenuEntries.Add(menuOkEntry); 

    }


    public override void HandleInput(InputState input)
    {
        base.HandleInput(input);

        // If BeginShowMessageBox throws, the flag stays set, so the box is tried again on a later
        // frame.
        if (m_isWaitingForMsgBoxToShow)
        {
            if (Guide.IsVisible == false)
            {
                try
                {
                    List<String> choix = new List<string>();
                    choix.Add("Ok");
                    m_msgBoxRes = Guide.BeginShowMessageBox(m_playerIndex, "Buy priviledges required", "This controller is either not signed in to xbox live, or the account it is linked to does not have the rights necessary to purchase this game. After closing this message, please try again with a signed in controller that has purchase rights.",
                       choix, 0, MessageBoxIcon.Alert, null, null);
                    m_isWaitingForMsgBoxToShow = false;
                }
                catch
                {
                }
            }
        }
        else if (m_isWaitingForMsgBoxToDisapear)
        {
            if (Guide.IsVisible == false)
            {
                m_isWaitingForMsgBoxToDisapear = false;
                m_isDone = true;
            }

        }
        else
        {
            // This branch runs only after the box has opened, so m_msgBoxRes is set here.
            // EndShowMessageBox completes the asynchronous call before the screen waits for the
            // Guide to hide.
            if ((m_msgBoxRes.IsCompleted == true) && (Guide.IsVisible == false))
            {

                Guide.EndShowMessageBox(m_msgBoxRes);
                m_isWaitingForMsgBoxToDisapear = true;
            }
           
        }

        if (m_isDone == true)
        {
            ExitScreen();
        }
    }

  


    void yesMenuEntrySelected(object sender, PlayerIndexEventArgs e)
    {
         
    }


    /// <summary>
    /// Draws the message box.
    /// </summary>
    public override void Draw(GameTime gameTime)
    {

        ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 3 / 7);

        base.Draw(gameTime);

       
        // Clearing here discards what the fade and the base draw produced, so only the full-screen
        // purchase image is shown.
        XNAGame.Inst.GraphicsDevice.Clear(Color.Black);

        XNAGame.Inst.sb.Begin();
        XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.texEcranAchat, new Rectangle(0, 0, Globals.ScrResX, Globals.ScrResY), Color.White);
        XNAGame.Inst.sb.End();
    }

   


}

/*
 * Shows a full-screen picture once every star in a level is found, and offers two ways out.
 * Selecting its single menu entry rebuilds the level-selection screen at a nearby level. Pressing
 * B goes back to a star-found screen for the same level. The picture is loaded through a content
 * manager owned by this screen, and UnloadContent releases it.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

public class AllStarsFoundScreen : MenuScreen
{
    ContentManager m_cm;
    Texture2D m_tex;

    int m_levelNum;

    public AllStarsFoundScreen(int levelNum)
        : base("")
    {
        m_levelNum = levelNum;
        m_cm = new ContentManager(XNAGame.Inst.Services);
        m_cm.RootDirectory = "Content";

        m_tex = m_cm.Load<Texture2D>("Menus\\AllStarsFound");

        MenuEntry mnuEntry = new MenuEntry(null, null);
        mnuEntry.Selected += new EventHandler<PlayerIndexEventArgs>(retMenuEntrySelected);

        MenuEntries.Add(mnuEntry);
    }

    void retMenuEntrySelected(object sender, PlayerIndexEventArgs e)
    {
        // Pops screens off the top of the stack until a LevelSelectionScreen is topmost. A
        // LevelSelectionScreen must already be on the stack, or this loop cannot stop.
        while (!((XNAGame.Inst.screenManager.GetScreens()[XNAGame.Inst.screenManager.GetScreens().Length - 1]) is LevelSelectionScreen))
        {
            XNAGame.Inst.screenManager.RemoveScreen(XNAGame.Inst.screenManager.GetScreens()[XNAGame.Inst.screenManager.GetScreens().Length - 1]);
        }
        //remove levelSelectionScreen
        XNAGame.Inst.screenManager.RemoveScreen(XNAGame.Inst.screenManager.GetScreens()[XNAGame.Inst.screenManager.GetScreens().Length - 1]);
        // The next level is clamped to 5..8. Level 2 gives 3, which is raised to 5; level 6 gives
        // 7; level 8 gives 9, which is lowered to 8.
        int nextLevel = m_levelNum + 1;
        if (nextLevel < 5)
            nextLevel = 5;
        if (nextLevel > 8)
            nextLevel = 8;
        XNAGame.Inst.screenManager.AddScreen(new LevelSelectionScreen((PlayerIndex)ControllingPlayer, nextLevel), ControllingPlayer);
    }

    public override void HandleInput(InputState input)
    {
        PlayerIndex playerIndex;
        // B cancels at once, and the return keeps the base menu handling from also acting on this
        // input. ControllingPlayer must be set, because its Value is read.
        if (input.IsNewButtonPress(Buttons.B, ControllingPlayer, out playerIndex))
        {
            OnCancel(ControllingPlayer.Value);
            return;
        }
        base.HandleInput(input);
    }

    public override void Draw(GameTime gameTime)
    {
        // darken down any other screens that were drawn beneath the popup.
        XNAGame.Inst.GraphicsDevice.Clear(Color.Black);

        XNAGame.Inst.sb.Begin();
        // The picture is stretched over a fixed 1280x720 area after the screen is cleared to
        // black.
        XNAGame.Inst.sb.Draw(m_tex, new Rectangle(0, 0, 1280, 720), Color.White);
        XNAGame.Inst.sb.End();
    }

    public override void UnloadContent()
    {
        base.UnloadContent();
        m_cm.Unload();
    }

    protected override void OnCancel(PlayerIndex playerIndex)
    {
        base.OnCancel(playerIndex);
        // The screen removes itself before pushing the star-found screen for the same level, so
        // only the new screen remains on top.
        this.ScreenManager.RemoveScreen(this);
        XNAGame.Inst.screenManager.AddScreen(new StarFoundScreen(ControllingPlayer.Value, m_levelNum, true, false), ControllingPlayer);
    }
}

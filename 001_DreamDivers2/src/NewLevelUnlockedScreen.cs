using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Storage;
#if IOS || ANDROID
using BraneTra.External.Services.Ouya;
#endif
public class NewLevelUnlockedScreen : MenuScreen
{
    Microsoft.Xna.Framework.Content.ContentManager m_cm;
    Texture2D m_tex;
    int m_levelNum;

    public NewLevelUnlockedScreen(int levelNum) : base("")
    {
        m_levelNum = levelNum;
        m_cm = new Microsoft.Xna.Framework.Content.ContentManager(XNAGame.Inst.Services);
        m_cm.RootDirectory = "Content";
        if((levelNum == 8) || (levelNum== -1))
        {
            m_tex = m_cm.Load<Texture2D>("Menus\\EndOfGame");
        }
        else
        {
            m_tex = m_cm.Load<Texture2D>("Menus\\NewLevelUnlocked");
        }

        MenuEntry aMenuEntry = new MenuEntry(null, null);
        aMenuEntry.Selected += retMenuEntrySelected;
        MenuEntries.Add(aMenuEntry);
    }

    void retMenuEntrySelected(object sender, PlayerIndexEventArgs e)
    {
        if(m_levelNum == -1)
        {
            XNAGame.Inst.screenManager.RemoveScreen(this);
            return;
        }
        while(!(XNAGame.Inst.screenManager.GetScreens()[XNAGame.Inst.screenManager.GetScreens().Length - 1] is LevelSelectionScreen))
        {
            XNAGame.Inst.screenManager.RemoveScreen(XNAGame.Inst.screenManager.GetScreens()[XNAGame.Inst.screenManager.GetScreens().Length - 1]);
        }
        XNAGame.Inst.screenManager.RemoveScreen(XNAGame.Inst.screenManager.GetScreens()[XNAGame.Inst.screenManager.GetScreens().Length - 1]);

        int levelOfSelection = m_levelNum;
        int starCout = XNAGame.Inst.GameData.SavedData.TotalFoundTreasureCount();
        if (starCout >= XNAGame.Inst.GameData.levels[8].TreasureReq) levelOfSelection = 8;
        else
            if (starCout >= XNAGame.Inst.GameData.levels[7].TreasureReq) levelOfSelection = 7;
        else if (starCout >= XNAGame.Inst.GameData.levels[6].TreasureReq) levelOfSelection = 6;
        XNAGame.Inst.screenManager.AddScreen(new LevelSelectionScreen(ControllingPlayer.Value, levelOfSelection), ControllingPlayer);
    }

    public override void HandleInput(InputState input)
    {
        PlayerIndex playerIndex = ControllingPlayer.Value;

        base.HandleInput(input);
    }

    public override void Draw(GameTime gameTime)
    {
        XNAGame.Inst.GraphicsDevice.Clear(Color.Black);
        XNAGame.Inst.sb.Begin();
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
        this.ScreenManager.RemoveScreen(this);
        if(m_levelNum != -1)
        {
            XNAGame.Inst.screenManager.AddScreen(new StarFoundScreen(ControllingPlayer.Value, m_levelNum, true, false), ControllingPlayer);
        }
    }

}

/*
 * Shows one full-screen help image loaded through its own ContentManager. Selecting the single
 * entry or cancelling removes the screen, and unloading releases the texture.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

#pragma warning disable 1591

/// <summary>
/// Help screen.
/// </summary>
public class HelpScreen : MenuScreen
{
	private ContentManager m_cm;
	private Texture2D m_tex;


	public HelpScreen() : base("")
	{
		// A private ContentManager lets Unload free this texture without touching content loaded
		// elsewhere.
		m_cm = new ContentManager(XNAGame.Inst.Services);
		m_cm.RootDirectory = "Content";
		m_tex = m_cm.Load<Texture2D>("Menus\\girlDiving_0");

		// The entry has no textures; it exists so that selecting it removes the screen.
		MenuEntry backMenuEntry = new MenuEntry(null, null);
		backMenuEntry.Selected += retMenuEntrySelected;
		MenuEntries.Add(backMenuEntry);
	}


	void retMenuEntrySelected(object sender, PlayerIndexEventArgs e)
	{
		ScreenManager.RemoveScreen(this);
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
		ScreenManager.RemoveScreen(this);
	}
}

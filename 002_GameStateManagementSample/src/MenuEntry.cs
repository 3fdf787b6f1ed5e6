using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class MenuEntry
{
    float selectionFade;
    public bool enabled = true;
    public int m_height = 105;

    Texture2D texEnabled;
    Texture2D texDisabled;

    int currentFrame;

    public MenuEntry(Texture2D pTexEnabled, Texture2D pTexDisabled)
    {
        this.texEnabled = pTexEnabled;
        this.texDisabled = pTexDisabled;
    }

    /// <summary>
    /// Event raised when the menu entry is selected.
    /// </summary>
    public event EventHandler<PlayerIndexEventArgs> Selected;


    /// <summary>
    /// Method for raising the Selected event.
    /// </summary>
    protected internal virtual void OnSelectEntry(PlayerIndex playerIndex)
    {
        if (Selected != null)
            Selected(this, new PlayerIndexEventArgs(playerIndex));
    }


    /// <summary>
    /// Updates the menu entry.
    /// </summary>
    public virtual void Update(MenuScreen screen, bool isSelected, GameTime gameTime)
    {
        ++currentFrame;
        // There is no such thing as a selected item on Windows Phone, so we always
        // force isSelected to be false. This makes the menu system interpret any
        // taps as if the player were selecting an item that was not selected.
#if WINDOWS_PHONE
        isSelected = false;
#endif

        // When the menu selection changes, entries gradually fade between
        // their selected and deselected appearance, rather than instantly
        // popping to the new state.
        float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

        if (isSelected)
            selectionFade = Math.Min(selectionFade + fadeSpeed, 1);
        else
            selectionFade = Math.Max(selectionFade - fadeSpeed, 0);
    }


    /// <summary>
    /// Draws the menu entry. This can be overridden to customize the appearance.
    /// </summary>
    public virtual void Draw(MenuScreen screen, Vector2 position, bool isSelected, GameTime gameTime)
    {
        // Draw the Box around the entry text only if it has been loaded
        if (texEnabled == null)
            return;

        if (isSelected)
        {
            double time = gameTime.TotalGameTime.TotalSeconds;

            float pulsate = (float)Math.Sin(time * 6) + 1;

            Texture2D tex = XNAGame.Inst.GameData.texMenuFee1;

            if(currentFrame/5 % 2==0)
                tex = XNAGame.Inst.GameData.texMenuFee2;

            XNAGame.Inst.sb.Draw(tex, new Rectangle((int)(position.X - XNAGame.Inst.GameData.texMenuFee1.Width / 2),(int) (position.Y - XNAGame.Inst.GameData.texMenuFee1.Height / 2), XNAGame.Inst.GameData.texMenuFee1.Width, XNAGame.Inst.GameData.texMenuFee1.Height), Color.White);
        }

        if (enabled)
            XNAGame.Inst.sb.Draw(texEnabled, new Rectangle((int)(position.X - texEnabled.Width / 2), (int)(position.Y - texEnabled.Height / 2), texEnabled.Width, texEnabled.Height), Color.White);
        else
            XNAGame.Inst.sb.Draw(texDisabled, new Rectangle((int)(position.X - texDisabled.Width / 2), (int)(position.Y - texDisabled.Height / 2), texDisabled.Width, texDisabled.Height), Color.White);
    }

    /// <summary>
    /// Queries how much space this menu entry requires.
    /// </summary>
    public virtual int GetHeight(MenuScreen screen)
    {
        return m_height;
    }
}

using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// Helper class represents a single entry in a MenuScreen. By default this
/// just draws the entry texture, but it can be customized to display menu
/// entries in different ways. This also provides an event that will be raised
/// when the menu entry is selected.
/// </summary>
public class MenuEntry
{
    public bool enabled = true;

    /// <summary>
    /// Tracks a fading selection effect on the entry.
    /// </summary>
    /// <remarks>
    /// The entries transition out of the selection effect when they are deselected.
    /// </remarks>
    float selectionFade;

    /// <summary>
    /// Counts the updates, used to animate the selection highlight.
    /// </summary>
    int currentFrame;

    /// <summary>
    /// Vertical space this entry takes in the menu, in pixels.
    /// </summary>
    public int m_height = 105;

    Texture2D texEnabled;
    Texture2D texDisabled;


    /// <summary>
    /// Event raised when the menu entry is selected.
    /// </summary>
    public event EventHandler<PlayerIndexEventArgs> Selected;

    /// <summary>
    /// Method for raising the Selected event.
    /// </summary>
    protected internal virtual void OnSelectEntry(PlayerIndex playerIndex) {
        if (Selected != null)
            Selected(this, new PlayerIndexEventArgs(playerIndex));
    }


    /// <summary>
    /// Constructs a new menu entry with the specified textures.
    /// </summary>
    public MenuEntry(Texture2D pTexEnabled, Texture2D pTexDisabled) {
        this.texEnabled = pTexEnabled;
        this.texDisabled = pTexDisabled;
    }


    /// <summary>
    /// Updates the menu entry.
    /// </summary>
    public virtual void Update(MenuScreen screen, bool isSelected,
                               GameTime gameTime) {
        currentFrame++;
        // At 4 per second the highlight takes a quarter second to fade fully in or out.
        float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

        if (isSelected)
            selectionFade = Math.Min(selectionFade + fadeSpeed, 1f);
        else
            selectionFade = Math.Max(selectionFade - fadeSpeed, 0f);
    }


    /// <summary>
    /// Draws the menu entry. This can be overridden to customize the appearance.
    /// </summary>
    public virtual void Draw(MenuScreen screen, Vector2 position,
                             bool isSelected, GameTime gameTime) {
        // Entries without an enabled texture draw nothing at all, not even the highlight.
        if (texEnabled == null)
            return;

        if (isSelected) {
            double time = gameTime.TotalGameTime.TotalSeconds;

            float pulsate = (float)Math.Sin(time * 6) + 1;

            Texture2D fee = XNAGame.Inst.GameData.texMenuFee1;
            int decal = 0;
            // Cycles through 8 poses, each held 3 updates, playing frames 1 to 5 and back so the
            // animation ping-pongs every 24 updates.
            int f = ((this.currentFrame / 3) % 8);
            if (f == 0) {
                fee = XNAGame.Inst.GameData.texMenuFee1;
                // The offset pushes the two halves apart by up to 12 pixels, widest on the first
                // frame and zero on the middle one.
                decal = 12;
            } else if (f == 1 || f == 7) {
                fee = XNAGame.Inst.GameData.texMenuFee2;
                decal = 9;
            } else if (f == 2 || f == 6) {
                fee = XNAGame.Inst.GameData.texMenuFee3;
                decal = 6;
            } else if (f == 3 || f == 5) {
                fee = XNAGame.Inst.GameData.texMenuFee4;
                decal = 3;
            } else if (f == 4) {
                fee = XNAGame.Inst.GameData.texMenuFee5;
            }

            // The highlight texture is split in two and each half is anchored to one side of the
            // entry text.
            Rectangle rLeft = new Rectangle(0, 0, fee.Width / 2, fee.Height);
            Rectangle rRight = new Rectangle(fee.Width / 2, 0, fee.Width - fee.Width / 2, fee.Height);
            Vector2 originLeft = new Vector2(70 + decal, fee.Height / 2);
            Vector2 originRight = new Vector2(fee.Width / 2 - 70 + -decal, fee.Height / 2);

            Vector2 posLeft = new Vector2(position.X - texEnabled.Width / 2, position.Y);
            Vector2 posRight = new Vector2(position.X + texEnabled.Width / 2, position.Y);


            XNAGame.Inst.sb.Draw(fee, posLeft, rLeft, Color.White, 0.0f, originLeft, new Vector2(1, 1), SpriteEffects.None, 1);
            XNAGame.Inst.sb.Draw(fee, posRight, rRight, Color.White, 0.0f, originRight, new Vector2(1, 1), SpriteEffects.None, 1);

        }

        if (this.enabled) {
            XNAGame.Inst.sb.Draw(texEnabled, new Rectangle((int)(position.X - texEnabled.Width / 2), (int)(position.Y - texEnabled.Height / 2), texEnabled.Width, texEnabled.Height), Color.White);
        } else {
            XNAGame.Inst.sb.Draw(texDisabled, new Rectangle((int)(position.X - texDisabled.Width / 2), (int)(position.Y - texDisabled.Height / 2), texDisabled.Width, texDisabled.Height), Color.White);
        }
    }


    /// <summary>
    /// Queries how much space this menu entry requires.
    /// </summary>
    public virtual int GetHeight(MenuScreen screen) {
        return m_height;
    }
}

/*
 * Loads a playable copy of one level with its content, and draws the water backdrop by stretching
 * one column of the water texture across the screen.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

public class LevelDescription
{
    public GameImage giEau;
    public Level level;

    public LevelDescription(int levelNum)
    {
        giEau = XNAGame.Inst.GameData.tilesets["char"]["eau"];
        level = XNAGame.Inst.GameData.levels[levelNum].Clone();
        DBGame.LoadLevelContent(level);
    }

    /// <summary>
    /// The texture row follows the viewport's Y, so the gradient scrolls vertically. Above the top,
    /// drawing starts lower on screen by the overshoot, using texture row 1.
    /// </summary>
    public void DrawBackWater(Rectangle viewport)
    {
        float y = (float)viewport.Y;
        float height = viewport.Height;
        float offsetY = 0;
        if (y < 0)
        {
            offsetY = -y;
            height += y;
            y = 0;
        }

        Rectangle sourceColumn = new Rectangle(1, 1 + (int)y, 1, 720);

        Vector2 scale = new Vector2(1280f, 1);

        XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.texWater,
            new Vector2(0, offsetY),
            sourceColumn,
            new Color(.66f, .66f, .66f, 1f),
            0f,
            new Vector2(0, 0),
            scale,
            SpriteEffects.None,
            0);
    }
}

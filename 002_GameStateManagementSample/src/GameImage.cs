/*
 * Holds one sprite's source rectangle on a tileset texture plus its rotation origin, built from
 * the values a DBXRow_GameImage row carries.
 */
using Microsoft.Xna.Framework;

public struct GameImage
{
    public string imageName;
    public string parentTilesetName;
    public Rectangle srcRect;
    public Vector2 rotCenter;

    public GameImage(string imageName, string parentTilesetName, int xOnTileset, int yOnTileset, int xRotCenter, int yRotCenter, int width, int height)
    {
        this.imageName = imageName;
        this.parentTilesetName = parentTilesetName;
        // Rectangle takes x, y, width, height, so the row's width and height go last here.
        srcRect = new Rectangle(xOnTileset, yOnTileset, width, height);
        rotCenter = new Vector2(xRotCenter, yRotCenter);
    }

    public override string ToString()
    {
        return imageName;
    }
}

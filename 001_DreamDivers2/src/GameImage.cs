/*
 * Names one sprite inside a tileset texture: srcRect is the area to copy from that texture, and
 * rotCenter is the point within it that drawing places on the target position. ToString returns
 * the image name.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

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
        srcRect = new Rectangle(xOnTileset, yOnTileset, width, height);
        rotCenter = new Vector2(xRotCenter, yRotCenter);
    }

    public override string ToString()
    {
        return imageName;
    }
}

/*
 * Immutable pair of a viewport rectangle and zoom factor passed to drawing code.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class CameraInfo
{

    public readonly Rectangle Viewport;
    public readonly float ZoomFactor;

    public CameraInfo(Rectangle viewPort, float zoomFactor)
    {
        Viewport = viewPort;
        ZoomFactor = zoomFactor;
    }


}

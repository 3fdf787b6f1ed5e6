/*
 * Camera that scrolls a fixed 1280 by 720 view upward, 15 units a tick, or 30 after GoFast, until
 * its top reaches Y = -720; there it stops and isDone reports true.
 */
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;

public class PreviewCamera : ICamera
{
    private const float SLOW_SPEED = 15;
    private const float FAST_SPEED = 30;
    private Vector2 topLeft;
    private bool m_isFast = false;

    public PreviewCamera(Vector2 pStartTopLeft)
    {
        topLeft = pStartTopLeft;
    }

    public void GoFast()
    {
        m_isFast = true;
    }

    public void Tick()
    {
        if (m_isFast == true)
        {
            topLeft.Y -= FAST_SPEED;
        }
        else
        {
            topLeft.Y -= SLOW_SPEED;
        }
        // Clamping lands exactly on -720, which the exact comparison in isDone depends on.
        if (topLeft.Y < -720)
        {
            topLeft.Y = -720;
        }
    }

    public bool isDone()
    {
        return topLeft.Y == -720;
    }

    public CameraInfo getCameraInfo(GamePlayState gpState)
    {
        var viewport = new Rectangle((int)topLeft.X, (int)topLeft.Y, 1280, 720);
        return new CameraInfo(viewport, 1);
    }
}

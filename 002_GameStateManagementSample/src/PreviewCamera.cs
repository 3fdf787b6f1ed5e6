/*
 * Camera that moves its top-left up by 15 px per Tick, or 30 after GoFast, and stops at minus the
 * screen height.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class PreviewCamera : ICamera
{
    const float SLOW_SPEED = 15f;
    const float FAST_SPEED = 30f;

    Vector2 topLeft;
    bool m_isFast;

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
        // go up
        if(m_isFast)
            topLeft.Y -= FAST_SPEED;
        else
            topLeft.Y -= SLOW_SPEED;

        // Clamping lands exactly on -ScrResY, which isDone's equality test relies on.
        if (topLeft.Y < -Globals.ScrResY)
            topLeft.Y = -Globals.ScrResY;
    }

    public bool isDone()
    {
        return topLeft.Y == -Globals.ScrResY;
    }

    public CameraInfo getCameraInfo()
    {
        return new CameraInfo(new Rectangle((int)topLeft.X, (int)topLeft.Y, Globals.ScrResX, Globals.ScrResY), 1.0f);
    }

}

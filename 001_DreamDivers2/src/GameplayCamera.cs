/*
 * Computes the 1280x720 viewport rectangle for each frame from the swimmer's position, speed and
 * rotation, or from the boat's horizontal position while sailing. State is carried between frames
 * in m_offSet, which each helper reads and rewrites through a ref parameter, so the next frame
 * starts from where the last one ended. InitOffSet must run first to seed that offset and the
 * pinned X so the view begins above the level at Y -720. getCameraInfo picks the helper and turns
 * diving mode off as soon as a returned viewport reaches Y 0 or more. In the shown code only
 * InitOffSet turns it back on.
 */
using System;
using Microsoft.Xna.Framework;

public class GameplayCamera : ICamera
{
    LevelDescription m_levelDescription;

    Nageuse m_nageuse;
    Bateau m_bateau;

    Vector2 m_offSet;

    /// <summary>
    /// Left edge of the viewport while diving mode is on; set by InitOffSet to DiveStartX - 140.
    /// </summary>
    int m_fixedXWhileDiving;

    /// <summary>
    /// True at construction and after InitOffSet; cleared only by getCameraInfo. While it is true,
    /// X is pinned and the edge clamps in getCameraInfoCore are skipped.
    /// </summary>
    bool m_isStillDiving = true;


    public GameplayCamera(LevelDescription levelDescription, Nageuse nageuse, Bateau bateau)
    {

        m_levelDescription = levelDescription;

        m_nageuse = nageuse;
        m_bateau = bateau;
    }

    #region core
    /// <summary>
    /// The target viewport is (DiveStartX - 140, -720); m_offSet becomes the target minus a
    /// reference viewport built with a zero offset. Tracing Y with diving mode already on: a
    /// swimmer at Y 100 gives reference Y 100 - 360 = -260 and offset -460, so the next unshifted
    /// viewport Y is 100 - 360 - 460 = -720. The reference runs before m_fixedXWhileDiving is
    /// updated, but the X part of m_offSet is rewritten on the next getCameraInfoCore call anyway.
    /// </summary>
    public void InitOffSet()
    {
        Vector2 newDeltaPosition = new Vector2(m_levelDescription.level.DiveStartX - 140, -720);
        Vector2 unusedOffSet = new Vector2(0, 0);
        CameraInfo refCamInfo = getCameraInfoCoreOLD(ref unusedOffSet, m_nageuse.Pos);
        m_offSet = new Vector2(newDeltaPosition.X - refCamInfo.Viewport.X, newDeltaPosition.Y - refCamInfo.Viewport.Y);
        m_fixedXWhileDiving = m_levelDescription.level.DiveStartX - 140;

        m_isStillDiving = true;
    }

    /// <summary>
    /// Starts from the last frame's viewport (swimmer centred plus offset) and aims at a lead point
    /// ahead of the swimmer along her rotation, scaled by speed. It then moves 10% of the gap,
    /// capped at 5 px per axis. Example: speed 18 at rotation 0 puts the lead 1280 / 3 ≈ 427 px to
    /// the right. With a zero offset the gap is 427, 10% is 42.7, and the clamp limits the move to
    /// 5 px.
    /// </summary>
    private CameraInfo getCameraInfoCore(ref Vector2 offSet, Vector2 nageusePos)
    {
        //cam sans decal
        Vector2 camViewPortPosWithoutDecal = new Vector2(m_nageuse.Pos.X - 1280 / 2 + offSet.X, m_nageuse.Pos.Y - 720 / 2 + offSet.Y);

        //decal selon rotation nageuse et vitesse
        float nageuseSpeed = m_nageuse.m_lastMove.Length();


        Vector2 decalPosSelonNageuse;
        decalPosSelonNageuse.X = nageuseSpeed / 18f * 1280 / 3 * (float)Math.Cos(m_nageuse.Rot);
        decalPosSelonNageuse.Y = nageuseSpeed / 18f * 720 / 3 * (float)Math.Sin(m_nageuse.Rot);
        Vector2 camViewPortIdeal = new Vector2(m_nageuse.Pos.X - 1280 / 2 + decalPosSelonNageuse.X, m_nageuse.Pos.Y - 720 / 2 + decalPosSelonNageuse.Y);

        //vecteur idéal
        Vector2 vectorToIdeal = new Vector2(camViewPortIdeal.X - camViewPortPosWithoutDecal.X, camViewPortIdeal.Y - camViewPortPosWithoutDecal.Y);

        Vector2 vectorTomakeOffSetMove = new Vector2(vectorToIdeal.X * 0.1f, vectorToIdeal.Y * 0.1f);

        vectorTomakeOffSetMove.X = MathH.clamp(vectorTomakeOffSetMove.X, -5, 5);
        vectorTomakeOffSetMove.Y = MathH.clamp(vectorTomakeOffSetMove.Y, -5, 5);

        Vector2 pos = new Vector2(camViewPortPosWithoutDecal.X + vectorTomakeOffSetMove.X, camViewPortPosWithoutDecal.Y + vectorTomakeOffSetMove.Y);



        // While diving, X stays pinned and no bounds are applied, so Y can stay negative. This is
        // what lets the view start above the level.
        if (m_isStillDiving)
        {
            pos.X = m_fixedXWhileDiving;
        }

        else
        {
            //pas de camera decalée sur un bord
            if (pos.X < 0)
            {
                pos.X = 0;
            }
            if (pos.Y < 0)
            {
                pos.Y = 0;
            }

            // Level Width and Depth are counted in screens, so the largest left edge is (Width -
            // 1) * 1280; for example, Width 3 allows X up to 2560.
            if (pos.X > m_levelDescription.level.Width * 1280 - 1280)
            {
                pos.X = m_levelDescription.level.Width * 1280 - 1280;
            }
            if (pos.Y > m_levelDescription.level.Depth * 720 - 720)
            {
                pos.Y = m_levelDescription.level.Depth * 720 - 720;
            }
        }


        // The offset is written back as final viewport minus centred position, so both the
        // smoothing step and any clamping carry over to the next frame.
        offSet.X = pos.X - (m_nageuse.Pos.X - 1280 / 2);
        offSet.Y = pos.Y - (m_nageuse.Pos.Y - 720 / 2);

        Rectangle viewPort = new Rectangle((int)pos.X, (int)pos.Y, 1280, 720);

        return new CameraInfo(viewPort, 1.0f);
    }

    /// <summary>
    /// The ideal point is built from the same offset as the starting point, so the gap and the move
    /// are both zero. The result is xPos - 640 + offset, clamped to the level width, with Y held at
    /// -720. With a Depth of zero or more, Y stays -720, so getCameraInfo keeps diving mode on
    /// while sailing.
    /// </summary>
    private CameraInfo getCameraInfo_Bateau(ref Vector2 offSet, float xPos, float xSpeed)
    {
        //cam sans decal
        Vector2 camViewPortPosWithoutDecal = new Vector2(xPos - 1280 / 2 + offSet.X, -720);



        //decal selon rotation nageuse et vitesse
        Vector2 decalPosSelonNageuse;

        decalPosSelonNageuse.X = offSet.X;
        decalPosSelonNageuse.Y = 0;
        Vector2 camViewPortIdeal = new Vector2(xPos - 1280 / 2 + decalPosSelonNageuse.X, -720);

        //vecteur idéal
        Vector2 vectorToIdeal = new Vector2(camViewPortIdeal.X - camViewPortPosWithoutDecal.X, camViewPortIdeal.Y - camViewPortPosWithoutDecal.Y);

        Vector2 vectorTomakeOffSetMove = new Vector2(vectorToIdeal.X * 0.1f, vectorToIdeal.Y * 0.1f);

        vectorTomakeOffSetMove.X = MathH.clamp(vectorTomakeOffSetMove.X, -5, 5);
        vectorTomakeOffSetMove.Y = MathH.clamp(vectorTomakeOffSetMove.Y, -5, 5);

        Vector2 pos = new Vector2(camViewPortPosWithoutDecal.X + vectorTomakeOffSetMove.X, camViewPortPosWithoutDecal.Y + vectorTomakeOffSetMove.Y);




        //pas de camera decalée sur un bord
        if (pos.X < 0)
        {
            pos.X = 0;
        }
        if (pos.X > m_levelDescription.level.Width * 1280 - 1280)
        {
            pos.X = m_levelDescription.level.Width * 1280 - 1280;
        }

        if (pos.Y > m_levelDescription.level.Depth * 720 - 720)
        {
            pos.Y = m_levelDescription.level.Depth * 720 - 720;
        }


        offSet.X = pos.X - (xPos - 1280 / 2);


        Rectangle viewPort = new Rectangle((int)pos.X, (int)pos.Y, 1280, 720);

        return new CameraInfo(viewPort, 1.0f);
    }

    /// <summary>
    /// Each call first decays the offset toward zero: by 3 px in X (only after diving) and by 8 px
    /// in Y. It then centres on the swimmer. X is limited to the range 0 to 128 * 64 - 1280 = 6912
    /// whatever the level width; the right limit is checked last, so it wins. Y is capped by level
    /// depth and floored at 0 only after diving.
    /// </summary>
    private CameraInfo getCameraInfoCoreOLD(ref Vector2 offSet, Vector2 nageusePos)
    {

        //update offSet
        if (!m_isStillDiving)
        {
            {
                if (offSet.X > 0)
                {
                    offSet.X = offSet.X - 3;
                    if (offSet.X < 0)
                    {
                        offSet.X = 0;
                    }
                }
                if (offSet.X < 0)
                {
                    offSet.X = offSet.X + 3;
                    if (offSet.X > 0)
                    {
                        offSet.X = 0;
                    }
                }

            }
        }
        if (offSet.Y > 0)
        {
            offSet.Y = offSet.Y - 8;
            if (offSet.Y < 0)
            {
                offSet.Y = 0;
            }
        }
        if (offSet.Y < 0)
        {
            offSet.Y = offSet.Y + 8;
            if (offSet.Y > 0)
            {
                offSet.Y = 0;
            }
        }


        //clamp x 
        int viewportX = (int)offSet.X + (int)nageusePos.X - 640;
        int right = viewportX + 1280;
        int workX = viewportX;

        if (viewportX < 0)
        {
            workX = 0;
        }
        if (right > 128 * 64)
        {
            workX = (128 * 64) - 1280;
        }

        if (m_isStillDiving)
        {
            workX = m_fixedXWhileDiving;

            // cam suit plongeuse meme en sous l'eau
            offSet.X = m_fixedXWhileDiving - ((int)nageusePos.X - 640);
        }


        //clamp y
        int viewportY = (int)offSet.Y + (int)nageusePos.Y - 360;
        int bottom = viewportY + 720;
        int workY = viewportY;
        if (!m_isStillDiving)
        {
            if (workY < 0)
            {
                workY = 0;
            }
        }

        if (bottom > m_levelDescription.level.Depth * 720)
        {
            workY = ((int)(m_levelDescription.level.Depth * 720)) - 720;
        }



        //return a rect:
        Rectangle viewport = new Rectangle(workX, workY, 1280, 720);

        return new CameraInfo(viewport, 1.0f);
    }
    #endregion

    /// <summary>
    /// The boat path is used only while diving mode is on; once it ends, the swimmer path is used
    /// even when sailing.
    /// </summary>
    public CameraInfo getCameraInfo(GamePlayState gpState)
    {
        CameraInfo res;

        //Check if camera is still in diving mode
        if (m_isStillDiving)
        {
            if (gpState == GamePlayState.IsSailing)
            {
                res = getCameraInfo_Bateau(ref m_offSet, m_bateau.m_currentPos, m_bateau.m_currentSpeed);
            }
            else {
                res = getCameraInfoCore(ref m_offSet, m_nageuse.Pos);
            }
        }
        else
        {
            res = getCameraInfoCore(ref m_offSet, m_nageuse.Pos);
        }

        //Check if camera is gonna leave diving mode
        if (res.Viewport.Y >= 0)
        {
            m_isStillDiving = false;
        }

        return res;
    }
}

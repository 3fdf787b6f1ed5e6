/*
 * Builds a static decoration from one level row: a tileset image picked by giTag is drawn on up to
 * ten parallax layers, each with its own depth factor, brightness, scale and rotation, and
 * touching it slows m_nageuse. The constructor computes every per-layer value once, Update does
 * nothing, and each DrawN passes its layer's values to DrawInternal, which applies the parallax
 * shift and skips far off-screen draws. Layers 1 to 4 sit on the row's first point, and layers 5
 * to 0 step away from it along m_rotRad.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

public class GameItem_PiquantRouge : GameItem
{
    #region fields

    /// <summary>
    /// Per-layer parallax factors with jitter range fD; DrawInternal multiplies the item's distance
    /// to the camera center by the factor, so 0 moves with the world, positive values drift toward
    /// the center and negative values drift away.
    /// </summary>
    const float fD = 0.03f;
    const float f1b = 0.2f;
    const float f2b = 0.15f;
    const float f3b = 0.1f;
    const float f4b = 0.05f;
    const float f5b = 0f;
    const float f6b = -0.025f;
    const float f7b = -0.05f;
    const float f8b = -0.15f;
    const float f9b = -0.3f;
    const float f0b = -0.5f;

    /// <summary>
    /// Per-layer brightness, used as an equal red, green and blue tint where 1 leaves the image
    /// unchanged; aD is the jitter range.
    /// </summary>
    const float aD = 0.1f;
    const float a1b = 0.2f;
    const float a2b = 0.3f;
    const float a3b = 0.4f;
    const float a4b = 0.6f;
    const float a5b = 0.7f;
    const float a6b = 0.8f;
    const float a7b = 0.85f;
    const float a8b = 0.9f;
    const float a9b = 0.95f;
    const float a0b = 1f;

    /// <summary>
    /// Per-layer scale, rising from 0.84 on layer 1 to 2.5 on layer 0; the jitter range is the
    /// scaleD field.
    /// </summary>
    const float scale1b = 0.84f;
    const float scale2b = 0.88f;
    const float scale3b = 0.92f;
    const float scale4b = 0.96f;
    const float scale5b = 1f;
    const float scale6b = 1.05f;
    const float scale7b = 1.15f;
    const float scale8b = 1.4f;
    const float scale9b = 1.8f;
    const float scale0b = 2.5f;

    const float rotRadD = 0.15f;

    /// <summary>
    /// Distances from the first point for layers 5 to 0; being negative, they place those layers
    /// opposite the direction of m_rotRad.
    /// </summary>
    public const float dPos5 = -30f;
    public const float dPos6 = -70f;
    public const float dPos7 = -120f;
    const float dPos8 = -180f;
    const float dPos9 = -250f;
    const float dPos0 = -350f;

    int count;
    Vector2 pos1, pos2, pos3, pos4, pos5, pos6, pos7, pos8, pos9, pos0;
    GameImage gi;
    float m_rotRad;


    /// <summary>
    /// The constructor writes this row's layer flags, and the DrawN methods read them again on
    /// every call.
    /// </summary>
    public DBXRow_RotableImage m_row;

    float scaleD = 0.04f;

    float f1, f2, f3, f4, f5, f6, f7, f8, f9, f0;
    float a1, a2, a3, a4, a5, a6, a7, a8, a9, a0;
    float scale1, scale2, scale3, scale4, scale5, scale6, scale7, scale8, scale9, scale0;
    float rotRad1, rotRad2, rotRad3, rotRad4, rotRad5, rotRad6, rotRad7, rotRad8, rotRad9, rotRad0;
    #endregion

    public GameItem_PiquantRouge(DBXRow_RotableImage row )
    {
        m_row = row;

        // Layers 8, 9 and 0 are switched off on the shared row before the canDraw flags are
        // copied, so those copies start false and Draw8, Draw9 and Draw0 return early unless the
        // row flags are set again.
        m_row.drawLayer0 = false;
        m_row.drawLayer9 = false;
        m_row.drawLayer8 = false;

        canDraw1 = m_row.drawLayer1;
        canDraw2 = m_row.drawLayer2;
        canDraw3 = m_row.drawLayer3;
        canDraw4 = m_row.drawLayer4;
        canDraw5 = m_row.drawLayer5;
        canDraw6 = m_row.drawLayer6;
        canDraw7 = m_row.drawLayer7;
        canDraw8 = m_row.drawLayer8;
        canDraw9 = m_row.drawLayer9;
        canDraw10 = m_row.drawLayer0;

        canCollide = true;

        // giTag 0 and 1 each pick their own image; any other value, negatives included, falls back
        // to the third.
        if (row.giTag == 0)
        {
            gi = XNAGame.Inst.GameData.tilesets["char"]["algueVerte"];
        }
        else if (row.giTag == 1)
        {
            gi = XNAGame.Inst.GameData.tilesets["char"]["algueVerteSIDE"];
        }
        else
        {
            gi = XNAGame.Inst.GameData.tilesets["char"]["algueVerteCentre"];
        }

        tag = row.giTag;
        // Reading points[0] below needs the row to supply at least one point.
        points.AddRange(row.points);

        pos1.X = points[0].point.X;
        pos1.Y = points[0].point.Y;

        pos2.X = points[0].point.X;
        pos2.Y = points[0].point.Y;

        pos3.X = points[0].point.X;
        pos3.Y = points[0].point.Y;

        pos4.X = points[0].point.X;
        pos4.Y = points[0].point.Y;


        // With a single point, m_rotRad stays 0, so pos5 to pos0 line up along X from pos1.
        if (points.Count >= 2)
        {
            m_rotRad = MathH.DistanceToRadiant(points[1].point.X - points[0].point.X, points[1].point.Y - points[0].point.Y);
        }

        // Example with m_rotRad 0 and pos1 at (100, 200): pos5 lands at (70, 200) and pos0 at
        // (-250, 200).
        pos5.X = pos1.X + dPos5 * (float)System.Math.Cos(m_rotRad);
        pos5.Y = pos1.Y + dPos5 * (float)System.Math.Sin(m_rotRad);

        pos6.X = pos1.X + dPos6 * (float)System.Math.Cos(m_rotRad);
        pos6.Y = pos1.Y + dPos6 * (float)System.Math.Sin(m_rotRad);

        pos7.X = pos1.X + dPos7 * (float)System.Math.Cos(m_rotRad);
        pos7.Y = pos1.Y + dPos7 * (float)System.Math.Sin(m_rotRad);

        pos8.X = pos1.X + dPos8 * (float)System.Math.Cos(m_rotRad);
        pos8.Y = pos1.Y + dPos8 * (float)System.Math.Sin(m_rotRad);

        pos9.X = pos1.X + dPos9 * (float)System.Math.Cos(m_rotRad);
        pos9.Y = pos1.Y + dPos9 * (float)System.Math.Sin(m_rotRad);

        pos0.X = pos1.X + dPos0 * (float)System.Math.Cos(m_rotRad);
        pos0.Y = pos1.Y + dPos0 * (float)System.Math.Sin(m_rotRad);

        // RandomInt results of 0 and 100 map to -0.5 and 0.5; one value per layer drives that
        // layer's brightness, depth, scale and rotation, so they shift together.
        float rand1 = ((MathH.RandomInt(0, 100) - 50)) / 100f;
        float rand2 = ((MathH.RandomInt(0, 100) - 50)) / 100f;
        float rand3 = ((MathH.RandomInt(0, 100) - 50)) / 100f;
        float rand4 = ((MathH.RandomInt(0, 100) - 50)) / 100f;
        float rand5 = ((MathH.RandomInt(0, 100) - 50)) / 100f;
        float rand6 = ((MathH.RandomInt(0, 100) - 50)) / 100f;
        float rand7 = ((MathH.RandomInt(0, 100) - 50)) / 100f;
        float rand8 = ((MathH.RandomInt(0, 100) - 50)) / 100f;
        float rand9 = ((MathH.RandomInt(0, 100) - 50)) / 100f;
        float rand0 = ((MathH.RandomInt(0, 100) - 50)) / 100f;


        // Example with rand5 = 0.5: a5 = 0.75, f5 = 0.015, scale5 = 1.02 and rotRad5 = m_rotRad +
        // 0.075.
        a1 = f1b + rand1 * aD;
        a2 = a2b + rand2 * aD;
        a3 = a3b + rand3 * aD;
        a4 = a4b + rand4 * aD;
        a5 = a5b + rand5 * aD;
        a6 = a6b + rand6 * aD;
        a7 = a7b + rand7 * aD;
        a8 = a8b + rand8 * aD;
        a9 = a9b + rand9 * aD;
        a0 = a0b + rand0 * aD;

        f1 = f1b + rand1 * fD;
        f2 = f2b + rand2 * fD;
        f3 = f3b + rand3 * fD;
        f4 = f4b + rand4 * fD;
        f5 = f5b + rand5 * fD;
        f6 = f6b + rand6 * fD;
        f7 = f7b + rand7 * fD;
        f8 = f8b + rand8 * fD;
        f9 = f9b + rand9 * fD;
        f0 = f0b + rand0 * fD;

        scale1 = scale1b + rand1 * scaleD;
        scale2 = scale2b + rand2 * scaleD;
        scale3 = scale3b + rand3 * scaleD;
        scale4 = scale4b + rand4 * scaleD;
        scale5 = scale5b + rand5 * scaleD;
        scale6 = scale6b + rand6 * scaleD;
        scale7 = scale7b + rand7 * scaleD;
        scale8 = scale8b + rand8 * scaleD;
        scale9 = scale9b + rand9 * scaleD;
        scale0 = scale0b + rand0 * scaleD;


        rotRad1 = m_rotRad + rand1 * rotRadD;
        rotRad2 = m_rotRad + rand2 * rotRadD;
        rotRad3 = m_rotRad + rand3 * rotRadD;
        rotRad4 = m_rotRad + rand4 * rotRadD;
        rotRad5 = m_rotRad + rand5 * rotRadD;
        rotRad6 = m_rotRad + rand6 * rotRadD;
        rotRad7 = m_rotRad + rand7 * rotRadD;
        rotRad8 = m_rotRad + rand8 * rotRadD;
        rotRad9 = m_rotRad + rand9 * rotRadD;
        rotRad0 = m_rotRad + rand0 * rotRadD;
    }


    /// <summary>
    /// New items are built from the same row through GameItem_RotableImage.Load.
    /// </summary>
    public override GameItem[] Clone()
    {
        return GameItem_RotableImage.Load(m_row);
    }

    public override GameItemType ItemType() { return GameItemType.RotableImage; }

    public override void registerForCollision(CollisionManager collisionManager)
    {
        // The 90-unit collision circle is centred on pos4, which equals the first point.
        collisionManager.AddGICercleCol(new Cercle(pos4, 90f), m_idxOf);
    }

    public override void HandleNageuseCollision(CollisionManager collisionManager, int tag)
    {
        // Ignores the tag and calls SlowDown on the current level's m_nageuse for each reported
        // contact.
        XNAGame.Inst.CurrentLevel.m_nageuse.SlowDown();
    }

    /// <summary>
    /// Empty because every per-layer value is fixed in the constructor.
    /// </summary>
    public override void Update()
    { 
    }

    private void DrawInternal(CameraInfo cameraInfo, GameImage gi, Vector2 pos, float f, float a, float scale, float rotRad)
    {
        // Moves pos by f times its distance to the camera center, then subtracts the viewport's
        // top-left to get screen space. Example: center.X 1000, pos.X 800 and f 0.2 give 840 minus
        // Viewport.Left; f -0.5 gives 700.
        float pos_x = (cameraInfo.center.X - pos.X) * f;
        float pos_y = (cameraInfo.center.Y - pos.Y) * f;

        Vector2 finalPos = new Vector2(
            pos_x + pos.X - cameraInfo.Viewport.Left,
            pos_y + pos.Y - cameraInfo.Viewport.Top);

        // Only draw when the image is near the screen.
        if (finalPos.X > -300f &&
            finalPos.X < 1580f &&
            finalPos.Y > -300f &&
            finalPos.Y < 1020f)
        {
            // The bounds leave a 300-pixel margin around a 1280x720 screen; srcRect picks the
            // image out of mainTex, and rotCenter is the origin for both rotation and placement.
            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex,
               finalPos,
               gi.srcRect,
               new Color(a, a, a), rotRad, gi.rotCenter, scale, SpriteEffects.None, 0.0f);
        }

    }

    public override void Draw1(CameraInfo cameraInfo)
    {
        // Each DrawN checks the row flag on every call, not the canDraw copy, so changing the row
        // later toggles the layer.
        if (m_row.drawLayer1 == false)
            return;

        DrawInternal(cameraInfo, gi, pos1, f1, a1, scale1, rotRad1);
    }
    public override void Draw2(CameraInfo cameraInfo)
    {
        if (m_row.drawLayer2 == false)
            return;


        DrawInternal(cameraInfo, gi, pos2, f2, a2, scale2, rotRad2);
    }
    public override void Draw3(CameraInfo cameraInfo)
    {
        if (m_row.drawLayer3 == false)
            return;


        DrawInternal(cameraInfo, gi, pos3, f3, a3, scale3, rotRad3);
    }

    public override void Draw4(CameraInfo cameraInfo)
    {
        if (m_row.drawLayer4 == false)
            return;

        DrawInternal(cameraInfo, gi, pos4, f4, a4, scale4, rotRad4);
    }

    public override void Draw5(CameraInfo cameraInfo)
    {
        if (m_row.drawLayer5 == false)
            return;

        DrawInternal(cameraInfo, gi, pos5, f5, a5, scale5, rotRad5);
    }
    public override void Draw6(CameraInfo cameraInfo)
    {
        if (m_row.drawLayer6 == false)
            return;

        DrawInternal(cameraInfo, gi, pos6, f6, a6, scale6, rotRad6);
    }
    public override void Draw7(CameraInfo cameraInfo)
    {
        if (m_row.drawLayer7 == false)
            return;

        DrawInternal(cameraInfo, gi, pos7, f7, a7, scale7, rotRad7);
    }

    public override void Draw8(CameraInfo cameraInfo)
    {
        if (m_row.drawLayer8 == false)
            return;

        DrawInternal(cameraInfo, gi, pos8, f8, a8, scale8, rotRad8);
    }

    public override void Draw9(CameraInfo cameraInfo)
    {
        if (m_row.drawLayer9 == false)
            return;

        DrawInternal(cameraInfo, gi, pos9, f9, a9, scale9, rotRad9);
    }

    public override void Draw0(CameraInfo cameraInfo)
    {
        if (m_row.drawLayer0 == false)
            return;

        DrawInternal(cameraInfo, gi, pos0, f0, a0, scale0, rotRad0);
    }

}

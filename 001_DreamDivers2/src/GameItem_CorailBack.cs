/*
 * Draws a background coral with a parallax effect on up to seven depth layers, each gated by a
 * flag in the source row. The constructor takes the position from the row's first point and a base
 * angle from the first two points. It then draws one random value per layer, which shifts that
 * layer's brightness, parallax factor, scale and angle together. Each DrawN call passes its
 * layer's values to DrawInternal, which moves the sprite relative to the camera centre. Update and
 * the collision hooks do nothing.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;



public class GameItem_CorailBack : GameItem
{
    #region Constants

    /// <summary>
    /// Per-layer bases: f is the parallax factor, a the brightness and scale the sprite scale; the
    /// D constants set how far the random value can move each of them.
    /// </summary>
    private const float fD = 0.03f;
    private const float f1b = 0.4f;
    private const float f2b = 0.30f;
    private const float f3b = 0.17f;
    private const float f4b = 0.070f;
    private const float f5b = 0.000f;
    private const float f6b = -0.05f;
    private const float f7b = -0.1f;
    

    private const float aD = 0.2f;
    private const float a1b = 0.15f;
    private const float a2b = 0.25f;
    private const float a3b = 0.4f;
    private const float a4b = 0.7f;
    private const float a5b = 0.8f;
    private const float a6b = 0.9f;
    private const float a7b = 1.000f;

    private const float scale1b = 0.84f;
    private const float scale2b = 0.88f;
    private const float scale3b = 0.92f;
    private const float scale4b = 0.96f;
    private const float scale5b = 1f;
    private const float scale6b = 1.1f;
    private const float scale7b = 1.25f;



    private const float rotRadD = 0.5f;
    private const float rotRadD2 = 5f;


    #endregion

    private int count;
    private Vector2 pos;
    private GameImage gi;
    private float m_rotRad;
    public DBXRow_RotableImage m_row;

    float f1, f2, f3, f4, f5, f6, f7;
    float a1, a2, a3, a4, a5, a6, a7;
    float scale1, scale2, scale3, scale4, scale5, scale6, scale7;
    float rotRad1, rotRad2, rotRad3, rotRad4, rotRad5, rotRad6, rotRad7;

    float scaleD = 0.04f;

    
    public GameItem_CorailBack(DBXRow_RotableImage row)
    {
        m_row = row;

        gi = XNAGame.Inst.GameData.tilesets["char"]["CorailBack"];

        tag = row.giTag;

        points.AddRange(row.points);

        // The row must supply at least one point; points[0] is the anchor used for every layer.
        pos.X = points[0].point.X;
        pos.Y = points[0].point.Y;

        // With two or more points the angle follows the direction from the first point to the
        // second; with only one point it stays 0.
        if(points.Count>=2)
            m_rotRad = MathH.DistanceToRadiant(points[1].point.X - points[0].point.X, 
                                                 points[1].point.Y - points[0].point.Y);


       
        // Each value lies roughly in -0.5..0.5; a draw of 75, for example, gives 0.25.
        float rand1 = (MathH.RandomInt(0,100)-50)/100f;
        float rand2 = (MathH.RandomInt(0,100)-50)/100f;
        float rand3 = (MathH.RandomInt(0,100)-50)/100f;
        float rand4 = (MathH.RandomInt(0,100)-50)/100f;
        float rand5 = (MathH.RandomInt(0,100)-50)/100f;
        float rand6 = (MathH.RandomInt(0, 100) - 50) / 100f;
        float rand7 = (MathH.RandomInt(0, 100) - 50) / 100f;

        // With rand1 = 0.25: a1 = 0.15 + 0.05 = 0.2, f1 = 0.4 + 0.0075 = 0.4075 and scale1 = 0.84
        // + 0.01 = 0.85.
        a1 = a1b + rand1 * aD;
        a2 = a2b + rand2 * aD;
        a3 = 0.4f + rand3 * aD;
        a4 = a4b + rand4 * aD;
        a5 = a5b + rand5 * aD;
        a6 = a6b + rand6 * aD;
        a7 = 1f + rand7 * aD;

        f1 = 0.4f + rand1 * fD;
        f2 = f2b + rand2 * fD;
        f3 = f3b + rand3 * fD;
        f4 = f4b + rand4 * fD;
        f5 = 0f + rand5 * fD;
        f6 = f6b + rand6 * fD;
        f7 = f7b + rand7 * fD;

        scale1 = scale1b + rand1 * scaleD;
        scale2 = scale2b + rand2 * scaleD;
        scale3 = scale3b + rand3 * scaleD;
        scale4 = scale4b + rand4 * scaleD;
        scale5 = 1f + rand5 * scaleD;
        scale6 = scale6b + rand6 * scaleD;
        scale7 = scale7b + rand7 * scaleD;

        // Layers 1 and 2 spread the angle by up to about 2.5 radians either way; layers 3 to 7
        // spread it by up to about 0.25.
        rotRad1 = m_rotRad + rand1 * 5;
        rotRad2 = m_rotRad + rand2 * 5;
        rotRad3 = m_rotRad + rand3 * 0.5f;
        rotRad4 = m_rotRad + rand4 * 0.5f;
        rotRad5 = m_rotRad + rand5 * 0.5f;
        rotRad6 = m_rotRad + rand6 * 0.5f;
        rotRad7 = m_rotRad + rand7 * 0.5f;
    }

    public override GameItem[] Clone()
    {

        return GameItem_RotableImage.Load(m_row);

    }

    public override GameItemType ItemType()
    {
        return GameItemType.RotableImage;
    }

    public override void registerForCollision(CollisionManager collisionManager)
    {
    }

    public override void HandleNageuseCollision(CollisionManager collisionManager, int tag)
    {
    }


    public override void Update()
    {

    }

    private void DrawInternal(CameraInfo cameraInfo, GameImage gi,
                              float f, float a, float scale,float rotRad)
    {
        // The sprite is pulled toward the camera centre by the fraction f of their distance. With
        // center X 1000, pos X 600 and f 0.4, w is 160, so the coral is drawn at world X 760
        // before the viewport is subtracted. An f of 0 draws it at its true position, and a
        // negative f pushes it away from the centre.
        float w = (cameraInfo.center.X - pos.X) * (f);
        float h = (cameraInfo.center.Y - pos.Y) * (f);

        Vector2 p = new Vector2(w + pos.X - cameraInfo.Viewport.Left, h + pos.Y - cameraInfo.Viewport.Top);
        // Brightness scales only the RGB channels and alpha stays 1, so distant layers look darker
        // rather than see-through.
        XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, p,
            new Rectangle(gi.srcRect.X, gi.srcRect.Y, gi.srcRect.Width, gi.srcRect.Height),
            new Color(a, a, a, 1f), rotRad, gi.rotCenter,
            new Vector2(scale, scale), SpriteEffects.None, 0);
    }

    public override void Draw1(CameraInfo cameraInfo)
    {
        if (m_row.drawLayer1)
            DrawInternal(cameraInfo, gi, f1, a1, scale1,rotRad1);
    }

    public override void Draw2(CameraInfo cameraInfo)
    {
        if (m_row.drawLayer2)
            DrawInternal(cameraInfo, gi, f2, a2, scale2, rotRad2);
    }

    public override void Draw3(CameraInfo cameraInfo)
    {
        if (m_row.drawLayer3)
            DrawInternal(cameraInfo, gi, f3, a3,scale3, rotRad3);
    }

    public override void Draw4(CameraInfo cameraInfo)
    {
        if (m_row.drawLayer4)
            DrawInternal(cameraInfo, gi, f4, a4, scale4, rotRad4);
    }

    public override void Draw5(CameraInfo cameraInfo)
    {
        if (m_row.drawLayer5)
            DrawInternal(cameraInfo, gi, f5, a5, scale5, rotRad5);
    }


    public override void Draw6(CameraInfo cameraInfo)
    {
        if (m_row.drawLayer6)
            DrawInternal(cameraInfo, gi, f6, a6, scale6, rotRad6);
    }

    public override void Draw7(CameraInfo cameraInfo)
    {
        if (m_row.drawLayer7)
            DrawInternal(cameraInfo, gi, f7, a7, scale7, rotRad7);
    }
    
}

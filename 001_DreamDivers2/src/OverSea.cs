/*
 * Draws the sea surface as horizontal bands of tiled wave sprites that bob with time. Draw
 * advances a frame counter on every call, so the animation speed follows the draw rate, and it
 * calls Draw_LigneVague for each requested band. The bands differ in amplitude, scale, brightness,
 * vertical parallax and phase. Draw_LigneVague tiles the wave across the 1280-pixel width from a
 * wrapped start offset and can add a stretched gradient strip under it. Draw_Bateau places the
 * boat from a wave offset, and Draw_Ciel places the sky from the camera height.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class OverSea
{
    private GameLevel m_parentGL;


    private GameImage m_giCiel;
    private GameImage m_giVague;
    private GameImage m_giVagueBas;
    private GameImage m_giBateau;
    private GameImage m_giSoleil;

    int m_frameNum = 0;

    public OverSea(GameLevel pParentGL)
    {
        m_parentGL = pParentGL;

        m_giCiel = XNAGame.Inst.GameData.tilesets["char"]["ciel"];
        m_giVague = XNAGame.Inst.GameData.tilesets["char"]["vague"];
        m_giVagueBas = XNAGame.Inst.GameData.tilesets["char"]["vagueBas"];
        m_giBateau = XNAGame.Inst.GameData.tilesets["char"]["bateau"];
        m_giSoleil = XNAGame.Inst.GameData.tilesets["char"]["soleil"];
    }

    public void Draw(CameraInfo camInfo, bool draw1, bool draw2, bool draw3,bool draw4)
    {
        m_frameNum++;

        float xOff1;
        float xOff2;
        float xOff3, xOff4;
        float yOff1;
        float yOff2;
        float yOff3, yOff4;
        if (draw1)
        {
            // Bands 1 to 4 grow from amplitude 9/4 and scale 0.7 up to 20/10 and scale 1, and are
            // phased 45, 30, 15 and 0 frames apart.
            Draw_LigneVague(camInfo, true, 9, 4, 30, 30, 0.7f, 0.85f, 0.77f, -45, out xOff1, out yOff1);
        }
        if (draw2)
        {
            Draw_LigneVague(camInfo, true, 13, 6, 30, 30, 0.8f, 0.9f, 0.82f, -30, out xOff2, out yOff2);
        }
        if (draw3)
        {
            Draw_LigneVague(camInfo, true, 17, 8, 30, 30, 0.9f, 0.95f, 0.9f, -15, out xOff3, out yOff3);
        }
        if (draw4)
        {
            Draw_LigneVague(camInfo, true, 20, 10, 30, 30, 1f, 1f, 1f, 0, out xOff4, out yOff4);
        }

        if (draw4)
        {
            Draw_LigneVague(camInfo, true, 20, 10, 30, 30, 1f, 1f, 1f, 0, out xOff4, out yOff4);
        }
    }

    private void Draw_Bateau(CameraInfo camInfo, float xOff, float yOff)
    {

        // With xOff 15 and speed 4.2: revRot is -0.1, speedRot 0.5 and supRot 0.5, so rot = -0.05
        // - 0.15 = -0.2. At speed 8.4 the wave tilt drops out and only the -0.3 lean remains.
        float revRot = -xOff / 150;

        float maxSpeed = 8.4f;
        float sideRot = -0.3f;

        float speedRot = XNAGame.Inst.CurrentLevel.m_bateau.m_currentSpeed / maxSpeed;

        float supRot = 1 - Math.Abs(speedRot);

        float rot = revRot * supRot + sideRot * speedRot;

        Vector2 pos = new Vector2(xOff + 600, yOff - camInfo.Viewport.Y);

        XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, pos,
            new Rectangle(m_giBateau.srcRect.X, m_giBateau.srcRect.Y, m_giBateau.srcRect.Width, m_giBateau.srcRect.Height), Color.White,
            rot, m_giBateau.rotCenter, new Vector2(1f, 1f), SpriteEffects.None, 1);
    }

    private void Draw_Ciel(CameraInfo camInfo)
    {
        Vector2 pos = new Vector2(0, 0);

        // Skips 720 + Viewport.Y rows of the sky image. With Viewport.Y at -600 the top 120 rows
        // are cut and the rest starts at the screen top, stretched 1280 times in width.
        Rectangle srcRect = new Rectangle(m_giCiel.srcRect.X, m_giCiel.srcRect.Y + (720 + camInfo.Viewport.Y),
                                            m_giCiel.srcRect.Width, m_giCiel.srcRect.Height - (720 + camInfo.Viewport.Y));

        XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, pos, new Rectangle(srcRect.X, srcRect.Y, srcRect.Width, srcRect.Height), Color.White,
                0f, m_giCiel.rotCenter, new Vector2(1280f, 1f), SpriteEffects.None, 1);
    }

    private void Draw_LigneVague(CameraInfo camInfo, bool drawDegrade, float xAmp, float yAmp, float xFreq, float yFreq, 
                                                float scale, float a, float f, int frameOff,out float xOff, out float yOff)
    {
        float center;
        float voyage;

        float frameNum = m_frameNum + frameOff;

        // Offset X
        voyage = m_giVague.srcRect.Width * scale;

        xOff = xAmp * (float)Math.Cos(frameNum / xFreq);

        // The double modulo keeps x in (-voyage, 0] even for negative input. With voyage 140, an
        // input of 300 gives -20 and -50 gives -90, so the first tile always starts at or left of
        // the screen edge.
        float x = -(((xOff - (xAmp / 2) + camInfo.Viewport.X) % voyage + voyage) % voyage);

        // On calcule la pente compte tenu du scaling de la vaugue
        center = (camInfo.center.Y * f) - (camInfo.center.Y);

        // yOff takes the vertical swing minus center, where center = Y·(f - 1). With center Y 360
        // and f 0.77, center is -82.8, which lowers the band by 82.8 pixels.
        yOff = yAmp * (float)Math.Sin(frameNum / yFreq);
        yOff -= center;

        float x2 = x;
        float y = (-camInfo.Viewport.Y + yOff);

        Vector2 pos = new Vector2(x2, y);

        // On descent le vague de 15 pixels pour cacher un petit offset qui apparrait lors du scroll
        pos.Y += 15;

        float xAlpha;
        xAlpha = 1;
        if (camInfo.Viewport.Y > -400 && camInfo.Viewport.Y < 200)
            xAlpha = -(-400 + camInfo.Viewport.Y) / (600f);

        xAlpha = 1;

        float rectAlpha = 0.875f;

        // Each tile steps by its scaled width less one pixel, so neighbouring tiles overlap and
        // leave no seam.
        while (pos.X < 1280)
        {
            // Coupler projection
            float coupleffect = (640 - pos.X) / 640;
            coupleffect = coupleffect * 0.0f;

            if (coupleffect > 0)
                coupleffect = -coupleffect;

            float aCoef = 1 + coupleffect + 0.0f;

            Vector2 wScale = new Vector2(aCoef * scale, 0.72f * scale);
            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, pos, new Rectangle(m_giVague.srcRect.X, m_giVague.srcRect.Y, m_giVague.srcRect.Width, m_giVague.srcRect.Height),
                new Color(a * xAlpha * rectAlpha, a * xAlpha * rectAlpha, a * xAlpha * rectAlpha, 1f * xAlpha), 0f, m_giVague.rotCenter,
                wScale, SpriteEffects.None, 1);

            pos.X = pos.X + (m_giVague.srcRect.Width * wScale.X - 1);
        }
        
        // Bas des vaugues

        if (drawDegrade)
        {
           // A one-pixel-wide column of the lower wave image is stretched across 1280 pixels and
           // placed one pixel higher than the wave row, so the two touch.
           pos.X = 0;
           pos.Y -= 1;
            // Bas des vaugues
            Rectangle SrcRect = new Rectangle(m_giVagueBas.srcRect.X + 1, m_giVagueBas.srcRect.Y,
                                                1, m_giVagueBas.srcRect.Height);

            // on etire sur la largeur de l'ecran


            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, pos, new Rectangle(SrcRect.X, SrcRect.Y, SrcRect.Width, SrcRect.Height),
                 new Color(a * xAlpha * rectAlpha, a * xAlpha * rectAlpha, a * xAlpha * rectAlpha, 1f * xAlpha), 0f, m_giVagueBas.rotCenter,
                                    new Vector2(1280, 1f), SpriteEffects.None, 1);
        }
    }

    
}

/*
 * Owns one playable level: per-level textures loaded through a private content manager, the
 * swimmer, the boat, the camera and a collision manager. HandleInput runs the game step for the
 * current gameplay state; while swimming, it moves the swimmer, records a minimap trail, updates
 * the items of the swimmer's sector, resolves collisions and marks explored minimap cells. Draw
 * refreshes the camera info, then paints back water, parallax algae, item layers, swimmer, rock
 * mask and beach overlay in a fixed order. The swimming step uses the viewport saved by the latest
 * Draw, and Win and Lose replace the gameplay screen at most once per level.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

public class GameLevel
{
    public LevelDescription levelDescription;

    public Nageuse m_nageuse;
    public Bateau m_bateau;
    public ICamera m_camera;

    /// <summary>
    /// Created once per level and given the swimmer's sector on each swimming frame.
    /// </summary>
    CollisionManager m_colMan;
    /// <summary>
    /// Set only after Win or Lose has finished its screen changes, so later calls to either do
    /// nothing; an exception in either leaves it false.
    /// </summary>
    bool m_isDoneWith = false;

    public Texture2D texGirlDiving;
    public Texture2D texGirlStarFound;
    Texture2D m_texLevelMask;
    public Texture2D m_texMiniMap;
    /// <summary>
    /// The minimap pixels as loaded stay in the original array, so the working copy can be reset
    /// from it by initMiniMapTex; both are sized for a 512 by 512 texture.
    /// </summary>
    Color[] m_MiniMapOriginalData = new Color[512 * 512];
    Color[] m_MiniMapWorkingData = new Color[512 * 512];
    /// <summary>
    /// Counts swimming frames; it keeps growing after the trail array is full.
    /// </summary>
    public int m_frameNum = 0;
    /// <summary>
    /// Swimmer trail for the minimap: X and Y are the position divided by 16, Z is the rotation,
    /// one entry per swimming frame for the first 3600 frames.
    /// </summary>
    public Vector3[] m_miniMapPos = new Vector3[3600];

    /// <summary>
    /// Assigned only in Draw, and read by the swimming step to mark explored cells.
    /// </summary>
    private CameraInfo m_camInfo;
    /// <summary>
    /// A content manager of its own so all level textures can be released together in UnloadTex.
    /// </summary>
    ContentManager m_contentManager;

    public OverSea m_overSea;

    public GameLevel(LevelDescription levelDescription, NageuseDescription nageuseDescription, PlayerIndex controllingPlayer)
    {
        // Uses the game's services and content root, so asset names below resolve just as through
        // the game's main content manager.
        m_contentManager = new ContentManager(XNAGame.Inst.Services, XNAGame.Inst.Content.RootDirectory);
        m_overSea = new OverSea(this);
        this.levelDescription = levelDescription;

        //INIT nageuse
        m_nageuse = nageuseDescription.createNageuse(new Vector2(120, 120), MathH.PI * 0.6f, controllingPlayer, levelDescription.level.levelNumber);

        // The boat starts 500 pixels (640 - 140) to the right of the level's dive start, at y 0.
        m_bateau = new Bateau(levelDescription.level.DiveStartX+640-140, 0);

        // INIT camera
        m_camera = new GameplayCamera(levelDescription, m_nageuse, m_bateau);

        m_colMan = new CollisionManager();
        // Asset names end in the level number, so level 3 loads Menus\girlDiving_3 and so on.
        texGirlDiving = m_contentManager.Load<Texture2D>("Menus\\girlDiving_" + levelDescription.level.levelNumber);
        texGirlStarFound = m_contentManager.Load<Texture2D>("Menus\\girlStarFound_" + levelDescription.level.levelNumber);
        m_texLevelMask = m_contentManager.Load<Texture2D>("Sprites\\levelMask_" + levelDescription.level.levelNumber);
        m_texMiniMap = m_contentManager.Load<Texture2D>("Sprites\\levelMiniMap_" + levelDescription.level.levelNumber);
        // The minimap pixels are copied out before initMiniMapTex uses them as the source for the
        // working copy.
        m_texMiniMap.GetData(m_MiniMapOriginalData);
        initMiniMapTex();
    }

    /// <summary>
    /// The level's textures can't be drawn after this, so Draw must not run again on this level.
    /// </summary>
    public void UnloadTex()
    {
        texGirlDiving.Dispose();
        texGirlStarFound.Dispose();
        m_texLevelMask.Dispose();
        m_texMiniMap.Dispose();
        m_contentManager.Dispose();
    }

    /// <summary>
    /// Copies the original pixels into the working buffer and uploads them, putting the minimap
    /// texture back to its loaded state.
    /// </summary>
    public void initMiniMapTex() {
        for (int x = 0; x < 512; x++)
        {
            for (int y = 0; y < 512; y++)
            {
                // Row-major index: pixel (x, y) sits at x + y * 512.
                int index = x + y * 512;
                m_MiniMapWorkingData[index] = m_MiniMapOriginalData[index];
            }
        }
        m_texMiniMap.SetData(m_MiniMapWorkingData);
    }
    public Texture2D getMiniMapTex() {
        return m_texMiniMap;
    }

    /// <summary>
    /// Treasure win: replaces the gameplay screen with either the new-level screen or the
    /// star-found screen and records the treasure in the saved data.
    /// </summary>
    public void Win(int levelNum, int treasureIndex)
    {
        if (!m_isDoneWith) 
        {
            try
            {
                // Assumes the gameplay screen is on top of the stack; if it isn't, the cast throws
                // and the catch below ends the call with nothing marked done.
                GameplayScreen gameplayScreen = (GameplayScreen)XNAGame.Inst.screenManager.GetScreens()[XNAGame.Inst.screenManager.GetScreens().Length - 1];
                XNAGame.Inst.screenManager.RemoveScreen(gameplayScreen);
                XNAGame.Inst.PlayMusic("Victory_Ballad_full_mix_wav");

                bool isNewLevelUnlocked = false;
                if (!XNAGame.Inst.GameData.SavedData.IsTreasureFound(levelNum, treasureIndex))
                {
                    XNAGame.Inst.GameData.SavedData.FindTreasure(levelNum, treasureIndex);
                    // Only the first find of a treasure counts, and only reaching exactly 5 found
                    // treasures in the level shows the unlock screen, so re-finding treasures
                    // never shows it again.
                    if (XNAGame.Inst.GameData.SavedData.LevelFoundTreasureCount(levelNum) == 5)
                    {
                        isNewLevelUnlocked = true;
                    }
                }

                if (isNewLevelUnlocked)
                {
                    XNAGame.Inst.screenManager.AddScreen(new NewLevelUnlockedScreen(levelNum),gameplayScreen.ControllingPlayer);
                }
                else
                {
                    XNAGame.Inst.screenManager.AddScreen(new StarFoundScreen((PlayerIndex)gameplayScreen.ControllingPlayer, levelNum,false,false), gameplayScreen.ControllingPlayer);
                }
                m_isDoneWith = true;
            }
            catch { }
        }
    }

    /// <summary>
    /// Death: pops every screen above the gameplay screen, replaces it with a death screen chosen
    /// by deathType, and switches the music.
    /// </summary>
    public void Lose(DeathMockScreen.DeathType deathType)
    {
        if (!m_isDoneWith)
        {
            try
            {
                GameplayScreen gameplayScreen = null;

                //Remove preceding pause screens (in practice, remove the screen that might have lead here)
                while ( ! (XNAGame.Inst.screenManager.GetScreens()[XNAGame.Inst.screenManager.GetScreens().GetUpperBound(0)] is GameplayScreen))
                {
                    XNAGame.Inst.screenManager.RemoveScreen(XNAGame.Inst.screenManager.GetScreens()[XNAGame.Inst.screenManager.GetScreens().GetUpperBound(0)]);
                }

                // After the loop the top screen is a GameplayScreen; with no such screen the loop
                // runs out of screens, indexing throws, and the catch ends the call.
                gameplayScreen = (GameplayScreen)XNAGame.Inst.screenManager.GetScreens()[XNAGame.Inst.screenManager.GetScreens().GetUpperBound(0)];
                XNAGame.Inst.screenManager.RemoveScreen(gameplayScreen);
                // ControllingPlayer is nullable here, and Value throws when it has none; the
                // gameplay screen has already been removed at that point.
                DeathMockScreen dms = new DeathMockScreen(gameplayScreen.ControllingPlayer.Value, DeathMockScreen.getRandomMockImageName(deathType),levelDescription.level.levelNumber);
                XNAGame.Inst.screenManager.AddScreen(dms, gameplayScreen.ControllingPlayer);
                XNAGame.Inst.PlayMusic("Slowing_Down_Time_full_mix_wav");
                m_isDoneWith = true;
            }
            catch { }
        }
    }


    /// <summary>
    /// States other than sailing and swimming run no input or update.
    /// </summary>
    public void HandleInput(InputState inputState, GamePlayState gpState)
    {
        switch (gpState)
        {
            case GamePlayState.IsSailing:
                HandleInput_Sailing(inputState);
                break;
            case GamePlayState.IsSwimming:
                HandleInput_Swimming(inputState);
                break;
        }
    }
    private void HandleInput_Swimming(InputState inputState)
    {
        m_nageuse.HandleInput(inputState);
        // Trail entries are written only while the frame count is under the array length of 3600.
        if (m_frameNum < 3600)
        {
            m_miniMapPos[m_frameNum].X = m_nageuse.Pos.X / 16;
            m_miniMapPos[m_frameNum].Y = m_nageuse.Pos.Y / 16;
            m_miniMapPos[m_frameNum].Z = m_nageuse.Rot;
        }
        m_frameNum++;

        //Buy screen trigger on TRIAL 6th level
        if (Guide.IsTrialMode && m_frameNum > 300 && levelDescription.level.levelNumber == 6)
        {
            // Runs on every swimming frame past the 300th in level 6 under trial mode; the buy
            // screen is added last, so it sits on top of the pause menu.
            XNAGame.Inst.screenManager.AddScreen(new PauseMenuScreen(), XNAGame.Inst.ControllingPlayer);
            XNAGame.Inst.screenManager.AddScreen(new BuyScreen(), XNAGame.Inst.ControllingPlayer); 
        }

        
        // The cast applies before the division, so the position is truncated and then divided by
        // the 1280 by 720 sector size, with sector indices starting at 1; position (3000, 800)
        // gives sector (3, 2).
        int nageuseSectorX = 1 + (int)m_nageuse.Pos.X / 1280;
        int nageuseSectorY = 1 + (int)m_nageuse.Pos.Y / 720;

        // Only items listed for the swimmer's own sector are updated, and only those still
        // existing.
        for (int i = 0; i < levelDescription.level.sectors.Update[nageuseSectorX, nageuseSectorY].Count; i++)
        {
            if (levelDescription.level.sectors.Update[nageuseSectorX, nageuseSectorY][i].exists)
            {
                levelDescription.level.sectors.Update[nageuseSectorX, nageuseSectorY][i].Update();
            }
        }
        // Collisions run after the item updates, so they see the positions set this frame.
        m_colMan.ManageCollisions(nageuseSectorX, nageuseSectorY);
        //Update is right because something may have happer triggered, i.e. : Nageuse has taken a treasure.
        for (int x = m_camInfo.Viewport.X / 64; x < m_camInfo.Viewport.Right / 64; x++)
        {
            for (int y = m_camInfo.Viewport.Y / 64; y < m_camInfo.Viewport.Bottom / 64; y++)
            {
                // The visible viewport is split into 64-pixel cells; a viewport from x 640 to 1920
                // marks columns 10 to 29, and cells outside 0 to 126 are skipped.
                if (x >= 0 && y >= 0 && x < 127 && y < 127)
                {
                    XNAGame.Inst.GameData.SavedData.exploredMinimap[levelDescription.level.levelNumber, x, y] = true;
                }
            }
        }
    }
    private void HandleInput_Sailing(InputState inputState)
    {
        m_bateau.HandleInput(inputState);
    }

    public void DrawMiniMapImage() {
    }

    /// <summary>
    /// The SpriteBatch uses Immediate sort, so layers appear in call order, each later draw
    /// covering earlier ones; layer depth values have no effect.
    /// </summary>
    public void Draw(bool isPreview, GamePlayState gpState)
    {
        // The camera info is refreshed here, and the swimming step relies on this value from the
        // previous frame.
        m_camInfo = m_camera.getCameraInfo(gpState);
        // The item layers come from the sector under the viewport center, using the same 1-based
        // sector numbering as the swimming step.
        int minX = 1 + m_camInfo.Viewport.Center.X / 1280;
        int minY = 1 + m_camInfo.Viewport.Center.Y / 720;
        XNAGame.Inst.GraphicsDevice.Clear(Color.White); // shake il faut effacer sinon artefacts
        // First we draw the backward water image.-------------------------
        XNAGame.Inst.sb.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend); //Comportement quand on laisse les paramètres en null : https://stackoverflow.com/questions/31007218/xna-spritebatch-drawstring-causes-artefacts-on-other-elements

        // The back water gets its own Begin and End pair before the main batch begins.
        levelDescription.DrawBackWater(m_camInfo.Viewport);
        XNAGame.Inst.sb.End();
        // Apparently it is better to have a separate begin and end for each draw function so artefacts on text disappear : https://gamedev.stackexchange.com/questions/78028/monogame-spritefont-textures-are-cut-off
        XNAGame.Inst.sb.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
        // Algae and swimmer are skipped while sailing; the boat state draws neither.
        if (gpState != GamePlayState.IsSailing) DrawBackAlgue(m_camInfo);
        for (int i = 0; i < levelDescription.level.sectors.Draw1[minX, minY].Count; i++)
        {
            if (levelDescription.level.sectors.Draw1[minX, minY][i].exists)
            {
                levelDescription.level.sectors.Draw1[minX, minY][i].Draw1(m_camInfo);
            }
        }
        for (int i = 0; i < levelDescription.level.sectors.Draw2[minX, minY].Count; i++)
        {
            if (levelDescription.level.sectors.Draw2[minX, minY][i].exists)
            {
                levelDescription.level.sectors.Draw2[minX, minY][i].Draw2(m_camInfo);
            }
        }
        for (int i = 0; i < levelDescription.level.sectors.Draw3[minX, minY].Count; i++)
        {
            if (levelDescription.level.sectors.Draw3[minX, minY][i].exists)
            {
                levelDescription.level.sectors.Draw3[minX, minY][i].Draw3(m_camInfo);
            }
        }
        for (int i = 0; i < levelDescription.level.sectors.Draw4[minX, minY].Count; i++)
        {
            if (levelDescription.level.sectors.Draw4[minX, minY][i].exists)
            {
                levelDescription.level.sectors.Draw4[minX, minY][i].Draw4(m_camInfo);
            }
        }

        if (gpState!=GamePlayState.IsSailing) m_nageuse.Draw(m_camInfo.Viewport);

        //Draw mask:
        DrawRocksNew(m_camInfo);


        //Overwrite the rocks layer to create the girl if we are above the beach.
        if (m_camInfo.Viewport.Y < 200) {
            // The strip above the water line, -Viewport.Y high, comes from the bottom of the
            // 720-high girl image, drawn over the rocks; below the water line there is none.
            Rectangle srcRect = new Rectangle(0, 720 + m_camInfo.Viewport.Y, 1280, -m_camInfo.Viewport.Y);
            // The strip height is -Viewport.Y, so only a negative Y gives a strip to draw; at Y =
            // -100 the bottom 100 rows of the girl image, from row 620, cover the top 100 screen
            // rows.
            if (m_camInfo.Viewport.Y < 0)
                XNAGame.Inst.sb.Draw(texGirlDiving, new Vector2(0, 0), srcRect, Color.White, 0, new Vector2(0, 0), 1f, SpriteEffects.None, 0);

            // OverSea is drawn whenever the viewport top is above 200, even when no girl strip was
            // drawn.
            m_overSea.Draw(this.m_camInfo, true, true, true, true);
        }
        //Redraw the mask after the OverSea has been drawn.
        DrawRocksNew(m_camInfo);


        // Draw the Items.
        for (int i = 0; i < levelDescription.level.sectors.Draw5[minX, minY].Count; i++)
        {
            if (levelDescription.level.sectors.Draw5[minX, minY][i].exists)
            {
                levelDescription.level.sectors.Draw5[minX, minY][i].Draw5(m_camInfo);
            }
        }
        for (int i = 0; i < levelDescription.level.sectors.Draw6[minX, minY].Count; i++)
        {
            if (levelDescription.level.sectors.Draw6[minX, minY][i].exists)
            {
                levelDescription.level.sectors.Draw6[minX, minY][i].Draw6(m_camInfo);
            }
        }
        for (int i = 0; i < levelDescription.level.sectors.Draw7[minX, minY].Count; i++)
        {
            if (levelDescription.level.sectors.Draw7[minX, minY][i].exists)
            {
                levelDescription.level.sectors.Draw7[minX, minY][i].Draw7(m_camInfo);
            }
        }
        for (int i = 0; i < levelDescription.level.sectors.Draw8[minX, minY].Count; i++)
        {
            if (levelDescription.level.sectors.Draw8[minX, minY][i].exists)
            {
                levelDescription.level.sectors.Draw8[minX, minY][i].Draw8(m_camInfo);
            }
        }
        for (int i = 0; i < levelDescription.level.sectors.Draw9[minX, minY].Count; i++)
        {
            if (levelDescription.level.sectors.Draw9[minX, minY][i].exists)
            {
                levelDescription.level.sectors.Draw9[minX, minY][i].Draw9(m_camInfo);
            }
        }
        for (int i = 0; i < levelDescription.level.sectors.Draw10[minX, minY].Count; i++)
        {
            if (levelDescription.level.sectors.Draw10[minX, minY][i].exists)
            {
                // The Draw10 list is drawn through each item's Draw0 method.
                levelDescription.level.sectors.Draw10[minX, minY][i].Draw0(m_camInfo);
            }
        }

        // Every line item in the level draws each frame, whatever the sector, after all sector
        // layers.
        foreach (GameItem gameItem in levelDescription.level.lines)
        {
            gameItem.Draw4(m_camInfo);
        }

        // The air bar is left out of previews and drawn last, so it sits above the whole scene.
        if (!isPreview)
        {
            m_nageuse.DrawAirBar();
        }


        XNAGame.Inst.sb.End();

      
    }

    /// <summary>
    /// Draws four layers of the algae texture, from faint and slow to opaque and fast, each scaled
    /// by its parallax factor so it fills the screen from a smaller source area.
    /// </summary>
    private void DrawBackAlgue(CameraInfo camInfo)
    {
        Rectangle destRect = new Rectangle(0, 0, 1280, 720);
        
        // When the viewport top is 720 or more pixels above the surface, the whole screen is above
        // water and no algae show.
        if (camInfo.Viewport.Y <= -720) return; //invisible
        //Cut the destRect Y if we are above the water surface.
        if (camInfo.Viewport.Y < 0) {
            // Above the surface the algae start at the water line: Viewport.Y = -200 moves the top
            // down 200 pixels and leaves 520 rows.
            destRect.Y    = destRect.Y    +   (-camInfo.Viewport.Y);
            destRect.Height = destRect.Height - (-camInfo.Viewport.Y);
        }

        //6912 = 8192 - 1280
        //ces chiffres sont liés à la taille des objets à la création.
        float weight0 = 0.33f;
        // Each weight is used as the layer's alpha and, times 0.875, as its gray level.
        float weight1 = 0.50f;
        float weight2 = 0.75f;
        float weight3 = 1.0f;
        float tilesParallax0 = 1.2f;
        float tilesParallax1 = 2f;
        float tilesParallax2 = 4f;
        float tilesParallax3 = 6f;
        // A layer's scroll coefficient is 1 - 1/parallax; factor 2 gives 0.5, so that layer shifts
        // half as far as its source offset would be without it.
        float layer0Coeff = 1f - 1 / tilesParallax0;
        float layer1Coeff = 1f - 1 / tilesParallax1;
        float layer2Coeff = 1f - 1 / tilesParallax2;
        float layer3Coeff = 1f - 1 / tilesParallax3;
        // 6912 is 8192 - 1280; for factor 2 this gives (8192 - 640) / 6912, about 1.093.
        float maxOffsetX0 = (8192f - 1280f / tilesParallax0) / 6912f;
        float maxOffsetX1 = (8192f - 1280f / tilesParallax1) / 6912f;
        float maxOffsetX2 = (8192f - 1280f / tilesParallax2) / 6912f;
        float maxOffsetX3 = (8192f - 1280f / tilesParallax3) / 6912f;
        // The vertical version uses 7472, which is 8192 - 720.
        float maxOffsetY0 = (8192f - 720f / tilesParallax0) / 7472f;
        float maxOffsetY1 = (8192f - 720f / tilesParallax1) / 7472f;
        float maxOffsetY2 = (8192f - 720f / tilesParallax2) / 7472f;
        float maxOffsetY3 = (8192f - 720f / tilesParallax3) / 7472f;

        // Offsets the source down by the cut-off height in source pixels, so the cut rows line up
        // with the layer's scale.
        float size0y = destRect.Y / tilesParallax0;
        float size1y = destRect.Y / tilesParallax1;
        float size2y = destRect.Y / tilesParallax2;
        float size3y = destRect.Y / tilesParallax3;

        // Destination as X, Y, width and height, with the height reduced by the part above the
        // water.
        Vector4 destVec4 = new Vector4(0, destRect.Y, 1280, 720 - destRect.Y);
        // The camera position as a fraction of 8192 drives every layer's source offset.
        float camRatioX = camInfo.Viewport.X / 8192f;
        float camRatioY = camInfo.Viewport.Y / 8192f;
        float averageColComponent = 0.875f;
        // Example for factor 2 with Viewport.X = 4096 and Y = 0: the source X is 0.5 * 1.093 * 0.5
        // * 1280, about 350, and the source size is 640 by 360, scaled 2 to fill 1280 by 720.
        Vector4 srcVec40 = new Vector4(camRatioX * maxOffsetX0 * layer0Coeff * 1280, camRatioY * maxOffsetY0 * layer0Coeff * 720 + size0y, destVec4.Z / tilesParallax0, destVec4.W / tilesParallax0);
        drawBackAlgueFromVector4SrcRect(destRect, srcVec40, tilesParallax0, new Color(weight0 * averageColComponent, weight0 * averageColComponent, weight0 * averageColComponent, weight0));
        Vector4 srcVec41 = new Vector4(camRatioX * maxOffsetX1 * layer1Coeff * 1280, camRatioY * maxOffsetY1 * layer1Coeff * 720 + size1y, destVec4.Z / tilesParallax1, destVec4.W / tilesParallax1);
        drawBackAlgueFromVector4SrcRect(destRect, srcVec41, tilesParallax1, new Color(weight1 * averageColComponent, weight1 * averageColComponent, weight1 * averageColComponent, weight1));
        Vector4 srcVec42 = new Vector4(camRatioX * maxOffsetX2 * layer2Coeff * 1280, camRatioY * maxOffsetY2 * layer2Coeff * 720 + size2y, destVec4.Z / tilesParallax2, destVec4.W / tilesParallax2);
        drawBackAlgueFromVector4SrcRect(destRect, srcVec42, tilesParallax2, new Color(weight2 * averageColComponent, weight2 * averageColComponent, weight2 * averageColComponent, weight2));
        Vector4 srcVec43 = new Vector4(camRatioX * maxOffsetX3 * layer3Coeff * 1280, camRatioY * maxOffsetY3 * layer3Coeff * 720 + size3y, destVec4.Z / tilesParallax3, destVec4.W / tilesParallax3);
        drawBackAlgueFromVector4SrcRect(destRect, srcVec43, tilesParallax3, new Color(weight3 * averageColComponent, weight3 * averageColComponent, weight3 * averageColComponent, weight3));
    }
    /// <summary>
    /// Turns a fractional source area into a whole-pixel source rectangle and moves the destination
    /// by the lost fraction so layers scroll smoothly.
    /// </summary>
    private void drawBackAlgueFromVector4SrcRect(Rectangle destRect, Vector4 srcVec4, float scale, Color color)
    {
        // The start is floored and the size grows by one and is rounded up, so the rectangle still
        // covers the whole fractional area.
        Rectangle srcRect = new Rectangle((int)Math.Floor(srcVec4.X), (int)Math.Floor(srcVec4.Y), (int)Math.Ceiling(srcVec4.Z+1), (int)Math.Ceiling(srcVec4.W+1));
        //Partial source pixels compensation : cut source cannot be sub pixel apparently therefore we offsett the destination Pos
        Vector2 destPos = new Vector2((float)(destRect.X) + (srcRect.X  - srcVec4.X), (float)(destRect.Y) + (srcRect.Y - srcVec4.Y));
        //Partial dest pixel compensation : we will only the Ceiling part of the source instead of the floor part because this is a parallax.
        Vector2 driftCompensation = new Vector2((float)Math.Ceiling(destPos.X) - destPos.X, (float)Math.Ceiling(destPos.Y) - destPos.Y);

            // For source X 349.6: the rectangle starts at 349, destPos.X becomes -0.6 and the
            // origin X 0.6.
            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.texBackAlgue, destPos, srcRect, color, 0, driftCompensation, new Vector2(scale, scale), SpriteEffects.None, 1f);
    }

    /// <summary>
    /// Draws the rock mask, a texture with one texel per 8 world pixels, scaled by 8 and placed so
    /// the texel under the camera center lands at the screen center minus the sub-texel offset.
    /// </summary>
    public void DrawRocksNew(CameraInfo cameraInfo)
    {
        // The C# remainder keeps the sign, so a negative viewport coordinate gives a zero or
        // negative pixel offset, and the subtraction below still divides exactly.
        int pixelXOfDraw = cameraInfo.Viewport.X % 8;
        int pixelYOfDraw = cameraInfo.Viewport.Y % 8;
        int tileX = (cameraInfo.Viewport.X - pixelXOfDraw) / 8;
        int tileY = (cameraInfo.Viewport.Y - pixelYOfDraw) / 8;

        // Above the top of the mask, the missing rows move into the pixel offset instead;
        // Viewport.Y = -100 gives tileY -12 and offset -4, which become 0 and -100, drawing 100
        // pixels lower.
        if (tileY < 0)
        {
            pixelYOfDraw += tileY * 8;
            tileY = 0;
        }
        // A screen is 160 by 90 texels; the two extra in each direction cover partly visible
        // texels at the edges.
        Rectangle sourceRect = new Rectangle(tileX, tileY, 1280 / 8 + 2, 720 / 8 + 2);
        //More over, we want to have the revealed zone smooth around the nageuse, so we must specify an offset.

        Vector2 drawPos = new Vector2((float)(1280/2 - pixelXOfDraw), (float)(720/2 - pixelYOfDraw));

        // Origin and position are in different units: the origin in mask texels relative to the
        // source rectangle, the position in screen pixels.
        Vector2 origin = new Vector2(cameraInfo.center.X / 8.0f, cameraInfo.center.Y / 8.0f); //center must be origin for scaling.
        float scale = 8;
        origin.X -= sourceRect.X; //origin is in drawn tile coord system.
        origin.Y -= sourceRect.Y;

        XNAGame.Inst.sb.Draw(m_texLevelMask, drawPos, sourceRect, Color.White, 0f, origin, scale, SpriteEffects.None, 0f);

    }
}

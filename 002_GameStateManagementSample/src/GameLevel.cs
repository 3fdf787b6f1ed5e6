/*
 * Runs one playable level: it loads the level's textures into its own content manager and builds
 * the swimmer, the camera and the collision manager. Each frame, HandleInput updates the swimmer,
 * records its path, updates the items in its screen sector, runs collisions and marks the camera's
 * view as explored in the saved data. Draw refreshes the camera info that this marking reads, so
 * exploration starts only after the first Draw. Win and Lose each replace the top screen with a
 * result screen, and only the first one that succeeds takes effect.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;

public class GameLevel
{
    public LevelDescription levelDescription;
    public Nageuse m_nageuse;
    public ICamera m_camera;
    private CollisionManager m_colMan;
    private bool m_isDoneWith;
    /// <summary>
    /// This is a separate content manager, so UnloadTex can dispose this level's assets without
    /// unloading the game's shared content.
    /// </summary>
    ContentManager m_contentManager;

    public Texture2D texGirlDiving, texGirlStarFound;
    private Texture2D m_texLevelMask;
    public Texture2D m_texMiniMap;
    /// <summary>
    /// The first 3600 HandleInput calls each store the swimmer's X and Y divided by 16, and its
    /// rotation as Z. Later calls are not recorded.
    /// </summary>
    public Vector3[] m_miniMapPos = new Vector3[60 * 60];
	

    public GameLevel(LevelDescription levelDescription, NageuseDescription nageuseDescription, PlayerIndex controllingPlayer)
    {
        m_contentManager = new ContentManager(XNAGame.Inst.Services, XNAGame.Inst.Content.RootDirectory);
      
        this.levelDescription = levelDescription;

        m_nageuse = nageuseDescription.createNageuse(new Vector2(120.0f, 120.0f), MathH.PI * 0.6f, controllingPlayer);
        m_camera = new GameplayCamera(levelDescription, m_nageuse);
        m_colMan = new CollisionManager();

        texGirlDiving = m_contentManager.Load<Texture2D>("Menus\\girlDiving_" + (levelDescription.level.levelNumber).ToString());
        texGirlStarFound = m_contentManager.Load<Texture2D>("Menus\\girlStarFound_" + (levelDescription.level.levelNumber).ToString());
        
        m_texLevelMask = m_contentManager.Load<Texture2D>("Sprites\\levelMask_" + (levelDescription.level.levelNumber).ToString());
        m_texMiniMap = m_contentManager.Load<Texture2D>("Sprites\\levelMiniMap_" + (levelDescription.level.levelNumber).ToString());
        
        // m_MiniMapOriginalData is a field initializer, so it already exists here. It keeps the
        // unmasked minimap pixels that initMiniMapTex copies from.
        m_texMiniMap.GetData(m_MiniMapOriginalData);
       
        initMiniMapTex();
    }

    
    public void UnloadTex()
    {
        texGirlDiving.Dispose();
        texGirlStarFound.Dispose();
        m_texLevelMask.Dispose();
        m_texMiniMap.Dispose();
        m_contentManager.Dispose();
    } 

    Color [] m_MiniMapOriginalData = new Color[512 * 512];
    Color [] m_MiniMapWorkingData = new Color[512 * 512];

    /// <summary>
    /// Pixels are stored row by row, at x + y * 512. Each explored flag covers a 4 by 4 pixel
    /// block, so pixel (10, 7) reads flag (2, 1), and unexplored pixels are painted black. Only the
    /// constructor calls this, so cells explored during play do not appear in this texture.
    /// </summary>
    private void initMiniMapTex()
    {

        for (int x = 0; x < 512; x++)
        {
            for (int y = 0; y < 512; y++)
            {
                int index = x + y * 512;

                int xVal = x / 4;
                int yVal = y / 4;
               
                if (XNAGame.Inst.GameData.SavedData.exploredMinimap[levelDescription.level.levelNumber, xVal, yVal])
                {
                    m_MiniMapWorkingData[index] = m_MiniMapOriginalData[index];
                }
                else
                {
                    m_MiniMapWorkingData[index] = Color.Black;
                }

            }
        }

        m_texMiniMap.SetData(m_MiniMapWorkingData);

    }


    public Texture2D getMiniMapTex()
    {
        return m_texMiniMap;
    }

   
    /// <summary>
    /// The top screen, which is the last one in GetScreens, is cast to GameplayScreen and swapped
    /// for a result screen for the same player. If any step throws, the exception is discarded and
    /// m_isDoneWith stays false, so a later call tries again.
    /// </summary>
    public void Win(int levelNum, int treasureIndex)
    {
        if (m_isDoneWith == false)
        {
            try
            {
                GameplayScreen gs = (GameplayScreen)XNAGame.Inst.screenManager.GetScreens()[XNAGame.Inst.screenManager.GetScreens().Length - 1];
                XNAGame.Inst.screenManager.RemoveScreen(gs);
                StarFoundScreen sfs = new StarFoundScreen(gs.ControllingPlayer.Value, levelNum, treasureIndex);
                XNAGame.Inst.screenManager.AddScreen(sfs, gs.ControllingPlayer);
                m_isDoneWith = true;
            }
            catch
            {
            }
        }


    }

    /// <summary>
    /// This follows the same flow as Win, but shows the DeathScreen for this level's number.
    /// </summary>
    public void Lose()
    {
        if (m_isDoneWith == false)
        {
            try
            {
                GameplayScreen gs = (GameplayScreen)XNAGame.Inst.screenManager.GetScreens()[XNAGame.Inst.screenManager.GetScreens().Length - 1];
                XNAGame.Inst.screenManager.RemoveScreen(gs);
                DeathScreen ds = new DeathScreen(gs.ControllingPlayer.Value, levelDescription.level.levelNumber);
                XNAGame.Inst.screenManager.AddScreen(ds, gs.ControllingPlayer);

                m_isDoneWith = true;
            }
            catch
            {
            }
        }


    }

    public int m_frameNum = 0;

    public void HandleInput(InputState inputState)
    {

        m_nageuse.HandleInput(inputState);

        if (m_frameNum < 60 * 60)
        {
            m_miniMapPos[m_frameNum].X = m_nageuse.Pos.X / 16.0f;
            m_miniMapPos[m_frameNum].Y = m_nageuse.Pos.Y / 16.0f;
            m_miniMapPos[m_frameNum].Z = m_nageuse.Rot;
        }
        m_frameNum++;

        // Sectors are one screen in size and indexed from 1. Integer division puts a position in
        // the first screen width in column 1 and one in the next screen width in column 2.
        int xAdj = 1 + (int)m_nageuse.Pos.X / Globals.ScrResX;
        int yAdj = 1 + (int)m_nageuse.Pos.Y / Globals.ScrResY;

        foreach (GameItem gameItem in levelDescription.level.m_sectors[xAdj, yAdj])
        {
            if (gameItem.exists)
            {
                gameItem.Update();
            }
        }

        m_colMan.ManageCollisions();

        { // MANAGE EXPLORED AREAS FOR MINI MAP
            // m_camInfo is set only by Draw, so this block is skipped until a frame has been
            // drawn. After that it uses the previous frame's viewport.
            if (m_camInfo != null)
            {

                // A 64-pixel world cell matches one flag, which is 4 minimap pixels, the same
                // scale as the divide by 16. A viewport from X 640 to Right 1920 marks columns 10
                // through 29.
                const int CELL_SIZE = 64;
                for (int x = m_camInfo.Viewport.X / CELL_SIZE; x < m_camInfo.Viewport.Right / CELL_SIZE; x++)
                {

                    for (int y = m_camInfo.Viewport.Y / CELL_SIZE; y < m_camInfo.Viewport.Bottom / CELL_SIZE; y++)
                    {
                        // Bounds skip cells outside the 128-cell grid.
                        if ( x >= 0 && y >= 0 && x < 128 && y < 128)
                            XNAGame.Inst.GameData.SavedData.exploredMinimap[levelDescription.level.levelNumber, x, y] = true;
                    }

                }

              
            }
        }
    }

    public void DrawMiniMapImage()
    {
    }

    CameraInfo m_camInfo;
    public void Draw(bool isPreview)
    {
        m_camInfo = m_camera.getCameraInfo();
        
        {
            int xAdj = 1 + m_camInfo.Viewport.Center.X / Globals.ScrResX;
            int yAdj = 1 + m_camInfo.Viewport.Center.Y / Globals.ScrResY;

            XNAGame.Inst.GraphicsDevice.Clear(ClearOptions.Target, Color.CornflowerBlue, 0, 0);
            
            // do the actual drawing
            XNAGame.Inst.sb.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
            levelDescription.DrawBackWater(m_camInfo.Viewport);
            XNAGame.Inst.sb.End();

            // DrawRocksNew begins and ends its own sprite batch, so the water batch must end
            // before this call and a new batch must begin after it.
            DrawRocksNew(m_camInfo);

            XNAGame.Inst.sb.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

           
            {

                foreach (GameItem gameItem in levelDescription.level.lines)
                {
                    gameItem.Draw(m_camInfo);
                }

                foreach (GameItem gameItem in levelDescription.level.m_sectors[xAdj, yAdj])
                {
                    if (gameItem.exists)
                    {
                        gameItem.Draw(m_camInfo);
                    }
                }
                
                // A negative viewport Y shows space above the level, and this strip is filled from
                // the bottom rows of texGirlDiving. With Y at -100, the source starts at row
                // ScrResY - 100, is 100 rows tall and is drawn at the screen's top.
                if (m_camInfo.Viewport.Y < 0)
                {
                    Rectangle srcRect = new Rectangle(0, Globals.ScrResY + m_camInfo.Viewport.Y, Globals.ScrResX, -m_camInfo.Viewport.Y);
                    XNAGame.Inst.sb.Draw(texGirlDiving, new Vector2(0.0f, 0.0f), srcRect, Color.White, 0.0f, new Vector2(0.0f, 0.0f), 1.0f, SpriteEffects.None, 0.0f);
                }

            }
            
            m_nageuse.Draw(m_camInfo.Viewport);
            
            if (isPreview == false) {
                m_nageuse.DrawAirBar();
            }
          

            XNAGame.Inst.sb.End();
        }
    }

    

    /// <summary>
    /// The mask holds one texel per CLIP_SIZE pixels and is drawn scaled by CLIP_SIZE. The viewport
    /// is split into a clip index and a remainder, and the source spans the screen plus 2 clips so
    /// that partial clips at both edges are covered. With a clip size of 16 and X 100, adjX is 4
    /// and indexX is 6, so texel 6 is drawn from screen x -4.
    /// </summary>
    public void DrawRocksNew(CameraInfo cameraInfo)
    {
           int adjX = cameraInfo.Viewport.X % RocksAbstractionManager.CLIP_SIZE;
          int adjY = cameraInfo.Viewport.Y % RocksAbstractionManager.CLIP_SIZE;

          int indexX = (cameraInfo.Viewport.X - adjX) / RocksAbstractionManager.CLIP_SIZE;
          int indexY = (cameraInfo.Viewport.Y - adjY) / RocksAbstractionManager.CLIP_SIZE;

          Rectangle adjSrc = new Rectangle(indexX, indexY, Globals.ScrResX / RocksAbstractionManager.CLIP_SIZE + 2, Globals.ScrResY / RocksAbstractionManager.CLIP_SIZE + 2);


          XNAGame.Inst.sb.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
          XNAGame.Inst.sb.Draw(m_texLevelMask, new Vector2(-adjX, -adjY), adjSrc, Color.White, 0.0f, new Vector2(0.0f, 0.0f), RocksAbstractionManager.CLIP_SIZE, SpriteEffects.None, 1.0f);
          XNAGame.Inst.sb.End();
    }

}

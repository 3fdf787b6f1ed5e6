/*
 * Shows a results screen for the level number it is given. The constructor starts music, saves the
 * game data and keeps the current level's minimap texture. Draw paints the death-menu background
 * and the minimap at a fixed offset, then any treasures and a quarter-size swimmer sprite. The
 * sprite is moved along the level's recorded minimap positions by a counter that HandleInput
 * advances. A replays the same level through a new GameplayScreen with its preview, B clears the
 * current level, and pause or a gamepad disconnect opens the pause menu.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GameStateManagement;

public class DeathScreen : GameScreen
{
    private const int MINIMAP_X = 644;
    private const int MINIMAP_Y = 103;
    PlayerIndex m_controllingPlayer;
    private float m_pauseAlpha;
    private int m_levelNum;
    private Texture2D m_texMinimap;
    private int m_frameNum;

    public DeathScreen(PlayerIndex m_controllingPlayer, int levelNum)
    {
        TransitionOnTime = TimeSpan.FromSeconds(1.5);
        TransitionOffTime = TimeSpan.FromSeconds(0.5);

        XNAGame.Inst.PlayMusic("Mind_Over_Matter");
        m_levelNum = levelNum;
        // Saving happens once, when the screen is built, not when the player chooses A or B.
        XNAGame.Inst.GameData.SavedData.Save();
        // The texture is fetched here because B later unloads the level's textures and nulls
        // CurrentLevel.
        m_texMinimap = XNAGame.Inst.CurrentLevel.getMiniMapTex();
    }

    public override void LoadContent()
    {
        ScreenManager.Game.ResetElapsedTime();
    }
    public override void UnloadContent()
    {
    }

    public override void Update(GameTime gameTime, InputState inputState, bool otherScreenHasFocus, bool coveredByOtherScreen)
    {
        // The base update is told the screen is never covered; the real flag only drives the alpha
        // below.
        base.Update(gameTime, inputState, otherScreenHasFocus, false);


        // Each update moves the alpha by 1/32, clamped to 0..1, so a full fade takes 32 updates.
        if (coveredByOtherScreen)
            m_pauseAlpha = Math.Min(m_pauseAlpha + 1f / 32, 1);
        else
            m_pauseAlpha = Math.Max(m_pauseAlpha - 1f / 32, 0);       

    }

    public override void HandleInput(InputState input)
    {
        if (input == null)
            throw new ArgumentNullException("input");

        // Look up inputs for the active player profile.
        int playerIndex = (int)ControllingPlayer.Value;

        KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
        GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

        bool gamePadDisconnected = !gamePadState.IsConnected &&
                                   input.GamePadWasConnected[playerIndex];


        if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
        {
            ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
        }
        else
        if (input.IsNewButtonPress(Buttons.A, ControllingPlayer, out PlayerIndex throwawayPlayerIndex))
        { 
            XNAGame.Inst.screenManager.RemoveScreen(this);
            GameplayScreen gs = new GameplayScreen(ControllingPlayer.Value, m_levelNum);
            XNAGame.Inst.screenManager.AddScreen(gs, ControllingPlayer.Value);
            // The preview is added only after the gameplay screen is on the stack.
            gs.AddPreviewScreen();
        }
        else
        if(input.IsNewButtonPress(Buttons.B, ControllingPlayer, out throwawayPlayerIndex))
        {
            XNAGame.Inst.screenManager.RemoveScreen(this);
            // Textures are unloaded through CurrentLevel before the reference is cleared;
            // reversing these lines would dereference null.
            XNAGame.Inst.CurrentLevel.UnloadTex();
            XNAGame.Inst.CurrentLevel = null;
        }
        else
        {
            // The replay counter advances by 4 only on frames with no pause, A or B input.
            m_frameNum+=4;
        }

    }

    public override void Draw(GameTime gameTime)
    {
        // Nothing is drawn while a screen that is not a pop-up covers this one.
        if (IsCoveredByNonPopUp() == false)
        {
            XNAGame.Inst.sb.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.texDeathMenu, new Vector2(0, 0), new Rectangle(0, 0, Globals.ScrResX, Globals.ScrResY), Color.White);
            XNAGame.Inst.sb.Draw(m_texMinimap, new Rectangle(MINIMAP_X, MINIMAP_Y, 512, 512), Color.White);
            //afficher les trésors possedes
            for (int i = 0; i < 5; i++)
            {
                // Five treasure slots are checked, and empty (null) slots are skipped.
                if (XNAGame.Inst.GameData.levels[m_levelNum].treasures[i] != null)
                {
                    XNAGame.Inst.GameData.levels[m_levelNum].treasures[i].DrawMiniMap(MINIMAP_X, MINIMAP_Y);
                }
            }

            // The counter wraps at the level's recorded frame count, for example 4000 % 3000 =
            // 1000. An integer modulo by zero throws DivideByZeroException.
            int frame = (m_frameNum % XNAGame.Inst.CurrentLevel.m_frameNum);
            // Indices of 3600 and above are pinned to 3599.
            if (frame >= 3600)
            {
                frame = 3599;
            }
            // X and Y are offsets inside the minimap, and Z is used as the sprite's rotation.
            Vector3 posAndRot = XNAGame.Inst.CurrentLevel.m_miniMapPos[frame];
            Vector2 pos = new Vector2(MINIMAP_X + posAndRot.X, MINIMAP_Y + posAndRot.Y);

            XNAGame.Inst.sb.Draw(
                XNAGame.Inst.GameData.mainTex, pos,
                XNAGame.Inst.CurrentLevel.m_nageuse.m_gis[0].srcRect,
            Color.White, posAndRot.Z, XNAGame.Inst.CurrentLevel.m_nageuse.m_gis[0].rotCenter,
            new Vector2(.25f, .25f),
            SpriteEffects.None, 0);
            XNAGame.Inst.sb.End();
        }
    }
}

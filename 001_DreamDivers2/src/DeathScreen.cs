/*
 * Shows the death screen, which saves game data and draws a minimap of the level with its
 * treasures and an animated diver marker. It then waits for the player to retry, leave or pause.
 * The constructor builds the minimap and picks the background from the level's recorded frame
 * count. Draw either bobs the marker in place or replays the recorded minimap positions.
 * HandleInput also advances the frame counter that drives this animation.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


public class DeathScreen : GameScreen
{
    /// <summary>
    /// Top-left corner of the 512x512 minimap on the 1280x720 screen.
    /// </summary>
    const int MINIMAP_X = 645;
    const int MINIMAP_Y = 104;

    PlayerIndex m_controllingPlayer;
    float m_pauseAlpha;

    private int m_levelNum;
    private Texture2D m_texMinimap;
    /// <summary>
    /// Local animation counter, advanced in HandleInput and used by Draw to pick the bob phase or
    /// the replay entry.
    /// </summary>
    private int m_frameNum;

    ContentManager m_cm;
    Texture2D m_tex;

    public DeathScreen(PlayerIndex m_controllingPlayer, int levelNum)
    {
        TransitionOnTime = TimeSpan.FromSeconds(1.5);
        TransitionOffTime = TimeSpan.FromSeconds(0.5);
        m_levelNum = levelNum;

        // Game data is saved as soon as the screen is created, before the player picks retry or
        // leave.
        XNAGame.Inst.GameData.SavedData.Save();

        XNAGame.Inst.CurrentLevel.initMiniMapTex();
        m_texMinimap = XNAGame.Inst.CurrentLevel.getMiniMapTex();

        m_cm = new ContentManager(XNAGame.Inst.Services);
        m_cm.RootDirectory = "Content";

        // A level with no recorded frames uses the DeathMenu_GO background, which matches Draw
        // falling back to a bobbing marker.
        if (XNAGame.Inst.CurrentLevel.m_frameNum == 0)
            m_tex = m_cm.Load<Texture2D>("Menus\\DeathMenu_GO");
        else
            m_tex = m_cm.Load<Texture2D>("Menus\\DeathMenu");
    }

    public override void LoadContent()
    {
        // Resetting elapsed time stops the time spent building this screen from reaching the next
        // update as one long frame.
        ScreenManager.Game.ResetElapsedTime();
    }

    public override void UnloadContent()
    {
        m_cm.Unload();
    }

    public override void Update(GameTime gameTime, InputState inputState, bool otherScreenHasFocus,
                                                   bool coveredByOtherScreen)
    {
        // False is passed for coverage so the base transition never treats this screen as covered.
        // Coverage only moves m_pauseAlpha, by 1/32 per update, so a full fade takes 32 updates.
        base.Update(gameTime, inputState, otherScreenHasFocus, false);

        // Gradually fade in or out depending on whether we are covered by the pause screen.
        if (coveredByOtherScreen)
            m_pauseAlpha = Math.Min(m_pauseAlpha + 1f / 32, 1);
        else
            m_pauseAlpha = Math.Max(m_pauseAlpha - 1f / 32, 0);
    }

    /// <summary>
    /// Responds to user input: pause, retry the level or leave it.
    /// </summary>
    public override void HandleInput(InputState input)
    {
        if (input == null)
            throw new ArgumentNullException("input");

        // Look up inputs for the active player profile.
        int playerIndex = (int)ControllingPlayer.Value;

        KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
        GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

        // A pad counts as disconnected only if it was connected before and is not now. That case
        // pauses, just like the pause button.
        bool gamePadDisconnected = !gamePadState.IsConnected &&
                                   input.GamePadWasConnected[playerIndex];

        PlayerIndex player;
        if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
        {
            ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
        }
        else if (input.IsNewButtonPress(Buttons.A, ControllingPlayer, out player))
        {
            XNAGame.Inst.screenManager.RemoveScreen(this);
            // Retry replaces this screen with a new gameplay screen for the same level. The
            // preview screen is added only after the gameplay screen is on the stack.
            GameplayScreen g = new GameplayScreen(ControllingPlayer.Value, m_levelNum);
            XNAGame.Inst.screenManager.AddScreen(g, ControllingPlayer);
            g.AddPreviewScreen();
        }
        else if (input.IsNewButtonPress(Buttons.B, ControllingPlayer, out player))
        {
            XNAGame.Inst.screenManager.RemoveScreen(this);
            // Leaving unloads the level textures before clearing CurrentLevel, because that
            // reference is the only way to reach them here.
            XNAGame.Inst.CurrentLevel.UnloadTex();
            XNAGame.Inst.CurrentLevel = null;
        }

        // The counter moves by four on each input poll.
        m_frameNum++;
        m_frameNum++;
        m_frameNum++;
        m_frameNum++;
    }

    public override void Draw(GameTime gameTime)
    {
        if (IsCoveredByNonPopUp() == false)
        {
            XNAGame.Inst.sb.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            XNAGame.Inst.sb.Draw(m_tex, new Vector2(0, 0), new Rectangle(0, 0, 1280, 720), Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0);

            XNAGame.Inst.sb.Draw(m_texMinimap, new Rectangle(MINIMAP_X, MINIMAP_Y, 512, 512), Color.White);

            // There are five treasure slots; empty slots are null and skipped.
            for (int treasureNumber = 0; treasureNumber < 5; treasureNumber++)
                if (XNAGame.Inst.CurrentLevel.levelDescription.level.treasures[treasureNumber] != null)
                    XNAGame.Inst.CurrentLevel.levelDescription.level.treasures[treasureNumber].DrawMiniMap(MINIMAP_X, MINIMAP_Y);

            Vector3 infos;
            if (XNAGame.Inst.CurrentLevel.m_frameNum == 0)
            {
                // Without a recording, the marker stays at the diver's X divided by 16. It bobs
                // vertically between -6 and +6 and is rotated by PI/2.
                infos.X = (XNAGame.Inst.CurrentLevel.levelDescription.level.DiverX / 16);
                infos.Y = 6 * (float)Math.Cos(m_frameNum / 20f);
                infos.Z = MathH.PI / 2;


            }
            else
            {
                // Replay loops over the recorded frames: with 1000 recorded frames, local frame
                // 2400 shows entry 400. The index is capped at 3599.
                int f = m_frameNum % XNAGame.Inst.CurrentLevel.m_frameNum;
                if (f >= 3600)
                    f = 3599;
                infos = XNAGame.Inst.CurrentLevel.m_miniMapPos[f];
            }

            Vector2 pos = new Vector2(MINIMAP_X + infos.X, MINIMAP_Y + infos.Y);
            // The diver's first image is drawn at quarter scale, rotated by infos.Z around that
            // image's rotation centre.
            XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.mainTex, pos, XNAGame.Inst.CurrentLevel.m_nageuse.m_gis[0].srcRect, Color.White, infos.Z, XNAGame.Inst.CurrentLevel.m_nageuse.m_gis[0].rotCenter, new Vector2(0.25f, 0.25f), SpriteEffects.None, 0);

            XNAGame.Inst.sb.End();
        }
    }
}

/*
 * Shows a sliding carousel of levels 5 to 8 and keeps textures for the previous, selected and next
 * level so a slide needs only one new load. Left and right input moves the selection through
 * ShiftSelection, which rotates those three textures and starts a slide. Draw counts the slide
 * down and animates it. Pressing A starts the selected level when the treasure total unlocks it,
 * and B removes the screen. Level art is chosen from the treasure total when loaded, so Reload
 * rebuilds it after a covering non-popup screen goes away.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using System;

public class LevelSelectionScreen : GameScreen
{

    /// <summary>
    /// NoShift draws the selection still; the two shifting states animate a slide for SHIFT_LENGTH
    /// Draw calls.
    /// </summary>
    enum State {
        NoShift,
        ShiftingLeft,
        ShiftingRight
    }

    /// <summary>
    /// These bound both navigation and getTex. Art names use levelNum - 4, so levels 5 to 8 load
    /// Girl1 to Girl4.
    /// </summary>
    const int MIN_LEVEL = 5;
    const int MAX_LEVEL = 8;

    /// <summary>
    /// Counted down in Draw rather than Update, so a slide lasts this many drawn frames.
    /// </summary>
    const int SHIFT_LENGTH = 15;


    PlayerIndex m_controllingPlayer;
    int m_selectedLevelNum;


    State m_state;
    int m_shiftStepsRemaining;



    Texture2D m_texBack;
    Texture2D m_texStar;
    Texture2D m_texStarFound;

    Texture2D m_texFlecheDroite;
    Texture2D m_texFlecheGauche;

    Texture2D m_texSelectedGirl;
    Texture2D m_texLeftSideGirl;
    Texture2D m_texRightSideGirl;





    /// <summary>
    /// Moves by 1/32 per update, so it takes 32 updates to go fully between 0 and 1.
    /// </summary>
    float m_pauseAlpha;


    public LevelSelectionScreen(PlayerIndex m_controllingPlayer, int selectedLevelNum) {
        this.TransitionOnTime = TimeSpan.FromSeconds(1.5);
        this.TransitionOffTime = TimeSpan.FromSeconds(0.5);


        this.m_selectedLevelNum = selectedLevelNum;

        // These fixed textures come from the game's shared content manager and are not disposed
        // here, unlike the per-level textures from getTex.
        m_texBack = XNAGame.Inst.Content.Load<Texture2D>("Sprites\\menuSel_Back");
        m_texStar = XNAGame.Inst.Content.Load<Texture2D>("Sprites\\menuSel_Star");
        m_texStarFound = XNAGame.Inst.Content.Load<Texture2D>("Sprites\\menuSel_StarFound");

        m_texFlecheDroite = XNAGame.Inst.Content.Load<Texture2D>("Sprites\\menuSel_FlecheDroite");
        m_texFlecheGauche = XNAGame.Inst.Content.Load<Texture2D>("Sprites\\menuSel_FlecheGauche");



        // With NoShift this loads all three level textures and leaves the step count at 0.
        ShiftSelection(State.NoShift);
    }

    /// <summary>
    /// Reloads the same three textures as the NoShift branch without touching m_state or the slide
    /// counter.
    /// </summary>
    public void Reload() {
        SafeDisposeTex(m_texLeftSideGirl);
        SafeDisposeTex(m_texSelectedGirl);
        SafeDisposeTex(m_texRightSideGirl);

        m_texLeftSideGirl = getTex(m_selectedLevelNum - 1);
        m_texSelectedGirl = getTex(m_selectedLevelNum);
        m_texRightSideGirl = getTex(m_selectedLevelNum + 1);
    }

    /// <summary>
    /// Rotates the three-texture window so only the newly exposed side is loaded. Example: with 6
    /// selected, ShiftingRight makes it 7, disposes the texture for 5, moves 6 to the left and 7 to
    /// the centre, and loads 8 on the right. At an end, getTex returns null for the missing
    /// neighbour. Callers check the bounds before shifting.
    /// </summary>
    void ShiftSelection(State state) {
        m_state = state;
        if (state == State.ShiftingRight) {
            m_selectedLevelNum++;
            m_shiftStepsRemaining = SHIFT_LENGTH;

            SafeDisposeTex(m_texLeftSideGirl);
            m_texLeftSideGirl = m_texSelectedGirl;
            m_texSelectedGirl = m_texRightSideGirl;
            m_texRightSideGirl = getTex(m_selectedLevelNum + 1);
        }
        else if (state == State.ShiftingLeft) {
            m_selectedLevelNum--;
            m_shiftStepsRemaining = SHIFT_LENGTH;

            SafeDisposeTex(m_texRightSideGirl);
            m_texRightSideGirl = m_texSelectedGirl;
            m_texSelectedGirl = m_texLeftSideGirl;
            m_texLeftSideGirl = getTex(m_selectedLevelNum - 1);
        }
        else {
            SafeDisposeTex(m_texLeftSideGirl);
            SafeDisposeTex(m_texSelectedGirl);
            SafeDisposeTex(m_texRightSideGirl);

            m_texLeftSideGirl = getTex(m_selectedLevelNum - 1);
            m_texSelectedGirl = getTex(m_selectedLevelNum);
            m_texRightSideGirl = getTex(m_selectedLevelNum + 1);
        }
    }

    /// <summary>
    /// Null is ignored and exceptions from Dispose are swallowed. The field still refers to the
    /// disposed texture, so callers reassign it right after.
    /// </summary>
    private void SafeDisposeTex(Texture2D tex) {
        if (tex != null) {
            try {
                tex.Dispose();
            } catch (Exception) {
            }
        }
    }

    /// <summary>
    /// Returns null outside MIN_LEVEL..MAX_LEVEL. Each call creates a new ContentManager rooted at
    /// "Content" that is not kept, so each texture is released by disposing it directly.
    /// </summary>
    private Texture2D getTex(int levelNum) {
        if (levelNum < MIN_LEVEL || levelNum > MAX_LEVEL) {
            return null;
        }
        ContentManager cm = new ContentManager(XNAGame.Inst.Services);
        cm.RootDirectory = "Content";

        // Picks _Avail art when the total treasure found meets the level's TreasureReq, otherwise
        // _NotAvail; for example, level 7 loads Girl3_Avail or Girl3_NotAvail.
        if (XNAGame.Inst.GameData.SavedData.TotalFoundTreasureCount() >= XNAGame.Inst.GameData.levels[levelNum].TreasureReq) {
            return cm.Load<Texture2D>("Sprites\\menuSel_Girl" + (levelNum - 4) + "_Avail");
        } else {
            return cm.Load<Texture2D>("Sprites\\menuSel_Girl" + (levelNum - 4) + "_NotAvail");
        }
    }

    public override void LoadContent() {
        // Tells the game loop not to try to catch up on the time spent loading.
        ScreenManager.Game.ResetElapsedTime();
    }

    //Unload
    public override void UnloadContent() {

        SafeDisposeTex(m_texSelectedGirl);
        SafeDisposeTex(m_texLeftSideGirl);
        SafeDisposeTex(m_texRightSideGirl);
    }




    public override void Update(GameTime gameTime, InputState inputState, bool otherScreenHasFocus, bool coveredByOtherScreen) {
        base.Update(gameTime, inputState, otherScreenHasFocus, false);

        if (coveredByOtherScreen) {
            // The alpha rises while another screen covers this one and falls back otherwise,
            // staying between 0 and 1.
            this.m_pauseAlpha = Math.Min(this.m_pauseAlpha + 1f / 32, 1);
        } else
            this.m_pauseAlpha = Math.Max(this.m_pauseAlpha - 1f / 32, 0);

        // Reload runs once, on the first update after a non-popup screen stops covering this one,
        // so the availability art reflects the current treasure total.
        if (IsCoveredByNonPopUp()) {
            wasCoveredByNonPopUp = true;
        } else if (wasCoveredByNonPopUp == true) {
            wasCoveredByNonPopUp = false;
            Reload();
        }
    }


    private bool wasCoveredByNonPopUp = false;

    /// <summary>
    /// Lets the game respond to player input. Unlike the Update method,
    /// this will only be called when the gameplay screen is active.
    /// </summary>
    public override void HandleInput(InputState input) {
        if (input == null)
            throw new ArgumentNullException("input");

        // Reading .Value throws if the screen has no controlling player, so one must be set before
        // input is handled.
        int playerIndex = (int)ControllingPlayer.Value;

        PlayerIndex playerIndex2 = PlayerIndex.One;
        KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
        GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

        // A pad that was connected last frame but not now counts as a disconnect and opens the
        // pause menu.
        bool gamePadDisconnected = !gamePadState.IsConnected && input.GamePadWasConnected[playerIndex];

        if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected) {
            ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
        } else {
            // In trial mode only levels up to 6 can start. A locked level ignores the press. An
            // unlocked one is initialised first and then a DeathScreen is pushed for it.
            if (input.IsNewButtonPress(Buttons.A, ControllingPlayer, out playerIndex2)) {
                if (!Guide.IsTrialMode || this.m_selectedLevelNum <= 6) {
                    if (XNAGame.Inst.GameData.SavedData.TotalFoundTreasureCount() >= XNAGame.Inst.GameData.levels[m_selectedLevelNum].TreasureReq) {
                        GameplayScreen.initCurrentLevel(m_selectedLevelNum, ControllingPlayer.Value);
                        DeathScreen ds = new DeathScreen(ControllingPlayer.Value, m_selectedLevelNum);
                        XNAGame.Inst.screenManager.AddScreen(ds, ControllingPlayer);
                    }
                }
            } else if (input.IsNewButtonPress(Buttons.B, ControllingPlayer, out playerIndex2)) {
                XNAGame.Inst.screenManager.RemoveScreen(this);
            } else if (input.IsNewButtonPress(Buttons.DPadLeft, ControllingPlayer, out playerIndex2) || input.IsNewButtonPress(Buttons.LeftThumbstickLeft, ControllingPlayer, out playerIndex2) || input.IsNewButtonPress(Buttons.RightThumbstickLeft, ControllingPlayer, out playerIndex2)) {
                if (m_selectedLevelNum > LevelSelectionScreen.MIN_LEVEL) {
                    this.ShiftSelection(State.ShiftingLeft);
                }
            } else if (input.IsNewButtonPress(Buttons.DPadRight, ControllingPlayer, out playerIndex2) || input.IsNewButtonPress(Buttons.LeftThumbstickRight, ControllingPlayer, out playerIndex2) || input.IsNewButtonPress(Buttons.RightThumbstickRight, ControllingPlayer, out playerIndex2)) {
                if (m_selectedLevelNum < LevelSelectionScreen.MAX_LEVEL) {
                    this.ShiftSelection(State.ShiftingRight);
                }
            }
        }
    }



    /// <summary>
    /// Draws the level selection screen.
    /// </summary>
    public override void Draw(GameTime gameTime) {

        // Nothing is drawn while a non-popup screen covers this one, and the slide counter is
        // paused because it is only decremented here.
        if (!IsCoveredByNonPopUp()) {
            XNAGame.Inst.sb.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend);
            XNAGame.Inst.sb.Draw(m_texBack, new Rectangle(0, 0, 1280, 720), Color.White);

            XNAGame.Inst.sb.Draw(m_texStar, new Rectangle(940, 50, 106, 112), Color.White);

            if (this.m_shiftStepsRemaining > 0) {
                this.m_shiftStepsRemaining--;
            }

            if (this.m_shiftStepsRemaining == 0) {
                this.m_state = State.NoShift;
            }

            if (this.m_state == State.NoShift) {
                XNAGame.Inst.sb.Draw(m_texSelectedGirl, new Rectangle(0, 0, 1280, 720), Color.White);

                if (this.m_selectedLevelNum > LevelSelectionScreen.MIN_LEVEL) {
                    XNAGame.Inst.sb.Draw(m_texFlecheGauche, new Rectangle(115, 260, 61, 234), Color.White);
                }

                if (this.m_selectedLevelNum < LevelSelectionScreen.MAX_LEVEL) {
                    XNAGame.Inst.sb.Draw(m_texFlecheDroite, new Rectangle(1090, 260, 61, 234), Color.White);
                }

                // Stars are drawn at five fixed slots, so any count above five shows five.
                int nb_Found = XNAGame.Inst.GameData.SavedData.LevelFoundTreasureCount(m_selectedLevelNum);
                if (nb_Found >= 1) {
                    XNAGame.Inst.sb.Draw(m_texStarFound, new Rectangle(616, 521, 126, 126), Color.White);
                }
                if (nb_Found >= 2) {
                    XNAGame.Inst.sb.Draw(m_texStarFound, new Rectangle(701, 521, 126, 126), Color.White);
                }
                if (nb_Found >= 3) {
                    XNAGame.Inst.sb.Draw(m_texStarFound, new Rectangle(786, 521, 126, 126), Color.White);
                }
                if (nb_Found >= 4) {
                    XNAGame.Inst.sb.Draw(m_texStarFound, new Rectangle(870, 521, 126, 126), Color.White);
                }
                if (nb_Found >= 5) {
                    XNAGame.Inst.sb.Draw(m_texStarFound, new Rectangle(955, 521, 126, 126), Color.White);
                }

            } else if (m_state == State.ShiftingLeft) {
                // The slide offset is 1280 / 1.5^(SHIFT_LENGTH - remaining). With 14 steps left it
                // is about 853 px; with 1 left it is about 4.4 px. At 0 the state has already
                // become NoShift, so the last frame is drawn still.
                double xLeftSideGirl = 1280;
                for (int i = SHIFT_LENGTH; i > this.m_shiftStepsRemaining; i--) {
                    xLeftSideGirl /= 1.5;
                }
                // After a left shift, the new selection comes in from the left at -x while the old
                // one, now the right texture, slides out toward 1280.
                XNAGame.Inst.sb.Draw(m_texSelectedGirl, new Rectangle((int)(-xLeftSideGirl), 0, 1280, 720), Color.White);
                XNAGame.Inst.sb.Draw(m_texRightSideGirl, new Rectangle((int)(-xLeftSideGirl + 1280), 0, 1280, 720), Color.White);
            } else if (m_state == State.ShiftingRight) {
                double xRightSideGirl = 1280;
                for (int i = SHIFT_LENGTH; i > this.m_shiftStepsRemaining; i--) {
                    xRightSideGirl /= 1.5;
                }
                // After a right shift, the new selection comes in from the right at +x while the
                // old one, now the left texture, slides out toward -1280.
                XNAGame.Inst.sb.Draw(m_texSelectedGirl, new Rectangle((int)xRightSideGirl, 0, 1280, 720), Color.White);
                XNAGame.Inst.sb.Draw(m_texLeftSideGirl, new Rectangle((int)(xRightSideGirl - 1280), 0, 1280, 720), Color.White);
            }

            // Prints the total treasure count beside the star icon drawn at the top right.
            XNAGame.Inst.sb.DrawString(XNAGame.Inst.GameData.hitTheRoad, " : " + XNAGame.Inst.GameData.SavedData.TotalFoundTreasureCount().ToString(), new Vector2(1020, 90), Color.White);

            XNAGame.Inst.sb.End();
        }
    }


}

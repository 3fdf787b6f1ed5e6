/*
 * Plays levels of the shared game through its screens: locked and unlocked levels, the pre-dive,
 * preview and dive screens, steering and air, stars and unlocks, each danger, lack of air, the
 * pause menu, the trial's buy offer and the sound cues. Most tests start a level with
 * Play.StartLevel, which drops the diver at a given x and speed. They then either feed InputStates
 * to GameplayScreen.HandleInput or run whole frames with Play.RunUntil. RunUntil stops after a set
 * count of frames, so a screen that never comes makes the test fail instead of hang.
 */
using System.Linq;
using DreamDivers_2;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

[Collection("Game")]
public class PlayTests
{
    /// <summary>
    /// Fills a fresh save in order: star i goes to level 5 + i / 5, slot i % 5. So 7 stars give all
    /// five stars of level 5 and slots 0 and 1 of level 6.
    /// </summary>
    static LevelSelectionScreen OpenLevelSelection(int stars)
    {
        Play.ToMainMenu();
        for (int i = 0; i < stars; i++)
            XNAGame.Inst.GameData.SavedData.FindTreasure(5 + i / 5, i % 5);
        LevelSelectionScreen selection = new LevelSelectionScreen(PlayerIndex.One, 5);
        Play.Screens.AddScreen(selection, PlayerIndex.One);
        return selection;
    }

    /// <summary>
    /// Each row presses Right a number of times and then Enter. If the selection stays on top, the
    /// level was locked, so Left and Enter start the level before it. With 0 stars, level 6 is
    /// locked and the test falls back to 5. With 5 stars, level 6 opens. With 15 stars, two steps
    /// reach level 7, which is locked in trial, so the test falls back to 6.
    /// </summary>
    [Theory]
    [InlineData(0, 1, 5)]    // level 6 wants 5 stars
    [InlineData(5, 1, 6)]
    [InlineData(15, 2, 6)]   // 7 and 8 stay locked in the trial, whatever the stars
    public void LevelSelectionStartsOnlyUnlockedLevels(int stars, int steps, int expectedLevel)
    {
        LevelSelectionScreen selection = OpenLevelSelection(stars);
        // Cleared so that the final check reads the level this test started, not one left by an
        // earlier test.
        XNAGame.Inst.CurrentLevel = null;
        for (int i = 0; i < steps; i++)
            selection.HandleInput(Play.Press(Keys.Right));

        selection.HandleInput(Play.Press(Keys.Enter));
        if (Play.Top is LevelSelectionScreen)
        {
            selection.HandleInput(Play.Press(Keys.Left));
            selection.HandleInput(Play.Press(Keys.Enter));
        }

        // A started level shows a DeathScreen first; the pre-dive test below goes on from it.
        Assert.IsType<DeathScreen>(Play.Top);
        Assert.Equal(expectedLevel, XNAGame.Inst.CurrentLevel.levelDescription.level.levelNumber);
    }

    [Fact]
    public void OutOfTrialLevelSevenStartsWithItsStars()
    {
        // Ten stars fill levels 5 and 6, and trial mode is turned off next.
        LevelSelectionScreen selection = OpenLevelSelection(10);
        // The finally block puts trial mode back, since every later test in the collection shares
        // this game.
        Guide.IsTrialMode = false;
        try
        {
            selection.HandleInput(Play.Press(Keys.Right));
            selection.HandleInput(Play.Press(Keys.Right));
            selection.HandleInput(Play.Press(Keys.Enter));
        }
        finally
        {
            Guide.IsTrialMode = true;
        }
        Assert.IsType<DeathScreen>(Play.Top);
        Assert.Equal(7, XNAGame.Inst.CurrentLevel.levelDescription.level.levelNumber);
    }

    [Fact]
    public void PreDiveScreenThenPreviewThenDiveDropsTheDiver()
    {
        LevelSelectionScreen selection = OpenLevelSelection(0);
        selection.HandleInput(Play.Press(Keys.Enter));
        DeathScreen preDive = Assert.IsType<DeathScreen>(Play.Top);

        preDive.HandleInput(Play.Press(Keys.Enter));
        Assert.IsType<PreviewScreen>(Play.Top);
        // The preview moves on by itself. The test allows it up to 200 frames to bring up the
        // DiveScreen.
        DiveScreen dive = Play.RunUntil<DiveScreen>(200);
        Assert.NotNull(dive);
        Play.Frames(1);
        // Down maps to DPadDown and to the stick's down direction. The test expects it to drop the
        // diver and pins her Y at -139.
        dive.HandleInput(Play.Press(Keys.Down));

        Assert.IsType<GameplayScreen>(Play.Top);
        Assert.Equal(-139f, XNAGame.Inst.CurrentLevel.m_nageuse.Pos.Y);
    }

    [Fact]
    public void SwimmingSteersWithTheArrowsAndBubblesGiveAir()
    {
        GameplayScreen gameplay = Play.StartLevel(0, 700, 11);
        Nageuse diver = XNAGame.Inst.CurrentLevel.m_nageuse;
        float air = diver.m_speed;
        // Sixty calls with empty input. With no key held, X stays at 700, while m_speed, which
        // this test treats as air, rises.
        for (int i = 0; i < 60; i++)
            gameplay.HandleInput(new InputState());
        Assert.True(diver.m_speed > air);
        Assert.Equal(700f, diver.Pos.X);

        // Right maps to LeftThumbstickRight. No pad is connected, so the stick reads zero, and
        // LeftThumbstick turns the key into the unit vector (1, 0).
        for (int i = 0; i < 10; i++)
            gameplay.HandleInput(Play.Press(Keys.Right));

        Assert.True(diver.Pos.X > 700f);
        // After two frames, at least one minimap cell is expected to be marked explored in the
        // save.
        Play.Frames(2);
        Assert.Contains(true, XNAGame.Inst.GameData.SavedData.exploredMinimap.Cast<bool>());
    }

    [Fact]
    public void TheTutorialStarIsFoundAndSaved()
    {
        Play.StartLevel(0, 700, 11);

        // Started at x 700 with speed 11 and no input, the diver is expected to reach the tutorial
        // star within 200 frames.
        StarFoundScreen found = Play.RunUntil<StarFoundScreen>(200);

        Assert.NotNull(found);
        Assert.True(XNAGame.Inst.GameData.SavedData.TutorialDone());
        found.HandleInput(Play.Press(Keys.Enter));
        Assert.IsType<LevelSelectionScreen>(Play.Top);
    }

    [Fact]
    public void TheFifthStarOfALevelUnlocksTheNext()
    {
        // Four stars sit in level 5, slots 0 to 3, so the star reached from x 1600 is its fifth.
        LevelSelectionScreen selection = OpenLevelSelection(4);
        GameplayScreen gameplay = new GameplayScreen(PlayerIndex.One, 5);
        Play.Screens.AddScreen(gameplay, PlayerIndex.One);
        gameplay.StartGame(1600, 11);

        NewLevelUnlockedScreen unlocked = Play.RunUntil<NewLevelUnlockedScreen>(200);

        Assert.NotNull(unlocked);
        Assert.Equal(5, XNAGame.Inst.GameData.SavedData.LevelFoundTreasureCount(5));
        unlocked.HandleInput(Play.Press(Keys.Enter));
        Assert.IsType<LevelSelectionScreen>(Play.Top);
        // Leaving the unlock screen also replaces the selection screen opened at the start.
        Assert.DoesNotContain(selection, Play.Screens.GetScreens());
    }

    [Fact]
    public void AStillDiverAtTheSurfaceStaysPutAndABoostRaisesOnlyTheCap()
    {
        GameplayScreen gameplay = Play.StartLevel(0, 700, 11);
        Nageuse diver = XNAGame.Inst.CurrentLevel.m_nageuse;
        // The test holds Up for 60 calls, then sends one empty call, and expects the diver to stay
        // at (700, 20).
        for (int i = 0; i < 60; i++)
            gameplay.HandleInput(Play.Press(Keys.Up));
        gameplay.HandleInput(new InputState());
        Assert.Equal(new Vector2(700, 20), diver.Pos);

        // With m_speed 40 and a boost of 7, a rightward move from m_lastMove.X 12 is expected to
        // become 12.5 (checked to three decimals), so the boost did not give a full step.
        diver.m_speed = 40;
        diver.IncreaseSpeed(7, true);
        diver.m_lastMove = new Vector2(12, 0);
        gameplay.HandleInput(Play.Press(Keys.Right));
        Assert.Equal(12.5f, diver.m_lastMove.X, 3);
    }

    /// <summary>
    /// Each row starts its level at an x chosen for the danger named in its comment. The diver must
    /// die within 300 frames.
    /// </summary>
    [Theory]
    [InlineData(5, 1900)]   // medusa
    [InlineData(5, 2200)]   // mine
    [InlineData(5, 2500)]   // 3D coral
    [InlineData(6, 1900)]   // shark
    [InlineData(6, 2300)]   // squid
    [InlineData(7, 1900)]   // octopus
    [InlineData(7, 2200)]   // starfish
    [InlineData(7, 2600)]   // deadly line
    [InlineData(6, 3100)]   // coral
    public void DangersKill(int levelNum, float x)
    {
        Play.StartLevel(levelNum, x, 11);

        Assert.NotNull(Play.RunUntil<DeathMockScreen>(300));
        // m_speed above 0.5 shows air was left, so the danger killed her and not the lack of air.
        Assert.True(XNAGame.Inst.CurrentLevel.m_nageuse.m_speed > 0.5f, "died of air first");
    }

    [Fact]
    public void WithoutAirTheDiverDiesAndMayRetry()
    {
        // Speed 1 leaves so little air that the diver is expected to die of it within 300 frames.
        Play.StartLevel(6, 2100, 1);
        DeathMockScreen mock = Play.RunUntil<DeathMockScreen>(300);
        Assert.NotNull(mock);

        mock.HandleInput(Play.Press(Keys.Enter));
        DeathScreen retry = Assert.IsType<DeathScreen>(Play.Top);
        Play.Frames(1);
        // Escape maps to Buttons.B. From the retry screen, the test expects it to return to the
        // main menu and clear CurrentLevel.
        retry.HandleInput(Play.Press(Keys.Escape));

        Assert.IsType<MainMenuScreen>(Play.Top);
        Assert.Null(XNAGame.Inst.CurrentLevel);
    }

    [Fact]
    public void PauseResumesRestartsHelpsAndQuits()
    {
        GameplayScreen gameplay = Play.StartLevel(0, 1900, 11);
        // Space maps to Buttons.Start, which IsPauseGame reads as a pause.
        gameplay.HandleInput(Play.Press(Keys.Space));
        PauseMenuScreen pause = Assert.IsType<PauseMenuScreen>(Play.Top);
        Assert.Equal(4, pause.MenuEntries.Count);

        // The steps below check the entries: 0 resumes, 1 restarts, 2 opens help and 3 quits.
        pause.selectedEntry = 2;
        pause.HandleInput(Play.Press(Keys.Enter));
        HelpScreen help = Assert.IsType<HelpScreen>(Play.Top);
        help.HandleInput(Play.Press(Keys.Enter));
        Assert.Same(pause, Play.Top);

        pause.selectedEntry = 0;
        pause.HandleInput(Play.Press(Keys.Enter));
        // After resume, the pause screen closes over at most 60 frames before gameplay is back on
        // top.
        Assert.Same(gameplay, Play.RunUntil<GameplayScreen>(60));

        gameplay.HandleInput(Play.Press(Keys.Space));
        pause = (PauseMenuScreen)Play.Top;
        pause.selectedEntry = 1;
        pause.HandleInput(Play.Press(Keys.Enter));
        Assert.IsType<DeathMockScreen>(Play.Top);

        // A fresh level, because the restart left a DeathMockScreen on top.
        gameplay = Play.StartLevel(0, 1900, 11);
        gameplay.HandleInput(Play.Press(Keys.Space));
        pause = (PauseMenuScreen)Play.Top;
        pause.selectedEntry = 3;
        pause.HandleInput(Play.Press(Keys.Enter));
        Assert.IsType<MainMenuScreen>(Play.Top);
    }

    [Fact]
    public void TheTrialOffersToBuyOnLevelSixAfterThreeHundredFrames()
    {
        GameplayScreen gameplay = Play.StartLevel(6, 2100, 11);
        // Empty input for at most 301 calls, stopping as soon as another screen takes the top. In
        // trial mode on level 6, the BuyScreen is expected by then.
        for (int i = 0; i < 301 && Play.Top == gameplay; i++)
            gameplay.HandleInput(new InputState());
        BuyScreen buy = Assert.IsType<BuyScreen>(Play.Top);

        // With no buy rights, Enter brings up an error screen. The test removes it so that Escape
        // reaches the buy screen, which then goes to the main menu.
        buy.HandleInput(Play.Press(Keys.Enter));
        Assert.IsType<NoBuyRightsEcranAchatErrorMenuScreen>(Play.Top);
        Play.Screens.RemoveScreen(Play.Top);
        buy.HandleInput(Play.Press(Keys.Escape));
        Assert.IsType<MainMenuScreen>(Play.Top);
    }

    [Fact]
    public void EveryMusicAndSoundCuePlays()
    {
        // Plays each music cue by name, then random game music eight times, then both sound cues.
        // The test passes if none of these calls throws.
        foreach (string music in new[] { "Fun_Island_Party_full_mix_wav", "Victory_Ballad_full_mix_wav", "Slowing_Down_Time_full_mix_wav", "Casting_Out_Demons" })
            XNAGame.Inst.PlayMusic(music);
        for (int i = 0; i < 8; i++)
            XNAGame.Inst.PlayRandomGameMusic();
        XNAGame.Inst.PlaySound("bigBubble");
        XNAGame.Inst.PlaySound("smallBubble");
        XNAGame.Inst.StopMusic();
    }
}

/*
 * Plays the game through the Play helper: it starts a screen or a level, passes key presses to
 * HandleInput and advances frames with RunOneFrame, Frames or RunUntil. It then checks the top
 * screen, the diver in CurrentLevel.m_nageuse and the saved stars. Play.StartLevel takes a level
 * number, a starting x and a third value, which is 16 in most tests and 1 where the diver must run
 * out of air. RunUntil runs up to the given number of frames and returns the screen of that type,
 * and the tests treat null as the screen never appearing.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[Collection("Game")]
public class PlayTests
{
    [Theory]
    [InlineData(0, 4)]   // level 5 wants 3 stars
    [InlineData(3, 5)]
    public void LevelSelectionStartsOnlyUnlockedLevels(int stars, int expectedLevel)
    {
        Play.ToMainMenu();
        for (int i = 0; i < stars; i++)
            XNAGame.Inst.GameData.SavedData.FindTreasure(4, i);
        LevelSelectionScreen selection = new LevelSelectionScreen(PlayerIndex.One, 4);
        Play.Screens.AddScreen(selection, PlayerIndex.One);

        selection.HandleInput(Play.Press(Keys.Right));
        selection.HandleInput(Play.Press(Keys.Enter));
        // If selection is still on top, level 5 was locked (no stars), so the test moves back Left
        // and starts level 4.
        if (Play.Top == selection)
        {
            selection.HandleInput(Play.Press(Keys.Left));
            selection.HandleInput(Play.Press(Keys.Enter));
        }

        Assert.IsType<PreviewScreen>(Play.Top);
        Assert.Equal(expectedLevel, XNAGame.Inst.CurrentLevel.levelDescription.level.levelNumber);
    }

    [Fact]
    public void ThePreviewFliesOverThenTwoStopsOnTheDiveScreenDropTheDiver()
    {
        Play.ToMainMenu();
        GameplayScreen gameplay = new GameplayScreen(PlayerIndex.One, 4);
        Play.Screens.AddScreen(gameplay, PlayerIndex.One);
        gameplay.AddPreviewScreen();

        DiveScreen dive = Play.RunUntil<DiveScreen>(200);
        Assert.NotNull(dive);
        // The empty InputState between the two Enters keeps each Enter a separate press, one for
        // each stop.
        dive.HandleInput(Play.Press(Keys.Enter));
        dive.HandleInput(new InputState());
        dive.HandleInput(Play.Press(Keys.Enter));

        Assert.Same(gameplay, Play.Top);
        Assert.Equal(-139f, XNAGame.Inst.CurrentLevel.m_nageuse.Pos.Y);
    }

    [Fact]
    public void SwimmingSteersWithTheArrowsAndBubblesGiveAir()
    {
        GameplayScreen gameplay = Play.StartLevel(4, 1200, 16);
        Nageuse diver = XNAGame.Inst.CurrentLevel.m_nageuse;
        // The test reads m_speed as the diver's air, and 60 Down presses must raise it.
        float air = diver.m_speed;
        for (int i = 0; i < 60; i++)
            gameplay.HandleInput(Play.Press(Keys.Down));
        Assert.True(diver.m_speed > air);

        for (int i = 0; i < 10; i++)
            gameplay.HandleInput(Play.Press(Keys.Left));

        Assert.True(diver.Pos.X < 1200f);
    }

    [Fact]
    public void ABoostRaisesOnlyTheCapOfAMove()
    {
        GameplayScreen gameplay = Play.StartLevel(4, 1200, 16);
        Nageuse diver = XNAGame.Inst.CurrentLevel.m_nageuse;
        diver.m_speed = 40;
        diver.IncreaseSpeed(6, true);
        // From a last move of 17 on x, with speed 40 and the boost on, one Right press gives 17.5
        // to three decimals. The boost lifts the cap of a move but does not replace the move.
        diver.m_lastMove = new Vector2(17, 0);

        gameplay.HandleInput(Play.Press(Keys.Right));

        Assert.Equal(17.5f, diver.m_lastMove.X, 3);
    }

    /// <summary>
    /// An item with two small circles, the second on the diver's last foot, which asks to be
    /// removed when the foot touches it.
    /// </summary>
    class FootProbe : GameItem
    {
        public int touches;
        public override GameItemType ItemType() { return GameItemType.Mine; }
        public override GameItem[] Clone() { return null; }
        public override void HandleNageuseCollision(CollisionManager collisionManager) { }
        public override void registerForCollision(CollisionManager collisionManager)
        {
            // The first circle is at the origin, away from the diver started at x 1200, so only
            // the second one, on the last foot, is touched.
            collisionManager.AddGICercleCol(new Cercle(Vector2.Zero, 1));
            collisionManager.AddGICercleCol(new Cercle(XNAGame.Inst.CurrentLevel.m_nageuse.CerclePieds4().pos, 1));
        }
        public override void HandleNageusePiedsCollision(CollisionManager collisionManager)
        {
            touches++;
            // Asks the manager to remove this item from the level's item list, which the test
            // checks below.
            collisionManager.FlagForRemoval();
        }
        public override void Update() { }
        public override void Draw(CameraInfo cameraInfo) { }
    }

    [Fact]
    public void AnItemAtTheLastFootIsTouchedAndOnlyItIsRemoved()
    {
        GameplayScreen gameplay = Play.StartLevel(4, 1200, 16);
        List<GameItem> items = XNAGame.Inst.CurrentLevel.levelDescription.level.gameItems;
        FootProbe probe = new FootProbe();
        items.Insert(0, probe);
        // The count is taken after the insert, so a single removal leaves count - 1 items.
        int count = items.Count;

        // This one input with no key pressed must, by itself, get the probe touched exactly once
        // and removed.
        gameplay.HandleInput(new InputState());

        Assert.Equal(1, probe.touches);
        Assert.Equal(count - 1, items.Count);
        Assert.DoesNotContain(probe, items);
    }

    [Fact]
    public void SwimmingUpStopsUnderTheTopOfTheLevelUntilTheAirRunsOut()
    {
        GameplayScreen gameplay = Play.StartLevel(4, 1200, 16);
        Nageuse diver = XNAGame.Inst.CurrentLevel.m_nageuse;
        Play.Frames(60);

        // Up is held for at most 600 frames and stops as soon as the death screen shows. The
        // diver's y must stay greater than -300 on every frame until the air runs out.
        for (int i = 0; i < 600 && !(Play.Top is DeathScreen); i++)
        {
            gameplay.HandleInput(Play.Press(Keys.Up));
            XNAGame.Inst.RunOneFrame();
            Assert.True(diver.Pos.Y > -300f, "above the top at " + diver.Pos.Y);
        }

        Assert.IsType<DeathScreen>(Play.Top);
    }

    [Fact]
    public void AStarIsFoundSavedAndTheLevelMayBeRetried()
    {
        Play.StartLevel(4, 700, 16);

        StarFoundScreen found = Play.RunUntil<StarFoundScreen>(200);

        Assert.NotNull(found);
        // The star is saved as soon as the found screen shows.
        Assert.Equal(1, XNAGame.Inst.GameData.SavedData.LevelFoundTreasureCount(4));
        found.HandleInput(Play.Press(Keys.Enter));
        Assert.IsType<PreviewScreen>(Play.Top);
    }

    [Theory]
    [InlineData(5, 1900)]   // medusa
    [InlineData(5, 2200)]   // mine
    [InlineData(6, 1900)]   // shark
    [InlineData(6, 2300)]   // squid
    [InlineData(7, 1900)]   // octopus
    [InlineData(7, 2200)]   // starfish
    [InlineData(7, 2600)]   // deadly line
    [InlineData(8, 1900)]   // coral
    public void DangersKill(int levelNum, float x)
    {
        Play.StartLevel(levelNum, x, 16);

        Assert.NotNull(Play.RunUntil<DeathScreen>(300));
        // A speed above 0.5 at death shows that the danger killed the diver, not a lack of air.
        Assert.True(XNAGame.Inst.CurrentLevel.m_nageuse.m_speed > 0.5f, "died of air first");
    }

    [Fact]
    public void WithoutAirTheDiverDiesAndMayLeave()
    {
        // A third value of 1 leaves so little air that the diver dies within 300 frames.
        Play.StartLevel(6, 2100, 1);
        DeathScreen death = Play.RunUntil<DeathScreen>(300);
        Assert.NotNull(death);

        death.HandleInput(Play.Press(Keys.Escape));

        Assert.IsType<MainMenuScreen>(Play.Top);
        // Leaving through the death screen also clears CurrentLevel.
        Assert.Null(XNAGame.Inst.CurrentLevel);
    }

    [Fact]
    public void PauseResumesOrQuitsToTheMenuOnceConfirmed()
    {
        GameplayScreen gameplay = Play.StartLevel(4, 1900, 16);
        gameplay.HandleInput(Play.Press(Keys.Space));
        PauseMenuScreen pause = Assert.IsType<PauseMenuScreen>(Play.Top);
        // Enter on the first pause entry resumes the same gameplay screen.
        pause.HandleInput(Play.Press(Keys.Enter));
        Assert.Same(gameplay, Play.RunUntil<GameplayScreen>(60));

        gameplay.HandleInput(Play.Press(Keys.Space));
        pause = (PauseMenuScreen)Play.Top;
        pause.HandleInput(Play.Press(Keys.Down));
        pause.HandleInput(Play.Press(Keys.Enter));
        MessageBoxScreen confirm = Assert.IsType<MessageBoxScreen>(Play.Top);
        // Escape on the confirmation returns to the pause menu.
        confirm.HandleInput(Play.Press(Keys.Escape));
        Assert.Same(pause, Play.RunUntil<PauseMenuScreen>(60));

        // The selection is still on the second entry, so Enter opens the confirmation again.
        pause.HandleInput(Play.Press(Keys.Enter));
        confirm = (MessageBoxScreen)Play.Top;
        confirm.HandleInput(Play.Press(Keys.Enter));
        Assert.NotNull(Play.RunUntil<MainMenuScreen>(120));
        // After quitting, only the background and the main menu remain on the stack.
        Assert.IsType<BackgroundScreen>(Play.Screens.GetScreens()[0]);
        Assert.Equal(2, Play.Screens.GetScreens().Length);
    }

    [Fact]
    public void EveryMusicAndSoundCuePlays()
    {
        // Passes if every cue plays without throwing.
        foreach (string music in new[] { "Mind_Over_Matter", "Fierce_Loyalty" })
            XNAGame.Inst.PlayMusic(music);
        for (int i = 0; i < 8; i++)
            XNAGame.Inst.PlayRandomGameMusic();
        XNAGame.Inst.PlaySound("bigBubble");
        XNAGame.Inst.PlaySound("smallBubble");
    }
}

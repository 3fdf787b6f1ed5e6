/*
 * Drives the intro, main menu, credits, purchase, congratulations and quit paths by handing
 * InputStates built by Play.Press straight to HandleInput. Each test then checks which screen is
 * on top of the stack and what the save holds. Each test starts from Play.ToMainMenu, because
 * every test in the "Game" collection shares one game, its screen stack and its save.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using DreamDivers_2;
using Microsoft.Xna.Framework.Input;
using Xunit;

[Collection("Game")]
public class MenuTests
{
    [Fact]
    public void IntroEnterOpensStorageLoadsTheSaveAndShowsTheMainMenu()
    {
        Play.ToMainMenu();
        // The test expects this star still to count after the intro's Enter, so that TutorialDone
        // holds.
        XNAGame.Inst.GameData.SavedData.FindTreasure(0, 0);
        IntroScreen intro = new IntroScreen();
        Play.Screens.AddScreen(intro, null);

        // Enter maps to Buttons.A for player One, so the intro reads it as a menu select.
        intro.HandleInput(Play.Press(Keys.Enter));

        Assert.IsType<MainMenuScreen>(Play.Top);
        Assert.DoesNotContain(intro, Play.Screens.GetScreens());
        Assert.True(XNAGame.Inst.GameData.SavedData.TutorialDone());
    }

    [Fact]
    public void TutorialStartsLevelZeroWithItsPreview()
    {
        MainMenuScreen menu = Play.ToMainMenu();

        // Nothing has been moved, so Enter acts on the menu's starting entry. The test expects
        // that entry to load level 0 and put a PreviewScreen above its GameplayScreen.
        menu.HandleInput(Play.Press(Keys.Enter));

        Assert.Equal(0, XNAGame.Inst.CurrentLevel.levelDescription.level.levelNumber);
        Assert.IsType<PreviewScreen>(Play.Top);
        Assert.Contains(Play.Screens.GetScreens(), s => s is GameplayScreen);
    }

    [Fact]
    public void NewGameOpensLevelSelectionOnlyOnceTheTutorialStarIsFound()
    {
        MainMenuScreen menu = Play.ToMainMenu();
        // Every Play.Press has empty last-frame states, so each call counts as a new press
        // whatever came before.
        menu.HandleInput(Play.Press(Keys.Down));
        Play.Frames(1);
        menu.HandleInput(Play.Press(Keys.Enter));
        // Without the tutorial star, selecting New Game leaves the menu on top.
        Assert.Same(menu, Play.Top);

        XNAGame.Inst.GameData.SavedData.FindTreasure(0, 0);
        Play.Frames(1);
        menu.HandleInput(Play.Press(Keys.Enter));
        Assert.IsType<LevelSelectionScreen>(Play.Top);
    }

    [Fact]
    public void CreditsShowAndSelectGoesBack()
    {
        MainMenuScreen menu = Play.ToMainMenu();
        // Setting selectedEntry directly stands in for pressing Down twice.
        menu.selectedEntry = 2;
        menu.HandleInput(Play.Press(Keys.Enter));
        CreditsScreen credits = Assert.IsType<CreditsScreen>(Play.Top);
        Play.Frames(1);

        credits.HandleInput(Play.Press(Keys.Enter));

        Assert.Same(menu, Play.Top);
    }

    [Fact]
    public void PurchaseInTrialShowsTheNoBuyRightsMessageThatThenCloses()
    {
        MainMenuScreen menu = Play.ToMainMenu();
        // A save with no stars gives five entries; the twenty-star test below gets six.
        Assert.Equal(5, menu.MenuEntries.Count);
        menu.selectedEntry = 3;
        menu.HandleInput(Play.Press(Keys.Enter));
        NoBuyRightsErrorMenuScreen error = Assert.IsType<NoBuyRightsErrorMenuScreen>(Play.Top);

        Play.Frames(3);
        // These two InputStates press nothing. With the frames around them, the test expects the
        // message to close by itself.
        error.HandleInput(new InputState());
        error.HandleInput(new InputState());
        Play.Frames(40);

        Assert.Same(menu, Play.Top);
        // The purchase attempt leaves the game in trial mode.
        Assert.True(Guide.IsTrialMode);
    }

    [Fact]
    public void CongratsAppearsAtTwentyStarsAndShowsTheEndScreen()
    {
        Play.ToMainMenu();
        // Five stars in each of levels 5 to 8 gives 4 × 5 = 20 stars, the count the test name ties
        // to the extra entry.
        for (int level = 5; level <= 8; level++)
            for (int star = 0; star < 5; star++)
                XNAGame.Inst.GameData.SavedData.FindTreasure(level, star);
        // A new menu is built after the stars are found, so that its entries count them. The menu
        // made by ToMainMenu stays below it.
        MainMenuScreen menu = new MainMenuScreen();
        Play.Screens.AddScreen(menu, null);
        Assert.Equal(6, menu.MenuEntries.Count);

        // With six entries, index 4 is congratulations; in the five-entry menu of the next test
        // the same index quits.
        menu.selectedEntry = 4;
        menu.HandleInput(Play.Press(Keys.Enter));
        NewLevelUnlockedScreen end = Assert.IsType<NewLevelUnlockedScreen>(Play.Top);
        end.HandleInput(Play.Press(Keys.Enter));

        Assert.Same(menu, Play.Top);
    }

    [Fact]
    public void QuitOnTheMenuAndBackOnTheIntroExitTheGame()
    {
        int exits = 0;
        // The handler stays attached to the shared game after this test, so only this test's count
        // is checked.
        XNAGame.Inst.Exiting += (sender, e) => exits++;
        MainMenuScreen menu = Play.ToMainMenu();
        menu.selectedEntry = 4;
        menu.HandleInput(Play.Press(Keys.Enter));
        // The exit is counted only after a frame has run.
        Play.Frames(1);
        Assert.Equal(1, exits);

        IntroScreen intro = new IntroScreen();
        Play.Screens.AddScreen(intro, null);
        // Back maps to the pad's Back button for player One.
        intro.HandleInput(Play.Press(Keys.Back));
        Play.Frames(1);
        Assert.Equal(2, exits);
    }
}

/*
 * Drives the menus by passing simulated key presses from Play.Press to a screen's HandleInput,
 * then checking Play.Top, the screen on top of the stack. Each test first returns to the main menu
 * through Play.ToMainMenu. Where a screen must close or the game must exit, frames are run with
 * Play.Frames before the check.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

[Collection("Game")]
public class MenuTests
{
    [Fact]
    public void IntroEnterLoadsTheSaveAndShowsTheMainMenu()
    {
        Play.ToMainMenu();
        // The star is found before the intro, so the check after Enter shows it is still present
        // once the save is loaded.
        XNAGame.Inst.GameData.SavedData.FindTreasure(4, 0);
        IntroScreen intro = new IntroScreen();
        Play.Screens.AddScreen(intro, null);

        intro.HandleInput(Play.Press(Keys.Enter));

        Assert.IsType<MainMenuScreen>(Play.Top);
        Assert.True(XNAGame.Inst.GameData.SavedData.IsTreasureFound(4, 0));
    }

    [Fact]
    public void NewGameOpensLevelSelection()
    {
        MainMenuScreen menu = Play.ToMainMenu();

        menu.HandleInput(Play.Press(Keys.Enter));

        Assert.IsType<LevelSelectionScreen>(Play.Top);
    }

    [Fact]
    public void CreditsShowAndSelectGoesBack()
    {
        MainMenuScreen menu = Play.ToMainMenu();
        menu.HandleInput(Play.Press(Keys.Down));
        menu.HandleInput(Play.Press(Keys.Enter));
        CreditsScreen credits = Assert.IsType<CreditsScreen>(Play.Top);

        credits.HandleInput(Play.Press(Keys.Enter));

        Assert.Same(menu, Play.Top);
    }

    [Fact]
    public void PurchaseInTrialShowsTheNoBuyRightsMessageThatThenCloses()
    {
        MainMenuScreen menu = Play.ToMainMenu();
        // With four entries, one Up from the first wraps to the last (Quit, as the exit test below
        // uses), and two Ups reach the third, the purchase entry.
        Assert.Equal(4, menu.MenuEntries.Count);
        menu.HandleInput(Play.Press(Keys.Up));
        menu.HandleInput(Play.Press(Keys.Up));
        menu.HandleInput(Play.Press(Keys.Enter));
        NoBuyRightsErrorMenuScreen error = Assert.IsType<NoBuyRightsErrorMenuScreen>(Play.Top);

        // No key is pressed here; the message must close after these inputs and 40 frames.
        error.HandleInput(new InputState());
        error.HandleInput(new InputState());
        error.HandleInput(new InputState());
        Play.Frames(40);

        Assert.Same(menu, Play.Top);
        Assert.True(Guide.IsTrialMode);
    }

    [Fact]
    public void QuitOnTheMenuAndEscapeOnTheIntroExitTheGame()
    {
        int exits = 0;
        XNAGame.Inst.Exiting += (sender, e) => exits++;
        MainMenuScreen menu = Play.ToMainMenu();
        menu.HandleInput(Play.Press(Keys.Up));
        menu.HandleInput(Play.Press(Keys.Enter));
        Play.Frames(1);
        Assert.Equal(1, exits);

        IntroScreen intro = new IntroScreen();
        Play.Screens.AddScreen(intro, null);
        intro.HandleInput(Play.Press(Keys.Escape));
        Play.Frames(1);
        Assert.Equal(2, exits);
    }
}

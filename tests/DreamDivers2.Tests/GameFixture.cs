using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

/// <summary>
/// Shared by the tests of both games, whose csproj name the namespaces they need. One game for all
/// the tests: XNAGame.Inst under Xvfb, started by RunOneFrame, with its saves in
/// a temporary HOME.
/// </summary>
public class GameFixture
{
    public GameFixture()
    {
        Environment.SetEnvironmentVariable("HOME", Directory.CreateTempSubdirectory().FullName);
        XNAGame.Inst.RunOneFrame();
        // The intro: Enter opens the storage container and loads the save.
        Play.Top.HandleInput(Play.Press(Keys.Enter));
    }
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}

internal static class Play
{
    public static ScreenManager Screens
    {
        get { return XNAGame.Inst.screenManager; }
    }

    public static GameScreen Top
    {
        get { return Screens.GetScreens().Last(); }
    }

    /// <summary>
    /// Input in which the given keys went down this frame.
    /// </summary>
    public static InputState Press(params Keys[] keys)
    {
        InputState input = new InputState();
        input.CurrentKeyboardStates[0] = new KeyboardState(keys);
        return input;
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            XNAGame.Inst.RunOneFrame();
    }

    /// <summary>
    /// Runs frames until the top screen is a T, for at most the given count; returns the screen or
    /// null.
    /// </summary>
    public static T RunUntil<T>(int maxFrames) where T : GameScreen
    {
        for (int i = 0; i < maxFrames && !(Top is T); i++)
            XNAGame.Inst.RunOneFrame();
        return Top as T;
    }

    /// <summary>
    /// The screen stack as the intro leaves it, with a fresh save in which nothing is found.
    /// </summary>
    public static MainMenuScreen ToMainMenu()
    {
        foreach (GameScreen screen in Screens.GetScreens())
            Screens.RemoveScreen(screen);
        XNAGame.Inst.GameData.SavedData = new GameSavedData();
        Screens.AddScreen(new BackgroundScreen(), null);
        MainMenuScreen menu = new MainMenuScreen();
        Screens.AddScreen(menu, null);
        return menu;
    }

    /// <summary>
    /// Starts a level as the dive screen does, with the diver dropped at x at the given speed.
    /// </summary>
    public static GameplayScreen StartLevel(int levelNum, float x, float speed)
    {
        ToMainMenu();
        GameplayScreen gameplay = new GameplayScreen(PlayerIndex.One, levelNum);
        Screens.AddScreen(gameplay, PlayerIndex.One);
        gameplay.StartGame(x, speed);
        return gameplay;
    }
}

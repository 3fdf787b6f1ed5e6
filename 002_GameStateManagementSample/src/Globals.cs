/// <summary>
/// The screen resolution that the game draws for.
/// </summary>
public static class Globals
{
    public const int ScrResX = 1280;
    public const int ScrResY = 720;
}

static class Program
{
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    static void Main()
    {
        // The first access to Inst builds the game with its screen stack; Run then starts the
        // loop.
        XNAGame.Inst.Run();
    }
}

using Xunit;

/// <summary>
/// Shared by the tests of both games: the fixture's intro has opened the storage container.
/// </summary>
[Collection("Game")]
public class SavedDataTests
{
    [Fact]
    public void FoundTreasureIsSavedAndLoadedBack()
    {
        new GameSavedData().FindTreasure(6, 2);

        GameSavedData loaded = new GameSavedData();
        loaded.Load();
        Assert.True(loaded.IsTreasureFound(6, 2));
        Assert.Equal(1, loaded.LevelFoundTreasureCount(6));
    }
}

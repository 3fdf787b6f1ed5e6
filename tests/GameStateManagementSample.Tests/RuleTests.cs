/*
 * Checks star counting in GameSavedData, the fourteen levels loaded with their star requirements
 * and treasure slots, and the four fields a DBXRow_Level reads.
 */
using System.IO;
using Xunit;

[Collection("Game")]
public class RuleTests
{
    [Fact]
    public void StarsCountOncePerLevelAndInTotal()
    {
        GameSavedData saved = new GameSavedData();
        saved.FindTreasure(4, 0);
        // The repeated find counts once, so the total is 2 (levels 4 and 13).
        saved.FindTreasure(4, 0);
        saved.FindTreasure(13, 4);

        Assert.Equal(2, saved.TotalFoundTreasureCount());
        Assert.Equal(1, saved.LevelFoundTreasureCount(4));
        Assert.False(saved.IsTreasureFound(4, 1));
    }

    [Fact]
    public void LevelsAreReadFromTheirFileWithTheirStarRequirements()
    {
        var levels = XNAGame.Inst.GameData.levels;

        Assert.Equal(14, levels.Count);
        Assert.Equal(new[] { 0, 3, 7, 45 }, new[] { levels[4].TreasureReq, levels[5].TreasureReq, levels[6].TreasureReq, levels[13].TreasureReq });
        // Level 4 has five treasure slots; slot 2 holds a treasure and slot 3 is empty.
        Assert.Equal(5, levels[4].treasures.Length);
        Assert.NotNull(levels[4].treasures[2]);
        Assert.Null(levels[4].treasures[3]);
        Assert.Equal(7, levels[6].Clone().TreasureReq);
    }

    [Fact]
    public void ALevelRowReadsItsFourFields()
    {
        MemoryStream data = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(data);
        // Two floats, then two ints, read back in this order.
        writer.Write(2.5f);
        writer.Write(3f);
        writer.Write(200);
        writer.Write(1440);
        data.Position = 0;

        DBXRow_Level row = new DBXRow_Level(new BinaryReader(data), 0);

        Assert.Equal(2.5f, row.width);
        Assert.Equal(3f, row.depth);
        Assert.Equal(200, row.diveStartX);
        Assert.Equal(1440, row.divePreviewY);
    }
}

/*
 * Checks the rules behind stars and level data: how GameSavedData counts found stars, the levels
 * loaded into XNAGame.Inst.GameData, one image-name lookup and the byte order a DBXRow_Level
 * reads. The "Game" collection runs these tests one at a time with the other game tests.
 */
using System.IO;
using Xunit;

[Collection("Game")]
public class RuleTests
{
    [Fact]
    public void StarsCountApartForTheTutorialTheAreasAndEachLevel()
    {
        GameSavedData saved = new GameSavedData();
        saved.FindTreasure(0, 0);
        saved.FindTreasure(5, 1);
        // The repeated find of star 1 in level 5 counts once, and level 0 is kept apart as the
        // tutorial, so the total is 2 (levels 5 and 8).
        saved.FindTreasure(5, 1);
        saved.FindTreasure(8, 4);

        Assert.Equal(1, saved.TutorialTreasureCount());
        Assert.True(saved.TutorialDone());
        Assert.Equal(2, saved.TotalFoundTreasureCount());
        Assert.Equal(1, saved.LevelFoundTreasureCount(5));
        Assert.False(new GameSavedData().TutorialDone());
    }

    [Fact]
    public void LevelsAreReadFromTheirFileWithTheirStarRequirements()
    {
        var levels = XNAGame.Inst.GameData.levels;

        Assert.Equal(DBGame.levelCount, levels.Count);
        // Levels 5 to 9 need 0, 5, 10, 15 and 9999 stars.
        Assert.Equal(new[] { 0, 5, 10, 15, 9999 }, new[] { levels[5].TreasureReq, levels[6].TreasureReq, levels[7].TreasureReq, levels[8].TreasureReq, levels[9].TreasureReq });
        Assert.Equal(4f, levels[5].Width);
        Assert.Equal(5, levels[6].Clone().TreasureReq);
    }

    [Fact]
    public void TheRedSpikesSelectionNamesItsImage()
    {
        Assert.Equal("piquantRouge", RotableImageSelectionHelper.getImageName(RotableImageSelection.PiquantRouge));
    }

    [Fact]
    public void ALevelRowReadsItsFloatsThenItsInts()
    {
        MemoryStream data = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(data);
        // Two floats, then three ints, in the order the row reads them. A change in that order
        // would shift every later field.
        writer.Write(2.5f);
        writer.Write(3f);
        writer.Write(200);
        writer.Write(1440);
        writer.Write(400);
        data.Position = 0;

        DBXRow_Level row = new DBXRow_Level(new BinaryReader(data), 0);

        Assert.Equal(2.5f, row.width);
        Assert.Equal(3f, row.depth);
        Assert.Equal(200, row.diveStartX);
        Assert.Equal(1440, row.divePreviewY);
        Assert.Equal(400, row.diverX);
    }
}

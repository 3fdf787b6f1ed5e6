using System;
using System.IO;
using Microsoft.Xna.Framework.Storage;
using Xunit;

public class SavedDataTests
{
    [Fact]
    public void FoundTreasureIsSavedAndLoadedBack()
    {
        Environment.SetEnvironmentVariable("HOME", Directory.CreateTempSubdirectory().FullName);
        StorageDevice device = StorageDevice.EndShowSelector(StorageDevice.BeginShowSelector(null, null));
        XNAGame.Inst.StorageContainer = device.EndOpenContainer(device.BeginOpenContainer("Dream Divers 2", null, null));

        new GameSavedData().FindTreasure(6, 2);

        GameSavedData loaded = new GameSavedData();
        loaded.Load();
        Assert.True(loaded.IsTreasureFound(6, 2));
        Assert.Equal(1, loaded.LevelFoundTreasureCount(6));
    }
}

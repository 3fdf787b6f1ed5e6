using System;
using System.IO;
using GameStateManagementSample;
using Microsoft.Xna.Framework.Storage;
using Xunit;

public class SavedDataTests
{
    [Fact]
    public void FoundTreasureIsSavedAndLoadedBack()
    {
        Environment.SetEnvironmentVariable("HOME", Directory.CreateTempSubdirectory().FullName);
        StorageDevice device = StorageDevice.EndShowSelector(StorageDevice.BeginShowSelector(null, null));
        XNAGame.Inst.StorageContainer = device.EndOpenContainer(device.BeginOpenContainer("Dream Divers", null, null));

        new GameSavedData().FindTreasure(7, 3);

        GameSavedData loaded = new GameSavedData();
        loaded.Load();
        Assert.True(loaded.IsTreasureFound(7, 3));
        Assert.Equal(1, loaded.LevelFoundTreasureCount(7));
    }
}

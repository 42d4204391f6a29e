/*
 * Checks GameAndCharacterData's save file without a scene. Each test points persistentDataPath at
 * its own temporary folder, writes or blocks gameSave.dat, and builds a new GameAndCharacterData
 * to see what its constructor loads. Parallel runs are turned off for the assembly because
 * persistentDataPath is shared static state.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveTests : IDisposable
{
    /// <summary>
    /// A fresh folder for each test instance, deleted with its contents in Dispose.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory("save").FullName;

    public SaveTests()
    {
        Application.persistentDataPath = folder;
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }

    [Fact]
    public void SavedProgressIsLoadedBackByANewGame()
    {
        GameAndCharacterData progress = new GameAndCharacterData();
        progress.totalGoldInPosession = 1234;
        progress.thisCharacterUnlocked[2] = true;
        progress.thisDungeonHighScore[0] = 456;
        progress.SaveData();

        GameAndCharacterData loaded = new GameAndCharacterData();

        Assert.Equal(1234, loaded.totalGoldInPosession);
        Assert.True(loaded.thisCharacterUnlocked[2]);
        Assert.Equal(456, loaded.thisDungeonHighScore[0]);
    }

    [Fact]
    public void ASaveFileHoldingAnotherTypeIsRefusedAndTheDefaultsAreUsed()
    {
        using (FileStream file = File.Create(Path.Combine(folder, "gameSave.dat")))
            new BinaryFormatter().Serialize(file, new System.Collections.Generic.List<int> { 1, 2, 3 });

        GameAndCharacterData loaded = new GameAndCharacterData();

        Assert.True(loaded.firstLaunch);
        Assert.Equal(0, loaded.totalGoldInPosession);
        Assert.True(loaded.thisCharacterUnlocked[0]);
        Assert.False(loaded.thisCharacterUnlocked[1]);
    }

    [Fact]
    public void ASaveThatCannotBeOpenedForNowIsNotOverwrittenWithTheDefaults()
    {
        GameAndCharacterData progress = new GameAndCharacterData();
        progress.totalGoldInPosession = 1234;
        progress.SaveData();

        GameAndCharacterData loaded;
        // The file is held open with no sharing while the new object loads, so the load cannot
        // read it and falls back to defaults.
        using (File.Open(Path.Combine(folder, "gameSave.dat"), FileMode.Open, FileAccess.Read, FileShare.None))
            loaded = new GameAndCharacterData();
        // Saving those defaults after the file is released must not replace the stored 1234, as
        // the fresh load on the last line shows.
        loaded.SaveData();

        Assert.Equal(0, loaded.totalGoldInPosession);
        Assert.Equal(1234, new GameAndCharacterData().totalGoldInPosession);
    }
}
